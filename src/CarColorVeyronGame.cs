/*
 * Applies the saved body colour to this car during play. OnEnable loads the channels that
 * CarColorVeyron saved and runs ManageCarColor at once and again 0.1 seconds later. In single
 * player the colour is only set locally. In multiplayer the owning client also sends it to the
 * others through the ChangeCarColor RPC.
 */
using UnityEngine;

public class CarColorVeyronGame : Photon.MonoBehaviour {

	public GameObject VeyronBody;

	float redColorVeyronPrefs;
	float greenColorVeyronPrefs;
	float blueColorVeyronPrefs;

	string single_Multi_Pref;
	Renderer bodyRenderer;
	Color bodyColor;


	void OnEnable () {
		bodyRenderer = VeyronBody.GetComponent<Renderer>();
		bodyColor = VeyronBody.GetComponent<Renderer>().material.color;
		redColorVeyronPrefs = PlayerPrefs.GetFloat ("redColorVeyron", bodyColor.r);
		greenColorVeyronPrefs = PlayerPrefs.GetFloat ("greenColorVeyron", bodyColor.g);
		blueColorVeyronPrefs = PlayerPrefs.GetFloat ("blueColorVeyron", bodyColor.b);
		ManageCarColor ();
		Invoke ("ManageCarColor", 0.1f);
	}
	void ManageCarColor () {
		single_Multi_Pref = PlayerPrefs.GetString ("single_Multi_Pref");

		PhotonView photonView = PhotonView.Get (this);
		// If the stored mode is neither "MultiPlayer" nor "SinglePlayer", the material is left
		// untouched. On a car owned by another client, the colour arrives through the RPC instead.
		if (single_Multi_Pref == "MultiPlayer" && photonView.isMine) {
			bodyRenderer.material.color = new Color (redColorVeyronPrefs, greenColorVeyronPrefs, blueColorVeyronPrefs);
			ChangeCarColor (new Vector3 (redColorVeyronPrefs, greenColorVeyronPrefs, blueColorVeyronPrefs));
		}else if (single_Multi_Pref == "SinglePlayer") {
			bodyRenderer.material.color = new Color (redColorVeyronPrefs, greenColorVeyronPrefs, blueColorVeyronPrefs);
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
