/*
 * Entering the showroom drops any Photon connection and serves sprite atlas requests from
 * Resources. Each frame, Escape leaves fullscreen and a key chord wipes saved prefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Photon;
using UnityEngine.U2D;
public class ShowroomManager : Photon.MonoBehaviour {

	void Awake() {
		if (PhotonNetwork.connected) {
			PhotonNetwork.Disconnect();
		}

		//sprite atlase load
		SpriteAtlasManager.atlasRequested += RequestAtlas;
		Resources.Load<SpriteAtlas>("MCM_Sprite_Atlas"); 
	}

	void OnDisable() {
		SpriteAtlasManager.atlasRequested -= RequestAtlas;
	}

	/// <summary>
	/// The atlas tag is used as the Resources path, and whatever the load returns, null included,
	/// goes to the callback.
	/// </summary>
	void RequestAtlas(string tag, System.Action<SpriteAtlas> callback) {
		var sa = Resources.Load<SpriteAtlas>(tag);
		callback(sa);
	}

	public void OnDisconnectedFromPhoton () {
		Debug.Log ("Disconnected from Photon.(CarShowroom)");
	}


	void Update () {

		//fullscreen
		if (Input.GetKeyUp(KeyCode.Escape)) { 
			if (Screen.fullScreen) {
				Screen.fullScreen = false;
			}
		}


		///FOR TEST PURPOSES!!!
			if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftAlt) && Input.GetKey(KeyCode.D)) 
			{
			// Holding LeftControl, LeftAlt and D deletes every PlayerPrefs key, and this repeats
			// on each frame the keys stay held.
			PlayerPrefs.DeleteAll ();

			Debug.Log("prefs cleared");
			
			}



	}
	
}
