/*
 * Drives the Brilatix level through Juego's commands and checks what Camion shows: the gameplay
 * timer, step notices and icons, the help button, the history panel, and the end result with its
 * restart. Each test starts with Iniciar, which disables the expiry component and advances 0.02
 * seconds first.
 */
using UnityEngine;
using Xunit;
using static Juego;

public class PantallaTests {

	[Fact]
	public void ElHudCuentaElTiempoAvisaYMuestraElPasoHecho () {
		Iniciar( "Brilatix");
		Jugar( "esperar 1");
		// 1.02 is the 0.02 seconds that Iniciar advances plus the one second just waited.
		Assert.Equal( 1.02f, Buscar<Camion>().tiempoGamePlay, 3);
		Jugar( "ir cunias", "clic");
		Assert.True( Dibujado( "colocar las cuñas"));
		Assert.True( Objeto( "pasoGUI1").GetComponent<GUITexture>().enabled);
		Assert.False( Objeto( "pasoGUI2").GetComponent<GUITexture>().enabled);
		Assert.False( Dibujado( "pasoBienDadoTextura"));
		// The correct-step image is not drawn at once; it appears after half a second and is gone
		// two seconds later.
		Jugar( "esperar 0.5");
		Assert.True( Dibujado( "pasoBienDadoTextura"));
		Jugar( "esperar 2");
		Assert.False( Dibujado( "pasoBienDadoTextura"));
	}

	[Fact]
	public void LaAyudaCambiaAlPasarYSeAbreYCierraConClic () {
		Iniciar( "Brilatix");
		GUITexture ayuda = Buscar<Camion>().help;
		Jugar( "clic ayuda");
		Assert.Equal( "helpOver", ayuda.texture.name);
		Assert.True( Dibujado( "movimiento con flechas"));
		Jugar( "clic ayuda", "clic Player");
		Assert.Equal( "help", ayuda.texture.name);
		Assert.False( Dibujado( "movimiento con flechas"));
	}

	[Fact]
	public void ElHistorialSeCierraConLaXYVuelveAlTocarlo () {
		Iniciar( "Brilatix");
		Jugar( "ir cunias", "clic");
		Assert.True( Dibujado( "paso 1") && ! Dibujado( "paso 2"));
		Jugar( "clic Xhistorial", "esperar 2");
		Assert.Equal( 0.262f, Buscar<Camion>().historialGUI.position.x, 3);
		Assert.False( Dibujado( "paso 1"));
		Jugar( "clic historial");
		Assert.True( Buscar<Camion>().historialActivo);
		Assert.False( Dibujado( "paso 1"));
		// Reopening sets historialActivo right away, but the step list is drawn only after the
		// panel has had time to come back.
		Jugar( "esperar 0.2");
		Assert.True( Dibujado( "paso 1"));
	}

	[Fact]
	public void AlFinalizarSeMuestraElResultadoYSeReinicia () {
		Iniciar( "Brilatix");
		Jugar( "ir fin");
		Assert.Contains( "finalizar", Buscar<Camion>().textoAviso);
		Jugar( "clic");
		Assert.False( Buscar<Player>().enabled);
		Assert.True( Dibujado( "juego finalizado.\n0%"));
		Jugar( "clic reiniciar simulador");
		Assert.Equal( "PrimerosPasos", Application.loadedLevelName);
	}

	[Theory]
	[InlineData( 15, "felicitaciones !")]
	[InlineData( 12, "debes mejorar")]
	[InlineData( 9, "tienes mucho por mejorar")]
	[InlineData( 0, "tienes mucho por mejorar")]
	public void ElMensajeDelResultadoSigueAlPorcentaje (int pasosBien, string mensaje) {
		Iniciar( "Brilatix");
		Camion camion = Buscar<Camion>();
		for( int i = 0; i < pasosBien; i++) {
			// Resetting pasoActual before each pasoAdar(1) lets the loop count pasosBien steps
			// without walking the real sequence.
			camion.pasoActual = 0;
			camion.pasoAdar( 1);
		}
		Assert.EndsWith( "\n" + mensaje, Resultado());
	}
}
