using UnityEngine;
using UnityEngine.AddressableAssets;

/// <summary>
/// The game scenes' manager. On Start it spawns the car chosen in the showroom at the
/// SpawnPointDev object, and T toggles the map camera view. RearViewMirrorCam reads
/// mapCamViewActive.
/// </summary>
public class MCM_GameManager : MonoBehaviour {

	public static bool mapCamViewActive = false;

	public Camera mapCamera;

	/// <summary>
	/// The player cars in the showroom's order, so selectedCarPref indexes them. Each name is both
	/// an Addressables key and a Photon prefab name.
	/// </summary>
	private readonly string[] playerCarNames = {
		"Car 57", "Car 1", "Car 3", "Car 4", "Car 5", "Car 6", "Car 8", "Car 10", "Car 11", "Car 13",
		"Car 17", "Car 21", "Car 22", "Car 23", "Car 26", "Car 27", "Car 29", "Car 35", "Car 38", "Car 40",
		"Car 42", "Car 43", "Car 45", "Car 48", "Car 50", "Car 53", "Car 60", "Car 86", "Car 18", "Car 30",
		"Car 49", "Car 52", "Car 59", "Police Car"
	};

	void Start () {
		mapCamViewActive = false;
		mapCamera.enabled = false;

		// The showroom saves 0..33 only, since its Start turns any other value into car 0.
		int selectedCarPref = PlayerPrefs.GetInt ("selectedCarPref", 0);
		Transform spawnPoint = FindObjectOfType<SpawnPointDev> ().transform;

		if (PlayerPrefs.GetString ("single_Multi_Pref") == "MultiPlayer") {
			PhotonNetwork.Instantiate (playerCarNames [selectedCarPref], spawnPoint.position, spawnPoint.rotation, 0);
		} else {
			Addressables.InstantiateAsync (playerCarNames [selectedCarPref], null, false, true)

			.Completed += op => {
				op.Result.transform.position = spawnPoint.position;
				op.Result.transform.rotation = spawnPoint.rotation;
			};
		}
	}

	void Update () {
		// T switches between the map view and the driver's view.
		if (Input.GetKeyUp (KeyCode.T)) {
			mapCamViewActive = !mapCamViewActive;
			mapCamera.enabled = mapCamViewActive;
		}
	}
}
