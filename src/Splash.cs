/*
 * Runs the splash screen. While enabled it serves sprite atlas requests from Resources. It shows
 * the play button two seconds after start, loads CarShowroom on request, and opens a page through
 * a WebGL JavaScript function.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;

public class Splash : MonoBehaviour {

	//webgl
	[DllImport("__Internal")]
	private static extern void openWindow(string url);



	public GameObject splashPlayButton;



	//sprite atlase load
	void OnEnable() {
		SpriteAtlasManager.atlasRequested += RequestAtlas;
		Resources.Load<SpriteAtlas>("MCM_Sprite_Atlas"); 
	}

	void OnDisable() {
		SpriteAtlasManager.atlasRequested -= RequestAtlas;
	}

	void RequestAtlas(string tag, System.Action<SpriteAtlas> callback) {
		var sa = Resources.Load<SpriteAtlas>(tag);
		callback(sa);
	}



	void Start () {

		// A value of -1 lets the platform use its default frame rate rather than a fixed cap.
		Application.targetFrameRate = -1; 


		// Invoke finds the method by its name string, so renaming ShowPlayButton stops the button
		// from appearing.
		Invoke("ShowPlayButton", 2);
	}

	public void LoadLevelCarShowroom () {
		SceneManager.LoadScene("CarShowroom");
	}


	void ShowPlayButton () {
		splashPlayButton.SetActive(true);
	}

	public void GoToSeldeliaGames_Blank () {
		openWindow ("http://www.studio.example/");
	}



	void Update () {

		//fullscreen
		if (Input.GetKeyUp(KeyCode.Escape)) { 
			if (Screen.fullScreen) {
				Screen.fullScreen = false;
			}
		}

	}

}
