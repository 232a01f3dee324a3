using UnityEngine;

/// <summary>
/// The game scenes' manager. mapCamViewActive is true while the map camera view is on;
/// RearViewMirrorCam reads it.
/// </summary>
public class MCM_GameManager : MonoBehaviour {

	public static bool mapCamViewActive = false;

}
