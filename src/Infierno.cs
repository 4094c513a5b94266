/*
 * Invisible collider that lifts a touching player one unit along its up axis per physics step.
 */
using UnityEngine;

public class Infierno : MonoBehaviour {

	// Use this for initialization
	void Start () {
		renderer.enabled = false;
	}
	
	void OnCollisionStay ( Collision col) {
		if( col.transform.tag == "Player") {
			col.transform.position += col.transform.up * 1;
		}
	}
}
