/*
 * Drives the Brilatix level through the example host's commands, using the helpers of Juego, and
 * checks several outcomes: the truck's step counter, the score line of the result, animator
 * parameters and which transform each grabbed object ends up under. Each test begins with Iniciar
 * on the level. Most then set Camion.pasoActual directly, so that one behaviour at a later step is
 * checked on its own. The first test runs all 18 steps in order and expects a full score, read as
 * a percentage following a newline in the result text.
 */
using UnityEngine;
using Xunit;
using static Juego;

public class BrilatixTests {

	[Fact]
	public void UnaCorridaEnOrdenLlegaAlPaso18ConTodoElPuntaje () {
		Iniciar( "Brilatix");
		Jugar( "ir cunias", "clic", "ir exterior2", "clic", "ir exterior3", "clic", "ir posicionCamion", "esperar 2");
		Jugar( "clic perilla4", "clic perilla5", "clic perilla6", "clic perilla7", "clic perilla8");
		Jugar( Retroceder);
		Jugar( "ir pinza", "clic", "ir posicionCamion", "evento dejarPinza");
		Jugar( Retroceder);
		Jugar( "ir manguera", "clic", "ir posicionCamion", "esperar 1", "clic perilla10", "evento mangueraQuieta");
		Jugar( "clic perilla11", "clic perilla12", "clic perilla13", "clic manguera", "clic spray", "evento stopAnim", "esperar 2", "clic perilla4");
		Jugar( Retroceder);
		Jugar( "ir pinza", "clic", "ir cunias", "clic");
		Assert.Equal( 18, Buscar<Camion>().pasoActual);
		Assert.Contains( "\n100%", Resultado());
	}

	[Theory]
	[InlineData( 0, false, new[] { 1, 1, 3}, -1)]
	[InlineData( 9, false, new[] { 10}, -1)]
	[InlineData( 9, true, new[] { 10}, 0)]
	public void ElPuntajeCastigaElDesordenLaPinzaYLaManguera (int pasoActual, bool pinzaPuesta, int[] pasos, int puntaje) {
		Iniciar( "Brilatix");
		Camion camion = Buscar<Camion>();
		camion.pasoActual = pasoActual;
		camion.estaLaPinzaPuesta = pinzaPuesta;
		foreach( int paso in pasos) {
			camion.pasoAdar( paso);
		}
		// The expected text is the score over 18 as a percentage, formatted by float's ToString,
		// so -1 gives the text of -1/18*100.
		Assert.Contains( "\n" + ( puntaje / 18f * 100) + "%", Resultado());
	}

	[Fact]
	public void LaPosicionDelCamionAbreLaPuertaYBloqueaAlJugador () {
		Iniciar( "Brilatix");
		Player jugador = Buscar<Player>();
		Camion camion = Buscar<Camion>();
		Jugar( "ir posicionCamion");
		// Standing at the truck position shows a notice, hides the folder and opens the door,
		// while the player can still move.
		Assert.NotEmpty( camion.textoAviso);
		Assert.False( jugador.carpeta.activeSelf);
		Assert.True( camion.anim.GetBool( "puertaAbierta") && jugador.mov);
		Assert.Equal( "trigger", Parametro( "Player", "abrirpuertas"));
		// After the 1.5 second wait the player is locked, and a horizontal axis of 1 brings the
		// camera to the third view, within 0.01.
		Jugar( "esperar 1.5", "eje Horizontal 1", "esperar 1");
		Assert.False( jugador.mov);
		Assert.InRange( Vector3.Distance( jugador.cam.localPosition, jugador.posCam[ 2]), 0, 0.01f);
		Jugar( "eje Horizontal 0");
		Jugar( Retroceder);
		Assert.True( jugador.mov);
		// Jumping to step 8 lets the clamp be taken; bringing it to the truck position reports
		// step 9 and locks the player again.
		camion.pasoActual = 8;
		Jugar( "ir pinza", "clic", "ir posicionCamion");
		Assert.False( jugador.mov);
		Assert.Equal( "trigger", Parametro( "Player", "colocarPinza"));
		Assert.Equal( 9, camion.pasoActual);
		Jugar( Retroceder);
		// Leaving by the truck and coming back to the position scores one point out of 18.
		Jugar( "ir camion", "ir posicionCamion");
		Assert.Contains( "\n" + 1 / 18f * 100 + "%", Resultado());
	}

