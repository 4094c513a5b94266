/*
 * Runs the example from the console. The static constructor registers the two level builders with
 * Engine. Main loads PrimerosPasos, runs one frame, then hands each input line to Ejecutar until
 * input ends. Ejecutar turns a command into axis values, a move of the player, a mouse press and
 * release at a named target, a run of frames, a message to the player or a printout. All shared
 * state lives in the statics of Engine and Input, so each command acts on whatever level is loaded
 * at that moment.
 */
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The example host: does Unity's part. It loads a level through its builder, steps frames and turns
/// typed commands into keyboard and mouse input; the scripts do the rest.
/// </summary>
public static class Simulador {

	/// <summary>
	/// Runs before Main and before any other member is used, so Engine.Load already knows both
	/// level names at the first Cargar.
	/// </summary>
	static Simulador () {
		Engine.builders[ "PrimerosPasos"] = Niveles.PrimerosPasos;
		Engine.builders[ "Brilatix"] = Niveles.Brilatix;
		Engine.levelLoaded = nivel => Console.WriteLine( "nivel " + nivel);
	}

	public static void Main () {
		Cargar( "PrimerosPasos");
		Engine.Frame();
		string linea;
		while(( linea = Console.ReadLine()) != null) {
			Ejecutar( linea);
		}
	}

	/// <summary>Loads a level with nothing held; its first frame runs with the next command.</summary>
	public static void Cargar (string nivel) {
		// Clears input left over from the previous level, so a held button or an axis does not
		// carry over; with the axes cleared, GetAxis gives 0.
		Input.axes.Clear();
		Input.leftButtonHeld = false;
		Engine.Load( nivel);
	}

	static void Frames (float segundos) {
		// The frame count is the seconds divided by the fixed 0.02 step, rounded: 1.5 gives 75
		// frames, and 0.009 gives none.
		for( int i = 0; i < Math.Round( segundos / Time.deltaTime); i++) {
			Engine.Frame();
		}
	}

	static GameObject Buscar (string nombre) {
		// Only active objects match, and when names repeat the first one in creation order wins.
		return Engine.objects.FirstOrDefault( g => g.name == nombre && g.activeInHierarchy);
	}

	/// <summary>Where on the screen a name lies: a GUITexture, a 3D object through the camera, or a button drawn in the last frame.</summary>
	static Vector3? Apuntar (string nombre) {
		GameObject g = Buscar( nombre);
		// A GUITexture is aimed at the centre of its pixel rect, which already uses mouse
		// coordinates.
		if( g != null && g.GetComponent<GUITexture>() != null) {
			Rect r = g.GetComponent<GUITexture>().pixelRect;
			return new Vector3( r.x + r.width / 2, r.y + r.height / 2, 0);
		}
		if( g != null && Camera.main != null) {
			// Any other object is projected through the main camera; the z of the result is depth,
			// and clicks ignore it.
			return Camera.main.WorldToScreenPoint( g.transform.position);
		}
		Drawn b = Engine.drawn.FirstOrDefault( d => d.kind == "Button" && d.content == nombre);
		if( b != null) {
			// GUI rects count y down from the top but the mouse counts up from the bottom, so the
			// centre is flipped: a rect at y 240 with height 280 gives 768 - 240 - 140 = 388.
			return new Vector3( b.rect.x + b.rect.width / 2, Screen.height - b.rect.y - b.rect.height / 2, 0);
		}
		return null;
	}

	/// <summary>Runs one command line; an unknown command or name says so and changes nothing.</summary>
	public static void Ejecutar (string linea) {
		// Splits into at most two parts: the command, and the rest as one trimmed argument, which
		// Buscar and the axis parse both use.
		string[] partes = linea.Split( ' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
		string arg = partes.Length > 1 ? partes[ 1] : null;
		string[] eje = ( arg ?? string.Empty).Split( ' ');
		float valor;
		Player jugador = Object.FindObjectOfType<Player>();
		GameObject objeto = Buscar( arg);
		switch( partes.Length == 0 ? string.Empty : partes[ 0]) {
		case "eje":
			if( eje.Length != 2 || ( eje[ 0] != "Vertical" && eje[ 0] != "Horizontal") || ! float.TryParse( eje[ 1], NumberStyles.Float, CultureInfo.InvariantCulture, out valor)) {
				break;
			}
			Input.axes[ eje[ 0]] = valor;
			return;
		case "ir":
			if( jugador == null || objeto == null) {
				break;
			}
			// Only x and z come from the target, so the player keeps its height; the frame after
			// the move lets physics fire the triggers at the new place.
			jugador.transform.position = new Vector3( objeto.transform.position.x, jugador.transform.position.y, objeto.transform.position.z);
			Engine.Frame();
			return;
		case "clic":
			// With no argument, the click lands where the mouse already is.
			if( arg != null && Apuntar( arg) == null) {
				break;
			}
			// The press frame makes GetMouseButtonDown true, and the release frame makes
			// GetMouseButtonUp, and so GUI.Button, true; the target is looked up again each frame.
			foreach( bool apretado in new[] { true, false}) {
				Input.mousePosition = Apuntar( arg) ?? Input.mousePosition;
				Input.leftButtonHeld = apretado;
				Engine.Frame();
			}
			return;
		case "esperar":
			if( ! float.TryParse( arg, NumberStyles.Float, CultureInfo.InvariantCulture, out valor)) {
				break;
			}
			Frames( valor);
			return;
		case "evento":
			// GetMethod finds only public methods of Player, so an unknown message name is
			// rejected before anything is sent.
			if( jugador == null || arg == null || typeof( Player).GetMethod( arg) == null) {
				break;
			}
			jugador.gameObject.SendMessage( arg);
			return;
		case "ver":
			Ver( jugador);
			return;
		}
		Console.WriteLine( "no entiendo: " + linea);
	}

	static void Ver (Player jugador) {
		Console.WriteLine( "nivel " + Application.loadedLevelName);
		if( jugador != null) {
			Vector3 frente = jugador.transform.rotation * Vector3.forward;
			// The heading is atan2 of forward's x over its z, in degrees: 0 faces +z and 90 faces
			// +x.
			Console.WriteLine( "jugador " + jugador.transform.position + " giro " + Math.Round( Math.Atan2( frente.x, frente.z) * 180 / Math.PI) + " mov " + jugador.mov);
		}
		foreach( Drawn d in Engine.drawn) {
			Console.WriteLine( "dibujado: " + d.ToString().Replace( "\n", " / "));
		}
		Console.WriteLine( "encendido: " + string.Join( " ", Object.FindObjectsOfType<Renderer>().Where( r => r.enabled).Select( r => r.gameObject.name)));
		Console.WriteLine( "texturas: " + string.Join( ", ", Object.FindObjectsOfType<GUITexture>().Where( t => t.enabled).Select( t => t.gameObject.name + " " + t.texture.name + " " + t.pixelRect)));
		if( jugador != null) {
			Console.WriteLine( "animador: " + string.Join( " ", jugador.GetComponent<Animator>().parameters.Select( p => p.Key + "=" + p.Value)));
		}
	}
}
