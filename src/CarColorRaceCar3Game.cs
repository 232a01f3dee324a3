/*
 * Applies the saved body colour to this car during play. OnEnable loads the channels that
 * CarColorRaceCar3 saved and runs ManageCarColor at once and again 0.1 seconds later. In single
 * player the colour is only set locally. In multiplayer the owning client also sends it to the
 * others through the ChangeCarColor RPC.
 */
using UnityEngine;

public class CarColorRaceCar3Game : Photon.MonoBehaviour {

	public GameObject RaceCar3Body;

	float redColorRaceCar3Prefs;
	float greenColorRaceCar3Prefs;
	float blueColorRaceCar3Prefs;

	string single_Multi_Pref;
	Renderer bodyRenderer;
	Color bodyColor;


	void OnEnable () {
		bodyRenderer = RaceCar3Body.GetComponent<Renderer>();
		bodyColor = RaceCar3Body.GetComponent<Renderer>().material.color;
		redColorRaceCar3Prefs = PlayerPrefs.GetFloat ("redColorRaceCar3", bodyColor.r);
		greenColorRaceCar3Prefs = PlayerPrefs.GetFloat ("greenColorRaceCar3", bodyColor.g);
		blueColorRaceCar3Prefs = PlayerPrefs.GetFloat ("blueColorRaceCar3", bodyColor.b);
		ManageCarColor ();
		Invoke ("ManageCarColor", 0.1f);
	}
	void ManageCarColor () {
		single_Multi_Pref = PlayerPrefs.GetString ("single_Multi_Pref");

		PhotonView photonView = PhotonView.Get (this);
		// If the stored mode is neither "MultiPlayer" nor "SinglePlayer", the material is left
		// untouched. On a car owned by another client, the colour arrives through the RPC instead.
		if (single_Multi_Pref == "MultiPlayer" && photonView.isMine) {
			bodyRenderer.material.color = new Color (redColorRaceCar3Prefs, greenColorRaceCar3Prefs, blueColorRaceCar3Prefs);
			ChangeCarColor (new Vector3 (redColorRaceCar3Prefs, greenColorRaceCar3Prefs, blueColorRaceCar3Prefs));
		}else if (single_Multi_Pref == "SinglePlayer") {
			bodyRenderer.material.color = new Color (redColorRaceCar3Prefs, greenColorRaceCar3Prefs, blueColorRaceCar3Prefs);
		}
	}

	[PunRPC] void ChangeCarColor (Vector3 color) {
		if (bodyRenderer != null) {
			bodyRenderer.material.color = new Color (color.x, color.y, color.z);
		}

		PhotonView photonView = PhotonView.Get (this);
		// Only the owner forwards the colour, so receivers apply it without sending it on again.
		// OthersBuffered keeps the call buffered, so clients that join later also receive it.
		if (photonView.isMine) {
			photonView.RPC ("ChangeCarColor", PhotonTargets.OthersBuffered, color);
		}
	}
}
