/*
 * Holds a single inspector flag, generateLightmapUV, which is off by default, and defines no
 * behaviour.
 */
using UnityEngine;

public class SimpleMeshCombineMaster : MonoBehaviour {

	public bool generateLightmapUV = false;
}
