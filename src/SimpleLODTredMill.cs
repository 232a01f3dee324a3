using UnityEngine;

public class SimpleLODTredMill : MonoBehaviour {

	Vector3 startPosition;
	// Use this for initialization
	void Start () {
		startPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	
		// After falling 10 units behind the camera on z, it jumps back to start.
		if(transform.position.z < Camera.main.transform.position.z - 10)
			transform.position = startPosition;
	}
}
