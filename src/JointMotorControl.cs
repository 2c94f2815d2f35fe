/*
 * Drives one hinge joint of a limb from touch input. Update reads the left or right TouchInput
 * axes and turns them into a normalized target for whichever limb flags are set. HoldAngle maps
 * that target onto the joint's limits, and FixedUpdate then eases the spring's target position
 * toward it. If several flags are set, the last one checked, in the order upper arm, lower arm,
 * thigh, lower leg, foot, decides moveToAngle.
 */
using UnityEngine;

[System.Serializable]
	[RequireComponent(typeof(TouchInput))]
	public class JointMotorControl : MonoBehaviour {
	
	private float lastRX;
	private float lastLX;
	
	private float inX;
	private float inY;
	private float distance;
	
	private TouchInput touchInput;
	
	private float moveToAngle;
	private static float turnConstant = 0.3f;
	
	private static float footStrength = 100f;
	private static float footRestAngle;
	
	private static float springForce = 50f;
	private static float springDamper = 1f;
	
	public bool isRight = true;
	public bool isUpperArm;
	public bool isLowerArm;
	public bool isThigh;
	public bool isLowerLeg;
	public bool isFoot;
	
		public virtual void Start (){
			touchInput =  (TouchInput) GetComponent(typeof(TouchInput));
		
		// JointSpring is a struct, so each edited copy must be assigned back for the spring and
		// damper to change.
		if (hingeJoint)
		{
		var spring = hingeJoint.spring;
		spring.spring = springForce;
		hingeJoint.spring = spring;
		var spring2 = hingeJoint.spring;
		spring2.damper = springDamper;
		hingeJoint.spring = spring2;
		}
		}
		
		public virtual void Update (){
		if(hingeJoint)
		{
		
		if (isRight)
		{
			inX = TouchInput.rightX;
			inY = TouchInput.rightY;
		}
		else
		{
			inX = TouchInput.leftX;
			inY = TouchInput.leftY;
		}
		
		if (isUpperArm)
		{
		// Measures distance from (-2,-1); input (0,0) gives about 2.236, so
		// ((2.236-1.414)/1.414)*2-1 ≈ 0.16, and the arms negate this to -0.16.
		distance = Mathf.Sqrt((Mathf.Pow(inX+2,2))+(Mathf.Pow(inY+1,2)));
		HoldAngle((((distance-1.414f)/1.414f)*2-1)*-1);
		}
		if (isLowerArm)
		{
		distance = Mathf.Sqrt((Mathf.Pow(inX+2,2))+(Mathf.Pow(inY+1,2)));
		HoldAngle((((distance-1.414f)/1.414f)*2-1)*-1);
		}
		if (isThigh)
		{
		distance = Mathf.Sqrt((Mathf.Pow(inX+2,2))+(Mathf.Pow(inY+1,2)));
		HoldAngle((((distance-1.414f)/1.414f)*2-1));
		}
		if (isLowerLeg)
		{
		distance = Mathf.Sqrt((Mathf.Pow(inX+1,2))+(Mathf.Pow(inY-2,2)));
		// Lower legs measure from (-1,2) instead, with offset 2 and span 0.828.
		HoldAngle((((distance-2)/0.828f)*2-1));
		}
		if (isFoot)
		{
		var footSpring = hingeJoint.spring;
		footSpring.spring = footStrength;
		hingeJoint.spring = footSpring;
		// Feet blend both sticks' Y values, weighting their own side twice, then add
		// footRestAngle.
		if (isRight) HoldAngle(((TouchInput.leftY+TouchInput.rightY*2)/3+footRestAngle) );
		else HoldAngle(((TouchInput.leftY*2+TouchInput.rightY)/3)+footRestAngle);
		
		lastLX = TouchInput.leftX;
		lastRX = TouchInput.rightX;
		}
		
		}
		}
		
		public virtual void FixedUpdate (){
		if(hingeJoint)
		{
			var spring = hingeJoint.spring;
			// Moves the spring target 30% of the remaining gap each physics step, e.g. from 0
			// toward 10 it goes to 3, then 5.1.
			spring.targetPosition = hingeJoint.spring.targetPosition + ( moveToAngle - hingeJoint.spring.targetPosition )*turnConstant;
			hingeJoint.spring = spring;
		}
		
		}
		
		public virtual void HoldAngle (float targetAngle){
		
		
		if (hingeJoint)
		{
		

		var minimum = hingeJoint.limits.min;
		var maximum = hingeJoint.limits.max;
		
		// Maps -1..1 linearly onto min..max, e.g. limits -30..60 and input 0 give 15; results
		// outside the limits are clamped to them.
		targetAngle = ((maximum-minimum)*((targetAngle+1)/2)+minimum);
		
		if (minimum > targetAngle) targetAngle = minimum;
		if (maximum < targetAngle) targetAngle = maximum;
		
		moveToAngle = targetAngle;
		}
		}
	}
