/*
 * Applies torque about Z each physics step. It combines phone tilt with a damping term that
 * opposes how fast the body's Z angle changes since the previous step.
 */
using UnityEngine;

[System.Serializable]
	public class EasyMode : MonoBehaviour {
		
	private static float angleAtMaxedStrength = 60.0f;
	private static float differenceScale = 0.1f;
	private static float counterStrength = 3.5f;
	private static float tiltStrength = 12.0f;
		
		private float upAngle;
		private float lastAngle;
		
	public static bool isActive = true;
		
		public virtual void FixedUpdate (){
		
		var upDeg = transform.eulerAngles.z;
		// Maps eulerAngles.z from 0..360 to -180..180, e.g. 350 becomes -10.
		if (upDeg > 180) upDeg -= 360;
		var difference = upDeg - upAngle;
		if (difference > angleAtMaxedStrength) {
			difference = angleAtMaxedStrength;
		}
		if (difference < -1*angleAtMaxedStrength) {
			difference = -1*angleAtMaxedStrength;
		}
		var angleChange = upDeg - lastAngle;
		// Y acceleration is doubled and clamped to ±1, so a reading of 0.5 already gives the full
		// ±12 tilt torque.
		var tiltAmount = Input.acceleration.y*2.0f;
		if (tiltAmount > 1.0f) tiltAmount = 1.0f;
		if (tiltAmount < -1.0f) tiltAmount = -1.0f;
		var tilt = tiltAmount * tiltStrength;
		var counter = counterStrength*Mathf.Abs(angleChange)*angleChange;
		
		// Damping is divided by |difference|*0.1 once that exceeds 1; with difference clamped to
		// ±60 it can shrink to one sixth, since 60*0.1 = 6.
		counter *= 1/Mathf.Max( Mathf.Abs(difference)*differenceScale, 1);
		// isActive is static, so toggling it affects every instance; the added 1.0 is a constant
		// push on top of tilt and damping.
		if (isActive) rigidbody.AddTorque((tilt -counter + 1.0f)*new Vector3(0,0,1));
		lastAngle = upDeg;
		}
	}
