/*
 * Switches off lights, exhausts, hood camera and wheel camera on cars that another player owns in
 * multiplayer.
 */
using Photon;
using UnityEngine;

public class RemoteCarDisableStuff : Photon.MonoBehaviour {

	public GameObject 	lights;
	public GameObject 	exhausts;
	public GameObject 	hoodCamera;
	public GameObject 	wheelCamera;
	
	private string single_Multi_Pref;
	void Start () {

			
		single_Multi_Pref = PlayerPrefs.GetString ("single_Multi_Pref");

		// Only the exact pref value "MultiPlayer" triggers this, so single player leaves all four
		// objects active.
		if (single_Multi_Pref == "MultiPlayer" && photonView.isMine == false) {
			lights.SetActive (false);
			exhausts.SetActive (false);
			hoodCamera.SetActive (false);
			wheelCamera.SetActive (false);
		}
	}


}
