using UnityEngine;

/// <summary>
/// Places this object at the mirror image of character across the plane's local XY plane.
/// </summary>
public class ControlProbe : MonoBehaviour {
	public Transform plane;
	public Transform character;
	public Vector3 playerLocalPos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		playerLocalPos = plane.InverseTransformPoint(character.position);
		// Flipping local z mirrors the point across the plane. For example, local (1, 2, 3)
		// becomes (1, 2, -3). Scale of the plane is undone by the inverse transform.
		playerLocalPos = new Vector3 (playerLocalPos.x, playerLocalPos.y, -playerLocalPos.z);
		transform.position = plane.TransformPoint (playerLocalPos);
	}
}
