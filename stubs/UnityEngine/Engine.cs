// A small stand-in for the Unity engine: the frame loop, levels, input, time, physics, screen and
// GUI. The members of Engine are the host's, to build a level and step frames; nothing is drawn,
// a Repaint only records what it would draw.
using System.Collections;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>The host's builder of each level, by name; a name with none gives an empty level.</summary>
		public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		/// <summary>Told the name of each level as it loads.</summary>
		public static Action<string> levelLoaded;
		/// <summary>What the last Repaint drew.</summary>
		public static readonly List<Drawn> drawn = new List<Drawn>();
		internal static string pendingLevel;
		internal static int frame;
		static readonly List<KeyValuePair<IEnumerator, int>> coroutines = new List<KeyValuePair<IEnumerator, int>>();

		public static void Load(string level) {
			objects.Clear();
			coroutines.Clear();
			drawn.Clear();
			Physics.contacts.Clear();
			Application.loadedLevelName = level;
			Action builder;
			if (builders.TryGetValue(level, out builder)) {
				builder();
			}
			if (levelLoaded != null) {
				levelLoaded(level);
			}
		}

		/// <summary>One frame: Start, physics, Update, coroutines, OnGUI for Layout then Repaint, then a pending level load.</summary>
		public static void Frame() {
			frame++;
			Input.NextFrame();
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Call(b, "Start");
				}
			}
			Physics.Step();
			Send("Update");
			foreach (KeyValuePair<IEnumerator, int> c in coroutines.ToArray()) {
				if (c.Value <= frame) {
					coroutines.Remove(c);
					Resume(c.Key);
				}
			}
			foreach (EventType type in new[] { EventType.Layout, EventType.Repaint }) {
				Event.current.type = type;
				drawn.Clear();
				Send("OnGUI");
			}
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		/// <summary>A frame's message to every behaviour that has started.</summary>
		static void Send(string method) {
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started) {
					Call(b, method);
				}
			}
		}

		static MonoBehaviour[] Behaviours() {
			return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		}

		/// <summary>Calls a message by name, private ones too, on an enabled behaviour of an active object; an exception is logged, as Unity does.</summary>
		internal static void Call(MonoBehaviour b, string method, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetParameters().Length != args.Length || !b.enabled || !b.gameObject.activeInHierarchy) {
				return;
			}
			try {
				m.Invoke(b, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}

		/// <summary>Runs a coroutine to its next yield; WaitForSeconds resumes it after that much game time, anything else next frame.</summary>
		internal static void Resume(IEnumerator routine) {
			if (routine.MoveNext()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				int frames = wait == null ? 1 : (int)Math.Ceiling(wait.seconds / Time.deltaTime - 1e-4);
				coroutines.Add(new KeyValuePair<IEnumerator, int>(routine, frame + Math.Max(frames, 1)));
			}
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float deltaTime { get { return 0.02f; } }
		public static int frameCount { get { return Engine.frame; } }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		/// <summary>The level is swapped at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
	}

	public static class Screen {
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	/// <summary>Set by the host: the axes, the mouse in pixels from the bottom left, and whether the left button is held.</summary>
	public static class Input {
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		public static bool leftButtonHeld;
		static bool heldBefore, down, up;

		internal static void NextFrame() {
			down = leftButtonHeld && !heldBefore;
			up = !leftButtonHeld && heldBefore;
			heldBefore = leftButtonHeld;
		}
		public static float GetAxis(string axisName) {
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0;
		}
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	/// <summary>Spheres: OnTriggerStay while a trigger overlaps, OnTriggerExit when they part, OnCollisionStay between solids.</summary>
	public static class Physics {
		internal static HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Step() {
			Collider[] all = Object.FindObjectsOfType<Collider>();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Length; i++) {
				for (int j = i + 1; j < all.Length; j++) {
					Collider a = all[i], b = all[j];
					if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) {
						continue;
					}
					if (a.isTrigger || b.isTrigger) {
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
						a.gameObject.SendMessage("OnTriggerStay", b);
						b.gameObject.SendMessage("OnTriggerStay", a);
					} else {
						a.gameObject.SendMessage("OnCollisionStay", new Collision { transform = b.transform });
						b.gameObject.SendMessage("OnCollisionStay", new Collision { transform = a.transform });
					}
				}
			}
			foreach (KeyValuePair<Collider, Collider> p in contacts.Where(p => !now.Contains(p))) {
				p.Key.gameObject.SendMessage("OnTriggerExit", p.Value);
				p.Value.gameObject.SendMessage("OnTriggerExit", p.Key);
			}
			contacts = now;
		}

		/// <summary>The nearest sphere on the mask's layers; one that holds the ray's origin is not hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) {
			hit = new RaycastHit();
			foreach (Collider c in Object.FindObjectsOfType<Collider>()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) {
					continue;
				}
				System.Numerics.Vector3 oc = c.transform.position - ray.origin;
				float b = System.Numerics.Vector3.Dot(oc, ray.direction);
				float d2 = oc.LengthSquared() - b * b, r2 = c.radius * c.radius;
				if (oc.LengthSquared() <= r2 || d2 > r2) {
					continue;
				}
				float t = b - MathF.Sqrt(r2 - d2);
				if (t >= 0 && t <= distance) {
					distance = t;
					hit.point = ray.origin + ray.direction * t;
					hit.transform = c.transform;
				}
			}
			return hit.transform != null;
		}
	}

	public enum EventType { Layout, Repaint }

	public class Event {
		public static readonly Event current = new Event();
		public EventType type;
	}

	/// <summary>One thing a Repaint drew: its kind, its rect in GUI pixels (y down from the top), its text or texture name.</summary>
	public class Drawn {
		public string kind, content;
		public Rect rect;
		public override string ToString() { return kind + " " + rect + " " + content; }
	}

	public static class GUI {
		public static GUISkin skin;
		static Vector2 offset;

		static void Draw(string kind, Rect r, string content) {
			if (Event.current.type == EventType.Repaint) {
				Engine.drawn.Add(new Drawn { kind = kind, rect = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height), content = content });
			}
		}
		public static void Box(Rect position, string text) { Draw("Box", position, text); }
		public static void Box(Rect position, string text, GUIStyle style) { Draw("Box", position, text); }
		public static void Label(Rect position, string text) { Draw("Label", position, text); }
		public static void DrawTexture(Rect position, Texture image) { Draw("DrawTexture", position, image.name); }
		/// <summary>True in the Repaint of the frame the left button is released inside it.</summary>
		public static bool Button(Rect position, string text) {
			Draw("Button", position, text);
			Vector3 m = Input.mousePosition;
			return Event.current.type == EventType.Repaint && Input.GetMouseButtonUp(0) && position.Contains(new Vector3(m.x, Screen.height - m.y, 0));
		}
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) {
			offset = new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y);
			return scrollPosition;
		}
		public static void EndScrollView() { offset = Vector2.zero; }
	}
}
