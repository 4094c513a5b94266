/*
 * Turns a trigger volume into one interaction of the truck procedure, chosen by tipo. While the
 * player stays inside, OnTriggerStay shows a prompt in the shared Camion's textoAviso and waits
 * for a left click. The click then reports a step number to pasoAdar, moves held objects onto the
 * player's hand bones, or finishes the run. The prompt is written only when textoAviso is empty
 * and any OnTriggerExit clears it, so the first prompt shown holds until the player leaves a
 * trigger. agarrado and the per-object tipoperilla carry the state between frames.
 */
using UnityEngine;
using System.Collections;

public class Interact : MonoBehaviour {
	
	public enum Tipo {
		charPos,
		perilla,
		manguera,
		spray,
		pinza,
		cunias,
		triggerExterior,
		fin,
		camarin
	}
	
	public Tipo tipo;
	
	/// <summary>
	/// Step number this object reports; the coroutines below can change it, so one object can
	/// report different steps over time.
	/// </summary>
	public int tipoperilla;
	[HideInInspector]
	public Camion cam;
	
	/// <summary>
	/// Keeps voidPosChar from running again until the player leaves the trigger.
	/// </summary>
	bool boolposchar;
	
	//manguera
	public Transform mangueraAgarrable;
	public Animator mangueraAnim;
	Animator PlayerAnim;
	[HideInInspector]	
	public bool agarrado;
	Transform padre;
	Vector3 posMangIni;
	// Physics can call OnTriggerStay several times in one frame, so a click is taken only once.
	int frameClic;
	
	
	//spray
	public ParticleEmitter liquidoSpray;
	[HideInInspector]
	public Vector3 posSpray;
	
	
	//cunias
	GameObject[] cunias;
	/// <summary>
	/// Wedges and their target slots are paired by array index, so cuniaPos needs at least as many
	/// entries as cunias.
	/// </summary>
	GameObject[] cuniaPos;
	Vector3[] cuniasPosIni;
	Quaternion[] cuniasRotIni;
	
	// Use this for initialization
	void Start () {
		
		// Every Interact ends up tagged perilla and on layer 8 whatever the object had, and its
		// renderer, if any, is hidden below.
		tag = "perilla";
		
		if( liquidoSpray != null) {
			liquidoSpray.emit = false;
			posSpray = transform.position;
		}
		
		if( mangueraAgarrable != null) {
			// Saved so the hose or clamp can be reparented and put back at its first position when
			// dropped.
			padre = mangueraAgarrable.parent.transform;
		
			posMangIni = mangueraAgarrable.position;
		}
		
		
		cam = FindObjectOfType<Camion>();
		
		if( renderer != null) {
			renderer.enabled = false;
		}
		
		gameObject.layer = 8;
		
		if( tipo == Tipo.cunias) {
			cunias = GameObject.FindGameObjectsWithTag( "cunia");
			cuniaPos = GameObject.FindGameObjectsWithTag( "cuniaPos");
			
			cuniasPosIni = new Vector3[ cunias.Length];
			cuniasRotIni = new Quaternion[ cunias.Length];
			
			for( int i = 0; i < cunias.Length; i++) {
				cuniasPosIni[ i] = cunias[ i].transform.position;
				cuniasRotIni[ i] = cunias[ i].transform.rotation;
			}
		}
	}
	
