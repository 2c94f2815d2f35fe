/*
 * Adds a small, continuous wobble to the camera by rewriting each Euler angle every frame from a
 * weighted sum of three sine waves of elapsed game time.
 */
using UnityEngine;

[System.Serializable]
	public class CameraTilt : MonoBehaviour {
	
	private int speedTime1 = 1;
	private int speedTime2 = 2;
	private int speedTime3 = 3;
	
	private float intensity1 = 1.0f;
	private float intensity2 = 0.5f;
	private float intensity3 = 0.2f;
	
	private float multiplier = 0.1f;
	
		public virtual void Start (){
		}
		
		public virtual void Update (){
	    float time = Time.time;
	    
	    // Sines at 1, 2 and 3 radians per second, weighted 1, 0.5 and 0.2, sum to at most ±1.7;
	    // scaled by 0.1, the angle stays within ±0.17 degrees, and at time 0 every term is 0.
	    float rotateX = multiplier * (Mathf.Sin(time * speedTime1) * intensity1 + Mathf.Sin(time * speedTime2) * intensity2 + Mathf.Sin(time * speedTime3) * intensity3);
			
		var newEuler = transform.eulerAngles;
		newEuler.x = rotateX;
		transform.eulerAngles = newEuler;
			    
	    // Y and Z shift which frequency gets which weight, so the three axes do not move in
	    // lockstep.
	    float rotateY = multiplier * (Mathf.Sin(time * speedTime2) * intensity1 + Mathf.Sin(time * speedTime3) * intensity2 + Mathf.Sin(time * speedTime1) * intensity3);
			    
		var newEuler2 = transform.eulerAngles;
		newEuler2.y = rotateY;
		transform.eulerAngles = newEuler2;
			    
	    float rotateZ = multiplier * (Mathf.Sin(time * speedTime3) * intensity1 + Mathf.Sin(time * speedTime1) * intensity2 + Mathf.Sin(time * speedTime2) * intensity3);
			    
		var newEuler3 = transform.eulerAngles;
		newEuler3.z = rotateZ;
		transform.eulerAngles = newEuler3;
		}
		
	}
