/*
 * Drives a character in two modes chosen by `mov`. When `mov` is true, the player walks and turns,
 * the camera eases to view 0, and clicking nearby compartments on layer 8 marks them done until
 * all seven lead to the "Brilatix" level. When `mov` is false, the player is held at `pos`,
 * horizontal input picks one of two side camera views, and clicks on layer 8 objects are checked
 * against the `Camion` step sequence (`pasoAdar`, `pasoActual`) before animations play and the
 * spray or hose is attached. `Start` must run before `Update`, because it fills `anim` and
 * `camion`.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
	[HideInInspector]
	public Animator anim;
	public Transform cam;
	public Vector3[] posCam;//0 camara enfrente  1 camara a la izquierda   2 camara derecha  
	/// <summary>
	/// Euler angles, matched by index with posCam.
	/// </summary>
	public Vector3[] rotCam;
	/// <summary>
	/// 0 selects view 1 and 1 selects view 2 of posCam/rotCam in station mode; it starts at 0.
	/// </summary>
	private int posCamInt;
	[HideInInspector]
	public Transform pos;
	[HideInInspector]
	public Transform manguera;
	[HideInInspector]
	public Transform pinza;
	[HideInInspector]
	public Transform spray;
	float up;
	float der;
	private Camion camion;
	[HideInInspector]
	public bool pusoCunias;
	/// <summary>
	/// True means walking mode; false means station mode, and pulling the vertical axis back sets
	/// it to true again.
	/// </summary>
	public bool mov=true;
	public GameObject carpeta;
	/// <summary>
	/// Counts distinct compartments opened, so it reaches at most 7, since each flag is set only
	/// once.
	/// </summary>
	int pasosResueltos;
	//variable para tocar un camarin cada vez solo y cuando tocas todos salir
	[HideInInspector]
	public bool[] boolInteractCamarin=new bool[7];
	/// <summary>
	/// Indexed the same way as boolInteractCamarin.
	/// </summary>
	public Renderer[] meshes=new Renderer[7];
	void Start ()
	{
		// In this level the compartment meshes start hidden and are shown one by one as each
		// compartment is clicked.
		if(Application.loadedLevelName=="PrimerosPasos")
			foreach(Renderer i in meshes)
				i.enabled=false;
		// Resets all seven compartment flags to false on every scene start.
		boolInteractCamarin=new bool[7];
		anim = GetComponent<Animator> ();
		tag = "Player";
		camion = FindObjectOfType<Camion> ();
	}
	
	void Update ()
	{
		if (mov) {
			// While the layer 0 state is tagged "abrirPuertas", walking and turning input is
			// ignored, but compartment clicks below still run.
			if (anim.GetCurrentAnimatorStateInfo (0).IsTag ("abrirPuertas")) {

		
			} else {
				if (anim.GetFloat ("velF") != Input.GetAxis ("Vertical")) {
					anim.SetFloat ("velF", Input.GetAxis ("Vertical"));
				}
				if (Input.GetAxis ("Horizontal") != 0) {
					// At full axis 1 this turns 3 degrees each frame, so the turn speed follows
					// the frame rate.
					transform.rotation = transform.rotation * Quaternion.Euler (0, Input.GetAxis ("Horizontal") * 3, 0);
				}
				if (cam.localPosition != posCam [0]) {
					// With Time.deltaTime*5 at 60 fps, each frame covers about 8% of the remaining
					// gap, so the camera eases in and does not snap.
					cam.localPosition = Vector3.Lerp (cam.localPosition, posCam [0], Time.deltaTime * 5);
				}
				if (cam.localRotation != Quaternion.Euler (rotCam [0])) {
					cam.localRotation = Quaternion.Lerp (cam.localRotation, Quaternion.Euler (rotCam [0]), Time.deltaTime * 5);
				}
			}
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			// The mask 1 << 8 limits hits to layer 8, within 100 units; the hit object is expected
			// to carry an Interact.
			if (Physics.Raycast (ray, out hit, 100, 1 << 8)) {
				if (hit.transform.GetComponent<Interact> ().tipo == Interact.Tipo.camarin) {
					// The distance is measured from a point 1.5 units above the player's origin,
					// and a click only counts under 2 units.
					float distancia = Vector3.Distance (transform.position + Vector3.up * 1.5f, hit.point);
					if (Input.GetMouseButtonDown (0) && distancia < 2) {
						// Each compartment counts once; repeated clicks do not raise
						// pasosResueltos again.
						if (!boolInteractCamarin [hit.transform.GetComponent<Interact> ().tipoperilla-1]) {
							if (hit.transform.GetComponent<Interact> ().mangueraAgarrable != null) {
								hit.transform.GetComponent<Interact> ().mangueraAgarrable.gameObject.SetActive (false);
							}
							// tipoperilla runs 1..7 and maps to index 0..6, so compartment 3 sets
							// boolInteractCamarin[2] and meshes[2].
							boolInteractCamarin [hit.transform.GetComponent<Interact> ().tipoperilla-1] = true;
                            pasosResueltos++;
							meshes[hit.transform.GetComponent<Interact> ().tipoperilla-1].enabled=true;		
						}
						// Completion is checked only when compartment 7 is clicked, so if 7 was
						// opened first, it must be clicked again after the other six.
						if (hit.transform.GetComponent<Interact> ().tipoperilla == 7) {
							if (boolInteractCamarin [0] && boolInteractCamarin [1] && boolInteractCamarin [2] && boolInteractCamarin [3] && boolInteractCamarin [4] && boolInteractCamarin [5] && boolInteractCamarin [6]) {
								Application.LoadLevel ("Brilatix");
							}
						}
					}
				}
			}
		} else {
            // Keeps the spray's particle emission matching the animator's "Spray" flag every
            // frame.
            if (spray && spray.GetComponent<Interact>().liquidoSpray.emit != anim.GetBool("Spray"))
            {
                spray.GetComponent<Interact>().liquidoSpray.emit = anim.GetBool("Spray");
            }
            // Pins the player to the station's transform every frame while in station mode.
            if (pos != null) {
				if (transform.position != pos.position) {
					transform.position = pos.position;
				}
				if (transform.rotation!=pos.rotation) {
					transform.rotation=pos.rotation;
				}
			}
			//resetear velocidad
			if (anim.GetFloat ("velF") != 0) {
				anim.SetFloat ("velF", 0.0f);
			}
			//cambio de camara
			if (Input.GetAxis ("Horizontal") > 0 && posCamInt != 1) {
				posCamInt = 1;
			}
			if (Input.GetAxis ("Horizontal") < 0 && posCamInt != 0) {
				posCamInt = 0;
			}
			
			// Backing out leaves station mode and returns any held spray to its posSpray rest
			// point, unparented.
			if (Input.GetAxis ("Vertical") < 0) {
				mov = true;
				if (spray != null) {
					anim.SetBool ("Spray", false);
					spray.position = spray.GetComponent<Interact>().posSpray;
					spray.rotation = Quaternion.Euler (0, 180, 0);
					spray.parent = null;
					spray.GetComponent<Interact>().liquidoSpray.emit=false;
				}
			}
			//dos posiciones de camara acompanadas con movimiento
			if (!anim.GetBool ("Spray")) {
				if (posCamInt == 0) {
					if (cam.localPosition != posCam [1]) {
						cam.localPosition = Vector3.Lerp (cam.localPosition, posCam [1], Time.deltaTime * 5);
					}
					if (cam.localRotation != Quaternion.Euler (rotCam [1])) {
						cam.localRotation = Quaternion.Lerp (cam.localRotation, Quaternion.Euler (rotCam [1]), Time.deltaTime * 5);
					}
				} else if (posCamInt == 1) {
					if (cam.localPosition != posCam [2]) {
						cam.localPosition = Vector3.Lerp (cam.localPosition, posCam [2], Time.deltaTime * 5);
					}
					if (cam.localRotation != Quaternion.Euler (rotCam [2])) {
						cam.localRotation = Quaternion.Lerp (cam.localRotation, Quaternion.Euler (rotCam [2]), Time.deltaTime * 5);
					}
				}
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit, 100, 1 << 8)) {
					// On mouse release over a "perilla" object, the truck is told which step was
					// requested.
					if (hit.transform.tag == "perilla" && Input.GetMouseButtonUp (0)) {
						camion.pasoAdar (hit.transform.GetComponent<Interact> ().tipoperilla);
                        
                    }
					// The action runs only when the clicked object's number equals the truck's
					// current step; that number also goes to the animator's "pasos".
					if (hit.transform.GetComponent<Interact> ().tipoperilla == camion.pasoActual && Input.GetMouseButtonUp (0)) {
						anim.SetBool ("repAnim", true);
						hit.transform.GetComponent<Interact> ().clickMouse ();
						anim.SetInteger ("pasos", hit.transform.GetComponent<Interact> ().tipoperilla);
						if (hit.transform.GetComponent<Interact> ().tipoperilla == 10) { //soltar manguera
							anim.SetBool ("sostieneManguera", false);
						}
						if (hit.transform.GetComponent<Interact> ().tipoperilla == 14) {//obtener manguera
							StartCoroutine(RepAnimsYields ());
						}
						// The spray is parented to the right-hand bone at a fixed local offset and
						// angle, and is kept in `spray` for later release.
						if (hit.transform.GetComponent<Interact> ().tipo == Interact.Tipo.spray) {//agarrar spray
                            anim.SetBool("Spray", true);
                            StartCoroutine(hit.transform.GetComponent<Interact>().cambiarSprayPaso(15));
							spray = hit.transform;
							spray.transform.parent=anim.GetBoneTransform(HumanBodyBones.RightHand).transform;
							spray.localPosition=new Vector3(-0.1563114f,-0.00459796f,0.02678997f);
							spray.localEulerAngles=new Vector3(180,90,0);
						}
					}
				}
			} else {
				// While the spray is held, the camera still follows posCamInt, but clicks are not
				// processed.
				if (posCamInt == 0) {
					if (cam.localPosition != posCam [1]) {
						cam.localPosition = Vector3.Lerp (cam.localPosition, posCam [1], Time.deltaTime * 5);
					}
					if (cam.localRotation != Quaternion.Euler (rotCam [1])) {
						cam.localRotation = Quaternion.Lerp (cam.localRotation, Quaternion.Euler (rotCam [1]), Time.deltaTime * 5);
					}
				} else if (posCamInt == 1) {
					if (cam.localPosition != posCam [2]) {
						cam.localPosition = Vector3.Lerp (cam.localPosition, posCam [2], Time.deltaTime * 5);
					}
					if (cam.localRotation != Quaternion.Euler (rotCam [2])) {
						cam.localRotation = Quaternion.Lerp (cam.localRotation, Quaternion.Euler (rotCam [2]), Time.deltaTime * 5);
					}
				}
			} 
		}
	}
	public void stopAnim(){//para despues de cada click detenga la animacion y vuelvan a salir
		anim.SetBool ("repAnim", false);
		if (spray) {
			Interact SprayInteract = spray.GetComponent<Interact>();
			anim.SetBool ("Spray", false);
			spray.position = SprayInteract.posSpray;
			spray.rotation = Quaternion.Euler (0, 180, 0);
			// Unlike backing out, which unparents the spray, this parents it under the truck's
			// parent.
			spray.parent = camion.transform.parent.transform;
			SprayInteract.liquidoSpray.emit=false;
		}
	}
	public void RepAnims(){//repitir animacion de manguera
		manguera.GetComponent<Interact>().mangueraAnim.SetTrigger("RepAnims");
	}
	public void RepAnims2(){//repitir animacion de manguera
		anim.SetTrigger("perilla6-5");
		manguera.GetComponent<Interact>().mangueraAnim.SetTrigger("RepAnims");
		// Enables the Interact found on the hose animator's own object.
		manguera.GetComponent<Interact>().mangueraAnim.GetComponent<Interact>().enabled=true;
	}
	//aca hay un espacio para el tiempo hasta el loop del pumping
	IEnumerator RepAnimsYields(){//pausa y luego repitir animacion de manguera
		yield return new WaitForSeconds(1.5f);
		manguera.GetComponent<Interact>().mangueraAnim.SetTrigger("RepAnims");
		// After the delay, the hose's Interact is retyped as a manguera.
		manguera.GetComponent<Interact>().tipo=Interact.Tipo.manguera;
	}
	public void mangueraQuieta(){//paso 10- 11
		manguera.GetComponent<Interact>().soltarPlayer();
	}
	/// <summary>
	/// Parents the grab-able hose to the left-hand bone at a fixed offset; "sostieneManguera" is
	/// cleared again when step 10 is clicked.
	/// </summary>
	public void AgarrarManguera(){
		manguera.GetComponent<Interact>().mangueraAgarrable.parent=anim.GetBoneTransform(HumanBodyBones.LeftHand).transform;
		manguera.GetComponent<Interact>().mangueraAgarrable.localPosition=new Vector3(-0.1073631f,0.7005934f,0.07723398f);
		manguera.GetComponent<Interact>().mangueraAgarrable.localEulerAngles=new Vector3(90,0,0);
		anim.SetBool("sostieneManguera",true);
	}
	/// <summary>
	/// After this call, `pinza` is null, so a second call needs `pinza` assigned again first.
	/// </summary>
	public void dejarPinza()
	{
		pinza.GetComponent<Interact>().mangueraAgarrable.parent=null;
		camion.estaLaPinzaPuesta=true;
		pinza = null;
	}
}
