/*
 * Each GUI pass draws a black "LOD n" label above this object, using the level that the assigned
 * LODSwitcher reports.
 */
using UnityEngine;

public class SimpleLODShowInfo : MonoBehaviour 
{
	public LODSwitcher lodSwitcher;
	public float offsetY = 2f;

	void OnGUI()
	{
		if(lodSwitcher != null)
		{
			var point = Camera.main.WorldToScreenPoint(transform.position + new Vector3(0,offsetY,0));

			// Positive z means the point lies in front of the camera, so labels for objects behind
			// it are skipped.
			if(point.z >0)
			{
				var labelStyle = new GUIStyle(GUI.skin.label);
				labelStyle.normal.textColor = Color.black;
				labelStyle.alignment = TextAnchor.LowerCenter;
			
				GUI.Label(new Rect(point.x - 50, (Screen.height - point.y) - 10 - 10, 100, 20),"LOD " + lodSwitcher.GetLODLevel(), labelStyle);
			}
		}
	}
}
