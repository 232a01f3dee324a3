/*
 * Sets per-layer cull distances on the attached camera, so objects on the listed layers stop
 * rendering beyond their distance, while layers left at 0 use the camera's far clip plane.
 * ExecuteInEditMode makes this run in the editor as well, so inspector edits apply on re-enable.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Rear_LayerCullDistance : MonoBehaviour {

    public int l10_Cubes02x02x02 = 400; //10
    public int l12_SceneDetails = 300; //12
    public int l14_Particles = 50; //14
    public int l15_ConesMarkers = 200; //15
    public int l18_CubePlatform = 400;//18
    public int l20_3DPlayerName = 10;//20
    public int l25_CarBodyDetails = 100; //25
    public int l26_CarGlass = 50; //26

	void OnEnable () {
        CameraLayerCullDistances();
	}
    void Start()
    {
        CameraLayerCullDistances();
    }

    void CameraLayerCullDistances()
    {
        float[] distances = new float[32];
        distances[10] = l10_Cubes02x02x02;
        distances[12] = l12_SceneDetails;
        distances[14] = l14_Particles;
        distances[15] = l15_ConesMarkers;
        distances[18] = l18_CubePlatform;
        distances[20] = l20_3DPlayerName;
        distances[25] = l25_CarBodyDetails;
        distances[26] = l26_CarGlass;
        GetComponent<Camera>().layerCullDistances = distances;
    }
}
