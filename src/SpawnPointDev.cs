/*
 * An empty component with no members that is flagged to run in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpawnPointDev : MonoBehaviour {
	

		
}