	[Fact]
	public void LaPerillaDelPasoSiguienteAvanzaYSeAnima () {
		Iniciar( "Brilatix");
		Camion camion = Buscar<Camion>();
		camion.pasoActual = 3;
		Jugar( "ir posicionCamion", "esperar 1.6", "clic perilla5");
		// Clicking the knob of a later step changes nothing; the next knob advances the step and
		// sets both the player's and the truck's pasos to it.
		Assert.Equal( 3, camion.pasoActual);
		Assert.Null( Parametro( "Player", "repAnim"));
		Jugar( "clic perilla4");
		Assert.Equal( 4, camion.pasoActual);
		Assert.Equal( true, Parametro( "Player", "repAnim"));
		Assert.Equal( 4, Parametro( "Player", "pasos"));
		Assert.Equal( 4, Parametro( "camion", "pasos"));
		Jugar( "esperar 2");
		// Two seconds later knob 4 carries step 16, so the same knob serves a second step.
		Assert.Equal( 16, Objeto( "perilla4").GetComponent<Interact>().tipoperilla);
		camion.pasoActual = 9;
		camion.anim.SetBool( "sostieneManguera", true);
		Buscar<Player>().anim.SetBool( "sostieneManguera", true);
		Jugar( "clic perilla10");
		Assert.Equal( false, Parametro( "Player", "sostieneManguera"));
	}

	[Fact]
	public void LaMangueraSeRecogeSeDejaYVuelveASerManguera () {
		Iniciar( "Brilatix");
		Interact manguera = Objeto( "manguera").GetComponent<Interact>();
		// The click's frame runs two physics steps, as when the frame rate is below the physics rate.
		Jugar( "ir manguera");
		Input.leftButtonHeld = true;
		Engine.Frame();
		manguera.gameObject.SendMessage( "OnTriggerStay", Buscar<Player>().GetComponent<Collider>());
		Input.leftButtonHeld = false;
		Jugar( "esperar 0.02");
		Assert.Equal( true, Parametro( "Player", "sostieneManguera"));
		// The grabbed nozzle goes under the left-hand bone; the next click puts it back under the
		// hose object.
		Assert.Equal( "LeftHand", manguera.mangueraAgarrable.parent.gameObject.name);
		Jugar( "clic");
		Assert.Equal( false, Parametro( "Player", "sostieneManguera"));
		Assert.Same( manguera.transform, manguera.mangueraAgarrable.parent);
		Jugar( "clic", "ir posicionCamion", "esperar 1.6", "evento mangueraQuieta");
		// Once placed, the hose acts as a knob until a click at step 13 turns it back into a hose
		// and fires its animation trigger.
		Assert.Equal( Interact.Tipo.perilla, manguera.tipo);
		Buscar<Camion>().pasoActual = 13;
		Jugar( "clic manguera", "esperar 1.5");
		Assert.Equal( Interact.Tipo.manguera, manguera.tipo);
		Assert.Equal( "trigger", Parametro( "manguera", "RepAnims"));
		Jugar( "evento RepAnims2");
		Assert.Equal( "trigger", Parametro( "Player", "perilla6-5"));
	}

