using UnityEngine;

public class TestAcceler : MonoBehaviour {
	float originalY;

	void Start () {
		// The field named originalY stores the start x position, and x is what Update drives.
		originalY = transform.position.x;
	}
	
	void Update () {
		float nextPosX = originalY - (Input.acceleration.y * 5);
		
		Vector3 pos = transform.position;
		pos.x = nextPosX;
		transform.position = pos;
	}
}
