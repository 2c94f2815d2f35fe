using UnityEngine;

[RequireComponent(typeof(Rigidbody))]

// Script for the part wich should not touch the ground
// Only works with parts with a rigidbody

public class TouchGround : MonoBehaviour {
	private PlayerSuperscript superscript;
	
	void OnCollisionEnter(Collision collision)
	{
		//Detect con the floor
		if (!collision.rigidbody && PlayerSuperscript.hasFinished == false)
		{
			//Play sound if it is first time
			if (PlayerSuperscript.hasTouchedGround == false && PlayerPrefs.GetInt("Mute", 0) != 0)
			{
				((PlayerSuperscript) GameObject.Find("PlayerCameraPrefab").GetComponent(typeof(PlayerSuperscript))).PlayFall();
			}
			
			//Call PlayerSuperscript to set hasTouchedGround to true
			PlayerSuperscript.setFallen();
		}
	}
}