	[Fact]
	public void LaPinzaSeColocaYSeDevuelveEnElPaso17 () {
		Iniciar( "Brilatix");
		Camion camion = Buscar<Camion>();
		Transform cable = Objeto( "cableTierra").transform;
		camion.pasoActual = 8;
		Jugar( "ir pinza", "clic");
		// The ground cable goes to the right hand when taken and has no parent once left at the
		// truck; taken again at step 16, it returns under the clamp and step 17 is reported.
		Assert.Equal( "RightHand", cable.parent.gameObject.name);
		Jugar( "ir posicionCamion", "evento dejarPinza");
		Assert.True( camion.estaLaPinzaPuesta);
		Assert.Null( cable.parent);
		camion.pasoActual = 16;
		Jugar( Retroceder);
		Jugar( "ir pinza", "clic");
		Assert.Equal( 17, camion.pasoActual);
		Assert.Equal( "pinza", cable.parent.gameObject.name);
	}

	[Fact]
	public void LasCuniasSePonenYSeQuitanDosSegundosDespues () {
		Iniciar( "Brilatix");
		Camion camion = Buscar<Camion>();
		Transform cunia = Objeto( "cunia0").transform;
		Vector3 inicio = cunia.position;
		Jugar( "ir cunias", "clic");
		Assert.Equal( 1, camion.pasoActual);
		// Vector3 == compares within a tolerance, so the wedge has to sit on its marker.
		Assert.True( cunia.position == Objeto( "cuniaPos0").transform.position);
		camion.pasoActual = 17;
		// From step 17, a second trip to the wedges reports step 18, puts the wedges back where
		// they started and sets the interact back to step 1, with one point scored.
		Jugar( "esperar 2", "ir camion", "ir cunias", "clic", "clic", "esperar 2");
		Assert.Equal( 18, camion.pasoActual);
		Assert.True( cunia.position == inicio);
		Assert.Equal( 1, Objeto( "cunias").GetComponent<Interact>().tipoperilla);
		Assert.Contains( "\n" + 1 / 18f * 100 + "%", Resultado());
	}

	[Fact]
	public void UnaAccionExteriorSeReportaUnaSolaVez () {
		Iniciar( "Brilatix");
		Buscar<Camion>().pasoActual = 1;
		// A second click at the same outside spot must not report again, so the step, the player's
		// pasos and the score each show a single report.
		Jugar( "ir exterior2", "clic", "clic");
		Assert.Equal( 2, Buscar<Camion>().pasoActual);
		Assert.Equal( 2, Parametro( "Player", "pasos"));
		Assert.Equal( "trigger", Parametro( "exterior2", "ahora"));
		Assert.True( Buscar<Player>().carpeta.activeSelf);
		Assert.Contains( "\n" + 1 / 18f * 100 + "%", Resultado());
	}

	[Fact]
	public void ElSprayVaALaManoEmiteYVuelve () {
		Iniciar( "Brilatix");
		Interact spray = Objeto( "spray").GetComponent<Interact>();
		Buscar<Camion>().pasoActual = 14;
		// The spray sits in the right hand and emits until stopAnim, which returns it to posSpray
		// under the yard.
		Jugar( "ir posicionCamion", "esperar 1.6", "clic spray", "esperar 0.02");
		Assert.Equal( "RightHand", spray.transform.parent.gameObject.name);
		Assert.True( spray.liquidoSpray.emit);
		Jugar( "evento stopAnim");
		Assert.False( spray.liquidoSpray.emit);
		Assert.True( spray.transform.position == spray.posSpray);
		Assert.Equal( "patio", spray.transform.parent.gameObject.name);
	}

	[Fact]
	public void SoloSeVenLosSenialadoresDelPasoActual () {
		Iniciar( "Brilatix");
		Camion camion = Buscar<Camion>();
		// At step 18 its own marker is the shared marker 18, which only steps 3, 8 and 13 keep on.
		foreach( int[] caso in new[] { new[] { 3, 3, 18}, new[] { 9, 9, 19}, new[] { 18, 20}, new[] { 5, 5}}) {
			// Each case gives the step, followed by the indexes of the markers expected to be on;
			// the short wait gives the truck a frame to update them.
			camion.pasoActual = caso[ 0];
			Jugar( "esperar 0.02");
			Assert.Equal( caso.Skip( 1), Enumerable.Range( 0, 21).Where( i => camion.Senialadores[ i].enabled));
		}
	}
}
