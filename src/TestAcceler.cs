/*
 * Slides this object along x from its starting position by the device's y-axis tilt.
 */
using UnityEngine;

public class TestAcceler : MonoBehaviour {
	float originalX;

	void Start () {
		originalX = transform.position.x;
	}
	
	void Update () {
		// For example, y acceleration 0.2 puts it 1 unit left of its start.
		float nextPosX = originalX - (Input.acceleration.y * 5);
		
		Vector3 pos = transform.position;
		pos.x = nextPosX;
		transform.position = pos;
	}
}
