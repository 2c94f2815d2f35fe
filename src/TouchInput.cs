using UnityEngine;
using System;

public class TouchInput : MonoBehaviour {


	public bool mainSettings;

	//Size of the center in pixels
	public int joystickSize = 200,

	//The start positions for this centersquare, counting from middle
	joystickX = 50,
	joystickY = 20;
	
	[NonSerialized] public static bool haveCalculated = false,
									   isActive = true;
	[NonSerialized] public static float leftX,
									    leftY,
									    rightX,
									    rightY;

	[NonSerialized] public static float jWidth;
	
	[NonSerialized] public static float leftJStartX,
										leftJStartY,
						                leftJEndX,
						                leftJEndY,
						    
						                rightJStartX,
						                rightJStartY,
						                rightJEndX,
						                rightJEndY;
	
	[NonSerialized] public static float startTime;

	private float outX,
				  outY;
	
	void Start () {
		
	}

	void Update () {
		
		//Collecting the input!
		if (!haveCalculated && isActive && Time.timeSinceLevelLoad > 0.2f)
		{
			int i = 0;
			int iCount = Input.touches.Length;
			
			Vector2 tPos;

			while (i < iCount)
			{
				tPos = Input.touches[i].position;

				//If it is on the left square and it should be
				if (tPos.x < Screen.width/2f)
				{
					//Its on the left square
					if (tPos.y > leftJStartY - 30 && 
					    tPos.y < leftJEndY + 30 && 
					    tPos.x < leftJEndX + 40)
					{
						//Map the input to [-1, 1] for the x and y position
						leftX = ((tPos.x - leftJStartX)*2) / jWidth - 1;
						leftY = ((tPos.y - leftJStartY)*2) / jWidth - 1;
	
						//Fix the input so the control feels better
						FixInput(leftX, leftY);

						//Set them to the return values
						leftX = outX;
						leftY = outY;
					}
				}
				//Else, right square
				else
				{
					//Check if its also inside the area
					if (tPos.y > rightJStartY - 30 && 
					    tPos.y < rightJEndY + 30 && 
					    tPos.x > rightJStartX - 40)
					{
						//Map to [-1, 1] in x and y
						rightX = ((tPos.x - rightJStartX)*2) / jWidth - 1;
						rightY = ((tPos.y - rightJStartY)*2) / jWidth - 1;

						//Fix the input direction
						FixInput(rightX, rightY);

						rightX = outX;
						rightY = outY;
					}
				}
				
				i ++;
			}
		}
		
		// This is set even when inactive, so LateUpdate's reset keeps the one-read-per-frame rule.
		haveCalculated = true;
	}
	
	void LateUpdate ()
	{
		//Set so it will work next frame
		haveCalculated = false;
	}

	/// <summary>
	/// The result is returned through outX and outY rather than a return value. The input is
	/// rotated 45°, clamped to ±0.7071 per axis, and rotated back, which bounds |x| + |y| to 1. For
	/// example, (1, 0) passes through unchanged, while (1, 1) becomes (0.5, 0.5).
	/// </summary>
	public void FixInput (float inX, float inY) {
		float axisLimit = 0.7071f;
		
		float newX = Mathf.Cos(Mathf.Atan2(inY, inX) + (float) Math.PI/4) * Mathf.Sqrt(Mathf.Pow(inX, 2) + Mathf.Pow(inY, 2));
		float newY = Mathf.Sin(Mathf.Atan2(inY, inX) + (float) Math.PI/4) * Mathf.Sqrt(Mathf.Pow(inX, 2) + Mathf.Pow(inY, 2));
		
		if (newX > axisLimit)
			newX = axisLimit;
		if (newX < -axisLimit)
			newX = -axisLimit;
		if (newY > axisLimit)
			newY = axisLimit;
		if (newY < -axisLimit)
			newY = -axisLimit;
		
		//Set outX and outY to return values
		outX = Mathf.Cos(Mathf.Atan2(newY, newX) - (float) Math.PI/4) * Mathf.Sqrt(Mathf.Pow(newX, 2) + Mathf.Pow(newY, 2));
		outY = Mathf.Sin(Mathf.Atan2(newY, newX) - (float) Math.PI/4) * Mathf.Sqrt(Mathf.Pow(newX, 2) + Mathf.Pow(newY, 2));
	}

	void OnGUI () {

	}
}
