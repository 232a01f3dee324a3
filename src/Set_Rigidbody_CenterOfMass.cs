/*
 * At start, sets the attached Rigidbody's local center of mass to com, which defaults to 0.2 units
 * down.
 */
using UnityEngine;

public class Set_Rigidbody_CenterOfMass : MonoBehaviour {

	public Vector3 com = new Vector3(0,-0.2f,0);

	public Rigidbody rb;

	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody> ();
		rb.centerOfMass = com;
	}
	

}
