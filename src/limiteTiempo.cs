using UnityEngine;

public class limiteTiempo : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Months after July load the expired screen; January to July still run each year.
        if (System.DateTime.Now.Month > 07)
            Application.LoadLevel("juegoExpirado");
	}
	
}