	void OnTriggerStay (Collider col) {
		if( tipo == Tipo.charPos && cam.pasoActual < 16) {
			if( col.tag == "Player" && ! boolposchar) {
				boolposchar = true;
				cam.voidPosChar();
				
				if( cam.textoAviso == string.Empty) {
					cam.textoAviso = "apuntar con el cursor del mouse y presionar\nel click izquierdo para ejecutar una accion";
				}
				
				col.GetComponent<Player>().carpeta.SetActive (false);
				
				// Entering while holding the clamp reports step 9, until step 9 is done.
				if( col.GetComponent<Player>().pinza != null ) {
					col.GetComponent<Animator>().SetTrigger("colocarPinza");
					if( cam.pasoActual < 9) {
						cam.pasoAdar (9);
					}
				}
			}
		} else if( tipo == Tipo.manguera) {
			// Picking up parents the hose to the left hand bone at a fixed offset; Player.manguera
			// being set is what pasoAdar checks at step 10.
			if( col.tag == "Player" && ! agarrado) {
				if( cam.textoAviso == string.Empty) {
					cam.textoAviso = "presionar click izquierdo para recoger la manguera";
				}
				if( Input.GetMouseButtonDown( 0) && frameClic != Time.frameCount) {
					frameClic = Time.frameCount;
					agarrado = true;
					PlayerAnim = col.GetComponent<Animator>();
					col.GetComponent<Player>().manguera = transform;
					PlayerAnim.SetTrigger( "agarrarObjeto");
					PlayerAnim.SetBool( "sostieneManguera", true);
					mangueraAgarrable.parent = PlayerAnim.GetBoneTransform( HumanBodyBones.LeftHand).transform;
					mangueraAgarrable.localPosition = new Vector3( -0.1073631f, 0.7005934f, 0.07723398f);
					mangueraAgarrable.localEulerAngles = new Vector3( 90, 0, 0);
				}
			} else if ( col.tag == "Player" && agarrado) {
				if( cam.textoAviso == string.Empty) {
					cam.textoAviso = "presionar click izquierdo para dejar la manguera en su lugar";
				}
				if( Input.GetMouseButtonDown( 0) && frameClic != Time.frameCount) {
					frameClic = Time.frameCount;
					agarrado = false;
					// Dropping restores the saved parent and position but uses a fixed rotation of
					// (0, 90, 0).
					col.GetComponent<Player>().manguera = null;
					mangueraAgarrable.parent = padre;
					mangueraAgarrable.position = posMangIni;
					mangueraAgarrable.rotation = Quaternion.Euler( 0, 90, 0);
					PlayerAnim.SetBool( "sostieneManguera", false);
				}
			}
			
		} else if( tipo == Tipo.pinza) {
			// Same pick-up and drop as the hose, but on the right hand; Player.pinza is what the
			// charPos branch checks to report step 9.
			if( col.tag == "Player" && ! agarrado) {
				if( cam.textoAviso == string.Empty) {
					cam.textoAviso = "presionar click izquierdo para recoger el cable a tierra";
				}
				if( Input.GetMouseButtonDown( 0) && frameClic != Time.frameCount) {
					frameClic = Time.frameCount;
					agarrado = true;
					PlayerAnim = col.GetComponent<Animator>();
					col.GetComponent<Player>().pinza = transform;
					PlayerAnim.SetTrigger( "agarrarObjeto2");
					mangueraAgarrable.parent = PlayerAnim.GetBoneTransform( HumanBodyBones.RightHand).transform;
					mangueraAgarrable.localPosition = new Vector3( -0.1710681f, -0.09252417f, 0.02142754f);
					mangueraAgarrable.localEulerAngles = new Vector3( 180, 0, 0);
				}
			} else if ( col.tag == "Player" && agarrado) {
				if( cam.textoAviso == string.Empty) {
					cam.textoAviso = "presionar click izquierdo para dejar el cable a tierra";
				}
				if( Input.GetMouseButtonDown( 0) && frameClic != Time.frameCount) {
					frameClic = Time.frameCount;
					agarrado = false;
					// Dropping the clamp reports step 17.
					cam.pasoAdar (17);
					col.GetComponent<Player>().pinza = null;
					mangueraAgarrable.parent = padre;
					mangueraAgarrable.position = posMangIni;
					mangueraAgarrable.rotation = Quaternion.Euler( 0, 90, 0);
					PlayerAnim.SetBool( "sostieneManguera", false);
				}
			}
		} else if ( tipo == Tipo.cunias) {
			// tipoperilla 1 means place the wedges and any other value means remove them.
			// cambioTipoPerilla flips it between 1 and 18 two seconds after each click, so the
			// same trigger reports step 1, then 18.
			if( col.tag == "Player" && ! agarrado && tipoperilla == 1) {
				if( cam.textoAviso == string.Empty) {
					cam.textoAviso = "presionar click izquierdo para colocar las cuñas";
				}
				// The player is moved onto the mangueraAgarrable pose before the crouch animation,
				// and each wedge is snapped to and parented under its slot.
				if( Input.GetMouseButtonDown( 0)) {
					agarrado = true;
					cam.pasoAdar( tipoperilla);
					col.GetComponent<Player>().pusoCunias = true;
					
					col.transform.position = mangueraAgarrable.position;
					col.transform.rotation = mangueraAgarrable.rotation;
					
					col.GetComponent<Animator>().SetTrigger("agachAccion");
					
					StartCoroutine( cambioTipoPerilla());
					for( int i = 0; i < cunias.Length; i++) {
						cunias[ i].transform.position = cuniaPos[ i].transform.position;
						cunias[ i].transform.rotation = cuniaPos[ i].transform.rotation;
						cunias[ i].transform.parent = cuniaPos[ i].transform;
					}
				}
			} else if( col.tag == "Player" && ! agarrado && tipoperilla != 1) {
				if( cam.textoAviso == string.Empty) {
					cam.textoAviso = "presionar click izquierdo para quitar las cuñas del camion";
				}
				if( Input.GetMouseButtonDown(0)) {
					// Like placing, removing waits for the player to leave the trigger.
					agarrado = true;
					cam.pasoAdar( tipoperilla);
					
					col.GetComponent<Animator>().SetTrigger("agachAccion");
					
					StartCoroutine( cambioTipoPerilla());
					// Wedges go back to the positions and rotations saved in Start; their parent
					// stays the slot.
					for( int i = 0; i < cunias.Length; i++) {
						cunias[ i].transform.position = cuniasPosIni[  i];
						cunias[ i].transform.rotation = cuniasRotIni[  i];
					}
				}
			}
		} else if( tipo == Tipo.triggerExterior) {
			// Nothing shown here clears agarrado for this type, so each such object reports its
			// step on the first click only.
			if( col.tag == "Player" && ! agarrado) {
				if( cam.textoAviso == string.Empty) {
					cam.textoAviso = "presionar click izquierdo para realizar la accion";
				}
				if( Input.GetMouseButtonDown(0)) {
					agarrado = true;
					cam.pasoAdar( tipoperilla);
					
					if( mangueraAgarrable != null) {
						col.transform.position = mangueraAgarrable.position;
						col.transform.rotation = mangueraAgarrable.rotation;
						if( mangueraAnim != null) {
							mangueraAnim.SetTrigger( "ahora");	
						}
					}
					col.GetComponent<Animator>().SetBool("repAnim", true);
					col.GetComponent<Animator>().SetInteger("pasos", tipoperilla);
				}
			}
		} else if ( tipo == Tipo.fin) {
			if( col.tag == "Player" && ! cam.finalizar) {
				if( cam.textoAviso == string.Empty) {
					cam.textoAviso = "¿esta seguro que desea finalizar el simulador ? presionar\nclick izquierdo si su respuesta es si.";
				}
				// Confirming clears the prompt, sets finalizar so Camion's OnGUI shows the score
				// screen, and disables the Player component.
				if( Input.GetMouseButtonDown( 0)) {
					cam.textoAviso = string.Empty;
					cam.finalizar = true;
					col.GetComponent<Player>().enabled = false;
				}
			}
		}
	}
	
