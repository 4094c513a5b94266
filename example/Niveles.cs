using UnityEngine;

/// <summary>
/// Builds in code what the editor's scenes held for each level: the objects, their components and
/// the inspector values the scripts read. Textures are blank placeholders named after their field.
/// </summary>
public static class Niveles {

	static GameObject Objeto (string nombre, Vector3 pos, Transform padre = null) {
		GameObject g = new GameObject( nombre);
		g.transform.position = pos;
		g.transform.parent = padre;
		return g;
	}

	static Texture Textura (string nombre) {
		return new Texture { name = nombre };
	}

	/// <summary>A GUITexture at a viewport place, with its rect in pixels around it.</summary>
	static GUITexture TexturaGUI (string nombre, float x, float y, Rect rect) {
		GUITexture t = Objeto( nombre, new Vector3( x, y, 0)).AddComponent<GUITexture>();
		t.pixelInset = rect;
		t.texture = Textura( nombre);
		return t;
	}

	static Interact Interactivo (string nombre, Interact.Tipo tipo, int paso, Vector3 pos, float radio, bool trigger) {
		GameObject g = Objeto( nombre, pos);
		Collider c = g.AddComponent<Collider>();
		c.radius = radio;
		c.isTrigger = trigger;
		Interact i = g.AddComponent<Interact>();
		i.tipo = tipo;
		i.tipoperilla = paso;
		return i;
	}

	/// <summary>The trainee, with the camera behind the head as its child.</summary>
	static Player Jugador (Vector3 pos) {
		GameObject g = Objeto( "Player", pos);
		g.tag = "Player";
		g.AddComponent<Animator>();
		g.AddComponent<Collider>();
		Player p = g.AddComponent<Player>();
		p.posCam = new Vector3[] { new Vector3( 0, 2, -2.5f), new Vector3( -0.4f, 1.7f, -1), new Vector3( 0.4f, 1.7f, -1) };
		p.rotCam = new Vector3[] { new Vector3( 15, 0, 0), new Vector3( 15, 10, 0), new Vector3( 15, -10, 0) };
		GameObject camara = Objeto( "camara", Vector3.zero, g.transform);
		camara.tag = "MainCamera";
		camara.AddComponent<Camera>();
		camara.transform.localPosition = p.posCam[ 0];
		camara.transform.localEulerAngles = p.rotCam[ 0];
		p.cam = camara.transform;
		p.carpeta = Objeto( "carpeta", pos, g.transform);
		for( int i = 0; i < p.meshes.Length; i++) {
			p.meshes[ i] = Objeto( "equipo" + ( i + 1), pos, g.transform).AddComponent<Renderer>();
		}
		return p;
	}

	/// <summary>An invisible floor far below that pushes up whoever falls onto it.</summary>
	static void Infierno () {
		GameObject g = Objeto( "Infierno", new Vector3( 0, -60, 0));
		g.AddComponent<Renderer>();
		g.AddComponent<Collider>().radius = 50;
		g.AddComponent<Infierno>();
	}

	/// <summary>The locker room: seven compartments in a row, the seventh being the exit.</summary>
	public static void PrimerosPasos () {
		new GameObject( "limiteTiempo").AddComponent<limiteTiempo>();
		Jugador( new Vector3( 0, 0, -3));
		for( int i = 1; i <= 7; i++) {
			Interact c = Interactivo( "camarin" + i, Interact.Tipo.camarin, i, new Vector3( 2 * i - 8, 1.2f, 3), 0.3f, false);
			c.mangueraAgarrable = Objeto( "objeto" + i, c.transform.position, c.transform).transform;
		}
		GUICamarin gui = new GameObject( "GUICamarin").AddComponent<GUICamarin>();
		for( int i = 0; i < 6; i++) {
			gui.guitexture[ i] = TexturaGUI( "casilla" + ( i + 1), 0.05f, 0.9f - i * 0.05f, new Rect( 0, 0, 32, 32));
		}
		Infierno();
	}

