using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true)]

/// <summary>Starts a level through the host, behind the expiry check, and plays commands.</summary>
public static class Juego {

	public static void Iniciar (string nivel) {
		Simulador.Cargar( nivel);
		limiteTiempo limite = Object.FindObjectOfType<limiteTiempo>();
		if( limite != null) {
			limite.gameObject.SetActive( false);
		}
		Jugar( "esperar 0.02");
	}

	public static void Jugar (params string[] comandos) {
		foreach( string comando in comandos) {
			Simulador.Ejecutar( comando);
		}
	}

	public static GameObject Objeto (string nombre) {
		return Engine.objects.First( g => g.name == nombre);
	}

	public static T Buscar<T> () where T : Component {
		return Object.FindObjectOfType<T>();
	}

	/// <summary>Ends the game and reads the result box that Camion draws.</summary>
	public static string Resultado () {
		Buscar<Camion>().finalizar = true;
		Jugar( "esperar 0.02");
		return Engine.drawn.First( d => d.content.StartsWith( "juego finalizado")).content;
	}

	public static bool Dibujado (string texto) {
		return Engine.drawn.Any( d => d.content.Contains( texto));
	}

	public static object Parametro (string objeto, string nombre) {
		object valor;
		return Objeto( objeto).GetComponent<Animator>().parameters.TryGetValue( nombre, out valor) ? valor : null;
	}

	public static string[] Retroceder = { "eje Vertical -1", "esperar 0.02", "eje Vertical 0"};
}
