/*
 * Checks the PrimerosPasos level: its date-based expiry, walking and the camera's return, the
 * dressing-room pickups that gate the move to Brilatix, and the invisible zone that pushes the
 * player up. The expiry test loads the level directly, unlike Iniciar, so the expiry component
 * stays active.
 */
using UnityEngine;
using Xunit;
using static Juego;

public class PrimerosPasosTests {

	[Fact]
	public void ElPrimerCuadroCaducaDespuesDeJulio () {
		Simulador.Cargar( "PrimerosPasos");
		Jugar( "esperar 0.02");
		Assert.Equal( System.DateTime.Now.Month > 7 ? "juegoExpirado" : "PrimerosPasos", Application.loadedLevelName);
	}

	[Fact]
	public void CaminarGiraTresGradosPorCuadroYLaCamaraVuelveAlFrente () {
		Iniciar( "PrimerosPasos");
		Player jugador = Buscar<Player>();
		jugador.cam.localPosition = Vector3.zero;
		Jugar( "eje Vertical 0.5", "eje Horizontal 1", "esperar 0.2");
		Assert.Equal( 0.5f, jugador.anim.GetFloat( "velF"));
		// One fifth of a second of full Horizontal input must turn the player exactly 30 degrees
		// about Y.
		Assert.True( jugador.transform.rotation == Quaternion.Euler( 0, 30, 0));
		Assert.InRange( Vector3.Distance( jugador.cam.localPosition, jugador.posCam[ 0]), 0.5f, 2.5f);
		Jugar( "eje Vertical 0", "esperar 0.02");
		Assert.Equal( 0f, jugador.anim.GetFloat( "velF"));
	}

	[Fact]
	public void LosCamarinesSeMarcanUnaVezYElSeptimoSaleSoloConTodos () {
		Iniciar( "PrimerosPasos");
		Player jugador = Buscar<Player>();
		// Clicking a dressing room without going there first leaves its flag unset.
		Jugar( "clic camarin1");
		Assert.False( jugador.boolInteractCamarin[ 0]);
		Jugar( "ir camarin7", "clic camarin7");
		Assert.True( jugador.meshes[ 6].enabled);
		Assert.False( Objeto( "objeto7").activeSelf);
		Assert.Equal( "PrimerosPasos", Application.loadedLevelName);
		for( int i = 1; i <= 6; i++) {
			Jugar( "ir camarin" + i, "clic camarin" + i);
		}
		Assert.All( Buscar<GUICamarin>().guitexture, t => Assert.True( t.enabled));
		Jugar( "ir camarin7", "clic camarin7");
		Assert.Equal( "Brilatix", Application.loadedLevelName);
	}

	[Fact]
	public void ElInfiernoEsInvisibleYEmpujaHaciaArriba () {
		Iniciar( "PrimerosPasos");
		Transform jugador = Buscar<Player>().transform;
		jugador.position = new Vector3( 0, -10.3f, 0);
		Jugar( "esperar 0.02");
		// One 0.02-second step lifts the player one unit, from -10.3 to -9.3.
		Assert.Equal( -9.3f, jugador.position.y, 3);
		Assert.False( Objeto( "Infierno").GetComponent<Renderer>().enabled);
	}
}