	/// <summary>
	/// The yard and the truck, laid out so that the 18 steps can be done in order: the wedges, two
	/// outside actions, the truck position facing the knob panel, the clamp, the hose, the spray and
	/// the way out. No trigger overlaps the place where the player stands for another step.
	/// </summary>
	public static void Brilatix () {
		Jugador( Vector3.zero);
		GameObject patio = new GameObject( "patio");
		GameObject camionObjeto = Objeto( "camion", new Vector3( 0, 0, 9), patio.transform);
		camionObjeto.AddComponent<Animator>();
		Camion camion = camionObjeto.AddComponent<Camion>();
		Interact posicion = Interactivo( "posicionCamion", Interact.Tipo.charPos, 0, new Vector3( 0, 0, 5), 0.6f, true);
		camion.charPos = Objeto( "charPos", posicion.transform.position, posicion.transform).transform;
		for( int i = 0; i < 21; i++) {
			camion.Senialadores.Add( Objeto( "senialador" + i, camionObjeto.transform.position, camionObjeto.transform).AddComponent<Renderer>());
		}
		for( int i = 1; i <= 18; i++) {
			camion.pasoGUIText.Add( TexturaGUI( "pasoGUI" + i, 0.01f, 0.95f - i * 0.04f, new Rect( 0, 0, 150, 25)));
			camion.historialString.Add( "paso " + i);
		}
		camion.pasoBienDadoTextura = Textura( "pasoBienDadoTextura");
		camion.pasoMalDadoTextura = Textura( "pasoMalDadoTextura");
		camion.XyXover = new Texture[] { Textura( "X"), Textura( "Xover")};
		camion.helpYhelpOver = new Texture[] { Textura( "help"), Textura( "helpOver")};
		// The X stands outside the panel's rect, so the click that closes the panel does not reopen it.
		camion.historialGUI = TexturaGUI( "historial", 0.5f, 0.5f, new Rect( -200, -150, 400, 300)).transform;
		camion.Xhistorial = TexturaGUI( "Xhistorial", 0.5f, 0.5f, new Rect( 205, 130, 24, 24));
		camion.help = TexturaGUI( "ayuda", 0.95f, 0.9f, new Rect( -24, -24, 48, 48));
		camion.r1 = new Rect( 320, 240, 380, 280);
		camion.r2 = new Rect( 0, 0, 360, 50);
		camion.guiskin = new GUISkin();
		camion.guistyle = new GUIStyle();

		// The knob panel, in front of the truck position.
		int[] perillas = { 4, 5, 6, 7, 8, 10, 11, 12, 13};
		for( int i = 0; i < perillas.Length; i++) {
			Interactivo( "perilla" + perillas[ i], Interact.Tipo.perilla, perillas[ i], new Vector3( 0.6f * ( i % 3) - 0.6f, 1.6f - 0.3f * ( i / 3), 6.5f), 0.1f, false);
		}
		Interact spray = Interactivo( "spray", Interact.Tipo.spray, 15, new Vector3( 1, 1, 6.3f), 0.12f, false);
		spray.liquidoSpray = spray.gameObject.AddComponent<ParticleEmitter>();

		Interact manguera = Interactivo( "manguera", Interact.Tipo.manguera, 14, new Vector3( 1.8f, 0, 7.2f), 0.7f, true);
		manguera.mangueraAgarrable = Objeto( "boquilla", manguera.transform.position, manguera.transform).transform;
		manguera.mangueraAnim = manguera.gameObject.AddComponent<Animator>();
		Interact pinza = Interactivo( "pinza", Interact.Tipo.pinza, 17, new Vector3( -3, 0, 3), 0.7f, true);
		pinza.mangueraAgarrable = Objeto( "cableTierra", pinza.transform.position, pinza.transform).transform;

		Interact cunias = Interactivo( "cunias", Interact.Tipo.cunias, 1, new Vector3( 3, 0, 4), 0.7f, true);
		cunias.mangueraAgarrable = Objeto( "lugarCunias", cunias.transform.position, cunias.transform).transform;
		for( int i = 0; i < 2; i++) {
			Objeto( "cunia" + i, new Vector3( 3.5f + i, 0, 3), patio.transform).tag = "cunia";
			Objeto( "cuniaPos" + i, new Vector3( 1.5f, 0, 8 + 2 * i), camionObjeto.transform).tag = "cuniaPos";
		}
		for( int paso = 2; paso <= 3; paso++) {
			Interact exterior = Interactivo( "exterior" + paso, Interact.Tipo.triggerExterior, paso, new Vector3( -3, 0, 4 + 3 * paso), 0.7f, true);
			exterior.mangueraAgarrable = Objeto( "lugar" + paso, exterior.transform.position, exterior.transform).transform;
			exterior.mangueraAnim = exterior.gameObject.AddComponent<Animator>();
		}
		Interactivo( "fin", Interact.Tipo.fin, 0, new Vector3( 0, 0, -4), 0.7f, true);
		Infierno();
	}
}
