/*
 * Scores an ordered 18-step procedure and draws its feedback. Interact objects report steps
 * through pasoAdar and write textoAviso and finalizar. Update reads pasoActual to light the
 * current 3D marker, and OnGUI reads it with the score to show the checklist, popups, timer,
 * history panel and final result. voidPosChar places the player at charPos and opens the truck
 * door on its first call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Camion : MonoBehaviour {

	/// <summary>
	/// Markers by step number: 0 to 17 follow pasoActual and 18 to 20 mark particular steps, so
	/// Update needs at least 21 entries.
	/// </summary>
	public List<Renderer> Senialadores = new List<Renderer>();
	public List<string> historial = new List<string>();
	/// <summary>
	/// Divisor for the percentage: 18 steps all taken in order give 100%.
	/// </summary>
	private float maxPuntaje = 18;
	
	public Texture pasoBienDadoTextura;
	public Texture pasoMalDadoTextura;
	private int popup;
	private float puntaje;
	private float porcentaje;
	[HideInInspector]
	public float tiempoGamePlay;
	
	
	//variables para el checkeo de pasos por pasados
	[HideInInspector]
	public List<Interact> interactuadores = new List<Interact>();
	public List<GUITexture> pasoGUIText = new List<GUITexture>();
	public Transform charPos;
	[HideInInspector]
	public Animator anim;
	Player PS;
	[HideInInspector]
	public int pasoActual;
	[HideInInspector]
	public bool estaLaPinzaPuesta;
	
	//variables de imagenes GUI
	public bool historialActivo = true;
	public Texture[] XyXover = new Texture[ 2];
	public Texture[] helpYhelpOver = new Texture[ 2];
	private Vector3[] posHistorialGUI = new Vector3[ 2];
	public Transform historialGUI;
	public GUITexture Xhistorial;
	public List<string> historialString = new List<string>();
	private Vector2 scrollPosition = Vector2.zero;
	public GUITexture help;
	private bool ayudaActiva;
	public Rect r1;
	public Rect r2;
	string textoExtra = string.Empty;
	public GUISkin guiskin;
	public GUIStyle guistyle;
	[HideInInspector]
	public bool finalizar;
	
	//variables GUI avisos
	[HideInInspector]
	public string textoAviso = string.Empty;
	
	//logica historialString List<string>
	bool boolHistorialList = true;
	
	// Use this for initialization
	void Start () {
		
		
		
		posHistorialGUI[ 0] = new Vector3( 0.5f, 0.5f, 0);
		posHistorialGUI[ 1] = new Vector3( 0.262f, 0.5f, 0);
		
		PS = FindObjectOfType<Player>();
		anim = GetComponent<Animator>();
		
		interactuadores.AddRange(FindObjectsOfType<Interact>());
		
		//se desactivan los GUITexture de los pasos.
		foreach ( GUITexture texturetoApagar in pasoGUIText) {
			texturetoApagar.enabled = false;
		}
		
	}
	
	/// <summary>
	/// A step counts as right only when it is exactly pasoActual + 1, which then advances. Any
	/// other number, a repeat included, costs a point and leaves pasoActual as it was. Penalties
	/// stack: step 10 in order with no clamp placed and no hose held nets +1 -1 -1 = -1 and starts
	/// three popups.
	/// </summary>
	public void pasoAdar (int paso) {
		
		
		// The player's folder is visible only during steps 2 and 3.
		if( paso == 2 || paso == 3) {
			if( ! PS.carpeta.activeSelf) {
				PS.carpeta.SetActive( true);
			}
		} else {
			if(  PS.carpeta.activeSelf) {
				PS.carpeta.SetActive( false);
			}
		}
		
		if( paso == pasoActual + 1) {
			pasoActual = paso; puntaje ++;
			StartCoroutine( Popup( 1));
		} else {
			puntaje --;
			StartCoroutine( Popup( 2));
		}

		if( paso > 9 && ! estaLaPinzaPuesta) {
			puntaje --;
			StartCoroutine( Popup( 2));
		}

		
		if( PS.manguera == null && paso == 10) {
			puntaje --;
			StartCoroutine( Popup( 2));
		}


		// For example, 15 right and 3 wrong give 12 / 18 * 100 ≈ 66.7; with a score below zero the
		// percentage goes negative.
		porcentaje = ( puntaje / maxPuntaje) * 100;
	}
	
	/// <summary>
	/// Only the first call, while the door bool is false, opens the door, plays the player's
	/// animation and clears PS.mov after 1.5 s; later calls clear it at once. In both cases the
	/// player is snapped to charPos.
	/// </summary>
	public void voidPosChar () {
		
		if( ! anim.GetBool( "puertaAbierta")) {
			anim.SetBool( "puertaAbierta", true);
			PS.anim.SetTrigger( "abrirpuertas");
			StartCoroutine( PSMOV()); 
		} else {
			PS.mov = false;
		}

		
		
		PS.pos = charPos;
		PS.transform.position = charPos.position;
		PS.transform.rotation = charPos.rotation;
		
		
		
		
	}
	
	IEnumerator PSMOV () {
		yield return new WaitForSeconds( 1.5f);
		PS.mov = false; 
	}
	
	// Update is called once per frame
	void Update () {
		
		// Hides every step marker but the current one; checking first avoids writing enabled when
		// it already matches.
		for( int i = 0; i < 18; i++) {
			
			if( i != pasoActual && Senialadores[ i].enabled) {
				Senialadores[ i].enabled = false;
			}
		}
		
		if( ! Senialadores[ pasoActual].enabled) {
			Senialadores[ pasoActual].enabled = true;	
		}
		
		if( pasoActual == 3 || pasoActual == 8 || pasoActual == 13) {
			if( ! Senialadores[ 18].enabled) {
				Senialadores[ 18].enabled = true;	
			}
		} else{
			if( Senialadores[ 18].enabled) {
				Senialadores[ 18].enabled = false;
			}
		}
		
		if( pasoActual == 9 || pasoActual == 14) {
			if( ! Senialadores[ 19].enabled) {
				Senialadores[ 19].enabled = true;	
			}
		} else{
			if( Senialadores[ 19].enabled) {
				Senialadores[ 19].enabled = false;
			}
		}
		
		if( pasoActual == 18) {
			if( ! Senialadores[ 20].enabled) {
				Senialadores[ 20].enabled = true;	
			}
		} else{
			if( Senialadores[ 20].enabled) {
				Senialadores[ 20].enabled = false;
			}
		}
		
		// Help icon: hovering swaps the texture, and a left click toggles the help box that OnGUI
		// draws.
		if( help.HitTest( Input.mousePosition)) {
			
			if( help.texture != helpYhelpOver[ 1]) {
				help.texture = helpYhelpOver[ 1];
			}
			
			
			if( Input.GetMouseButtonDown( 0)) {
				
				ayudaActiva = ! ayudaActiva;
				print( "lalala");
			}
			
		} else {
			if( help.texture != helpYhelpOver[ 0]) {
				help.texture = helpYhelpOver[ 0];
			}
		}
	}
	
	void OnGUI () {
		
		GUI.skin = guiskin;
		
		// Shows the first pasoActual checklist entries, so pasoActual 3 enables entries 0 to 2;
		// nothing here hides them again.
		for( int i = 0; i < pasoGUIText.Count; i++) {
			if( i <= pasoActual - 1) {
				if( ! pasoGUIText[ i].enabled) {
					pasoGUIText[ i].enabled = true;
				}
			}
		}
		
		
		if( popup == 1) {
			GUI.DrawTexture( new Rect( Screen.width / 2 - 175, Screen.height / 2 - 66, 350, 132), pasoBienDadoTextura);
		}
		if( popup == 2) {
			GUI.DrawTexture( new Rect( Screen.width / 2 - 175, Screen.height / 2 - 66, 350, 132), pasoMalDadoTextura);
		}
		
		
		
		if( textoAviso != string.Empty ) {
			GUI.Box( new Rect( 245, Screen.height - 100, Screen.width - 480, 50), textoAviso);
		}
		
		if( finalizar) {
				
			if( porcentaje >= 80) {
				textoExtra = "felicitaciones !";
			}
			
			if( porcentaje <= 80 && porcentaje > 60) {
				textoExtra = "debes mejorar";
			}
			
			if( porcentaje <= 60 && porcentaje > 0) {
				textoExtra = "tienes mucho por mejorar";
			}
			
			if( porcentaje <= 0) {
				textoExtra = "tienes mucho por mejorar";
			}
			GUI.Box( new Rect( Screen.width / 2 - 100, Screen.height / 2 - 50, 200, 100), "juego finalizado.\n" + porcentaje + "% \n puntaje obtenido.\n" + textoExtra);
			
			if( GUI.Button( new Rect( Screen.width / 2 - 100, Screen.height / 2 + 50, 200, 30), "reiniciar simulador")) {
				Application.LoadLevel( "PrimerosPasos");
			}
		} else {
			// OnGUI runs once per GUI event, so time is added only on Repaint to count it once per
			// frame.
			if( Event.current.type == EventType.Repaint) {
				tiempoGamePlay += 1 * Time.deltaTime;
			}
			
			int tiempo = (int )tiempoGamePlay;
			GUI.Label( new Rect( 10, 45, 100, 30), string.Empty + tiempo);
		}
		
		
			
		if( historialActivo) {
			
			if( historialGUI.position != posHistorialGUI[ 0]) {
				// Moves 6 * deltaTime of the remaining distance per call, an eased slide toward
				// the open position.
				historialGUI.position = Vector3.Lerp( historialGUI.position, posHistorialGUI[ 0], 2 * 3 * Time.deltaTime);
			}

			if( Xhistorial.HitTest( Input.mousePosition)) {
				
				if( Xhistorial.texture != XyXover[ 1]) {
					Xhistorial.texture = XyXover[ 1];	
				}
				if( Input.GetMouseButtonDown( 0)) {
					historialActivo = false; boolHistorialList = false;
				}
				
			} else {
				if( Xhistorial.texture != XyXover[ 0]) {
					Xhistorial.texture = XyXover[ 0];	
				}
			}
			
			// After reopening this stays false for 0.2 s (atrueHistorial), so the list waits that
			// long before it is drawn again.
			if( boolHistorialList) {
				
				
				//inicialización scrollPosition
				scrollPosition = GUI.BeginScrollView( r1, scrollPosition, r2);
				
				for( int h = 0; h < historialString.Count; h++) {
					if( h < pasoActual) {
							
						// r2 is the scroll content rect; its height follows the last drawn entry,
						// for example 150 with pasoActual 3, and takes effect at the next
						// BeginScrollView.
						if( r2.height != ( h * 50) + 50) {
							r2.height = ( h * 50) + 50;
						}
						GUI.Box( new Rect( 10, ( h * 50) + 10, r2.width - 10, 50), historialString[ h], guistyle);
					}
				}
				
				
				
				GUI.EndScrollView();
				
				}
			
			
		} else {
			
			if( historialGUI.position != posHistorialGUI[ 1]) {
				historialGUI.position = Vector3.Lerp( historialGUI.position, posHistorialGUI[ 1], 2 * 3 * Time.deltaTime);
			}
			
			if( historialGUI.GetComponent<GUITexture>().HitTest( Input.mousePosition)) {
				if( Input.GetMouseButtonDown(0)) {
					historialActivo = true;	
					StartCoroutine( atrueHistorial());
				}
			}
			
		}
		
		if( ayudaActiva) {
			GUI.Box( new Rect( Screen.width - 200, 75, 200, 250), "movimiento con flechas o con las letras 'W','A','S' " +
			         "y 'D'.\n\nPara seleccionar cosas debes hacer click con el boton izquierdo del mouse.\n\nEstando fuera de la " +
			         "Caja del camion, debe estar a corta distancia del objetivo.\n\nEstando dentro de la Caja del camion, debes apuntar con el cursor al objetivo.");
		}
	}


	
	/// <summary>
	/// Waits 0.5 s, shows the image for 2 s, then clears it; overlapping calls share popup, so the
	/// latest write wins.
	/// </summary>
	IEnumerator Popup ( int popupInt) {
		yield return new WaitForSeconds( 0.5f);
		popup = popupInt;
		yield return new WaitForSeconds( 2f);
		popup = 0;
	}
	
	IEnumerator atrueHistorial () {
		yield return new WaitForSeconds( 0.2f);
		boolHistorialList = true;
	}
}
