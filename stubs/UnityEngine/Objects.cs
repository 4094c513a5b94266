// A small stand-in for the Unity engine: objects, components and the parts the scripts use. Nothing
// is drawn and no animation clip plays; colliders are spheres.
namespace UnityEngine {

	public class Object {
		public string name;
		/// <summary>
		/// Only null converts to false here; Unity also treats a destroyed object as false.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null; }
		public static T FindObjectOfType<T>() where T : Component { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Component {
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }
		/// <summary>
		/// No Awake or OnEnable runs here, unlike Unity, which calls them during AddComponent on an
		/// active object; a behaviour's first call is Start, in the next Engine.Frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Any tag string is accepted here and an unknown one gives null, unlike Unity, which
		/// throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}
		/// <summary>Calls the method of that name on every enabled behaviour here, as an animation event does.</summary>
		public void SendMessage(string method, params object[] args) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) {
				Engine.Call(b, method, args);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component {
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform = value;
				position = p;
				rotation = r;
			}
		}
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}
		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 localEulerAngles { set { localRotation = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine(System.Collections.IEnumerator routine) { Engine.Resume(routine); }
		public static void print(object message) { Console.Error.WriteLine(message); }
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	/// <summary>
	/// Every collider here is a sphere with a radius; in Unity, radius belongs to SphereCollider,
	/// not Collider.
	/// </summary>
	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Collision {
		public Transform transform;
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Vector3 point;
		public Transform transform;
	}

	public class Texture : Object {
	}

	public class GUISkin : Object {
	}

	public class GUIStyle {
	}

	public class ParticleEmitter : Component {
		public bool emit;
	}

	public class HideInInspector : Attribute {
	}

	public enum HumanBodyBones { LeftHand, RightHand }

	public struct AnimatorStateInfo {
		// No clip plays in the stand-in, so no state carries a tag.
		public bool IsTag(string tag) { return false; }
	}

	/// <summary>Holds the parameters only; a bone is a child transform made when first asked for.</summary>
	public class Animator : Behaviour {
		public readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();
		readonly Dictionary<HumanBodyBones, Transform> bones = new Dictionary<HumanBodyBones, Transform>();

		T Get<T>(string name) {
			object v;
			return parameters.TryGetValue(name, out v) && v is T ? (T)v : default(T);
		}
		public bool GetBool(string name) { return Get<bool>(name); }
		public float GetFloat(string name) { return Get<float>(name); }
		/// <summary>
		/// Setting an unknown name creates the parameter here, and a trigger is stored as the
		/// string trigger; Unity instead warns about any parameter its controller does not define.
		/// </summary>
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = "trigger"; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
		public Transform GetBoneTransform(HumanBodyBones bone) {
			if (!bones.ContainsKey(bone)) {
				GameObject child = new GameObject(bone.ToString());
				child.transform.parent = transform;
				bones[bone] = child.transform;
			}
			return bones[bone];
		}
	}

	/// <summary>A pinhole camera with a 60 degree vertical field, looking along its local z.</summary>
	public class Camera : Behaviour {
		static readonly float tanHalf = MathF.Tan(MathF.PI / 6);
		public static Camera main { get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g == null ? null : g.GetComponent<Camera>(); } }

		public Ray ScreenPointToRay(Vector3 p) {
			float aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * tanHalf * aspect, (p.y / Screen.height * 2 - 1) * tanHalf, 1);
			return new Ray { origin = transform.position, direction = System.Numerics.Vector3.Normalize(transform.rotation * local) };
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			float aspect = (float)Screen.width / Screen.height;
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / (l.z * tanHalf * aspect) + 1) / 2 * Screen.width, (l.y / (l.z * tanHalf) + 1) / 2 * Screen.height, l.z);
		}
	}

	/// <summary>A screen rect: transform.position in viewport units, plus pixelInset.</summary>
	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;
		public Rect pixelRect { get { Vector3 p = transform.position; return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height); } }
		public bool HitTest(Vector3 screenPosition) { return pixelRect.Contains(screenPosition); }
	}
}
