using UnityEngine;

[System.Serializable]
	public class FallGuide : MonoBehaviour {
	
	public GUISkin skin;
	
	private bool exit = false;
	
		public virtual void OnGUI (){
		
		// Shows while rotated more than 70 degrees from upright either way (70 to 290), until
		// closed with X.
		if(transform.eulerAngles.z > 70)
		if(transform.eulerAngles.z < 290 && !exit)
		{
		// ugly swap for good GUI, should be a new script...
		GUI.skin = skin;
		
		// boxes
		GUI.Box(new Rect(Screen.width*0.5f-150,Screen.height*0.86f-50,300,100), "Prone and tilt the \nphone to get back up");
		
		// button
		if(GUI.Button(new Rect(Screen.width*0.5f+120,Screen.height*0.86f-40,20,20), "X"))
		exit = true;
		}
    	}
}
