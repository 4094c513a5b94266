/*
 * Hides six on-screen icons at start and turns each one on once the matching flag in the player's
 * boolInteractCamarin array becomes true.
 */
using UnityEngine;

public class GUICamarin : MonoBehaviour {

	private Player PJ;
	public GUITexture[] guitexture = new GUITexture[ 6];
	
	// Use this for initialization
	void Start () {
		PJ = (GameObject.FindGameObjectWithTag("Player")).GetComponent<Player>();
		foreach( GUITexture guitex in guitexture) {
			guitex.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Both arrays are read at indices 0 to 5, so each needs six entries; an icon once shown is
		// not hidden again here.
		if( PJ != null) {
			if( PJ.boolInteractCamarin[ 0]) {
				if( ! guitexture[ 0].enabled) {guitexture[ 0].enabled = true;}
			}
			if( PJ.boolInteractCamarin[ 1]) {
				if( ! guitexture[ 1].enabled) {guitexture[ 1].enabled = true;}
			}
			if( PJ.boolInteractCamarin[ 2]) {
				if( ! guitexture[ 2].enabled) {guitexture[ 2].enabled = true;}
			}
			if( PJ.boolInteractCamarin[ 3]) {
				if( ! guitexture[ 3].enabled) {guitexture[ 3].enabled = true;}
			}
			if( PJ.boolInteractCamarin[ 4]) {
				if( ! guitexture[ 4].enabled) {guitexture[ 4].enabled = true;}
			}
			if( PJ.boolInteractCamarin[ 5]) {
				if( ! guitexture[ 5].enabled) {guitexture[ 5].enabled = true;}
			}
		}
	}
}