	void OnTriggerExit (Collider col) {
		cam.textoAviso = string.Empty;
		
		if( tipo == Tipo.charPos) {
			if( col.tag == "Player") {
				boolposchar = false;
				agarrado = true;
			}
		} else if( tipo == Tipo.fin) {
			if( col.tag == "Player") {
				cam.textoAviso = string.Empty;
			}
		} else if ( tipo == Tipo.cunias) {
			agarrado = false;
		}
	}
	
	/// <summary>
	/// Puts the held part back under its saved parent and switches tipo to perilla, which no
	/// OnTriggerStay branch handles, so the object stops reacting.
	/// </summary>
	public void soltarPlayer () {
		mangueraAgarrable.parent = padre;
		tipo = Tipo.perilla;
	}
	
	/// <summary>
	/// Passes this object's step number to the truck Animator; a control with tipoperilla 4 becomes
	/// 16 two seconds later, so its next click drives step 16.
	/// </summary>
	public void clickMouse () {
		
		cam.anim.SetInteger("pasos", tipoperilla);
		
		if( tipoperilla == 4) {
			StartCoroutine( cambioPerilla());
		}
	}
	
	IEnumerator cambioPerilla () {
		yield return new WaitForSeconds(2);
		tipoperilla = 16;
	}
	
	/// <summary>
	/// Sets tipoperilla to paso after a 5 s delay; it runs only when started with StartCoroutine.
	/// </summary>
	public IEnumerator cambiarSprayPaso ( int paso) {
		yield return new WaitForSeconds(5);
		tipoperilla = paso;
	}
	
	IEnumerator cambioTipoPerilla () {
		yield return new WaitForSeconds(2);
		if( tipoperilla == 1) {
			tipoperilla = 18;
		} else {
			tipoperilla = 1;
		}
	}
}
