/*
 * Draws the main menu with Unity's immediate-mode GUI and uses two flags to switch between a start
 * view, a level picker and a credits page. The chosen level is saved in PlayerPrefs under
 * ActiveLevel and loaded by build index. The picker reads each level's best time and three award
 * keys from PlayerPrefs to show under its preview. Escape leaves a sub-view, or quits from the
 * start view, and Update sets the click sound's mute from the Mute preference.
 */
using UnityEngine;

[System.Serializable]
	public class MenuScript : MonoBehaviour {
	
	public Texture background;
	public Texture copyright;
	public Texture logo;
	public GUISkin guiSkin;
	
	public Texture speedFinishGoodTexture;
	public Texture starTexture;
	public Texture notFallenFinishedTexture;
	
	private float level;
	
	
	public Texture[] screenshots;
	public AudioSource clickSound;
	
	[HideInInspector] public bool selectionScreen;
	[HideInInspector] public bool creditsScreen;
	
	public virtual void Start () {
		// Defaults to level 1 when nothing is saved; the value is held as a float but cast to int
		// wherever it indexes or loads.
		level = PlayerPrefs.GetInt("ActiveLevel", 1);
	}
	
	public virtual void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(selectionScreen || creditsScreen) {
					selectionScreen = false;
					creditsScreen = false;
			}
			else
			Application.Quit();
		}
		
		// A stored Mute of 0, or no stored value, silences clicks, so a nonzero value means sound
		// on.
		if(PlayerPrefs.GetInt("Mute", 0) == 0)
		clickSound.mute = true;
		else
		clickSound.mute = false;
	}
	
	public virtual void OnGUI () {
		var currSkin= GUI.skin;
		GUI.skin = guiSkin;
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), background);
		
		// BACK SCREEN CHOOSE
		if(selectionScreen) {
		
			if(GUI.Button(new Rect(Screen.width*0.2f-20, Screen.height*0.3f, Screen.width*0.1f, Screen.height*0.2f), "<")) {
				clickSound.Play();
				// level stays between 1 and levelCount - 1, so build index 0 is never offered;
				// e.g. with 5 scenes the picker runs from 1 to 4.
				if(level > 1)
				level--;
			}
			
			if(GUI.Button(new Rect(Screen.width*0.7f+20, Screen.height*0.3f, Screen.width*0.1f, Screen.height*0.2f), ">")) {
				clickSound.Play();
				if(level < Application.levelCount -1)
				level++;
			}
			
			var dist = 4;
			
			GUI.Box(new Rect(Screen.width*0.3f, Screen.height*0.15f, Screen.width*0.4f, Screen.height*0.35f), ""+level);
			
			// The screenshot index is level - 1, so screenshots[0] previews level 1; the image
			// sits 4 pixels inside the box on every side.
			GUI.DrawTexture(new Rect(Screen.width*0.3f+dist, Screen.height*0.15f+dist, Screen.width*0.4f-dist*2, Screen.height*0.35f-dist*2), screenshots[(int)(level-1)]);
			
			GUI.Label(new Rect(Screen.width*0.64f, Screen.height*0.4f, Screen.width*0.05f, Screen.height*0.1f), ""+level);
			
			if(GUI.Button(new Rect(Screen.width*0.3f, Screen.height*0.55f, Screen.width*0.4f, Screen.height*0.13f), "Play")) {
				clickSound.Play();
				// The choice is saved before loading so it is the default the next time the menu
				// starts.
				PlayerPrefs.SetInt("ActiveLevel", (int)level);
				PlayerPrefs.Save();
				Application.LoadLevel((int)level);
			}
			
			var star = 40;
			
			//HighScore
			var time = PlayerPrefs.GetFloat("Time"+level, 0);
			if(time != 0)
			GUI.Label(new Rect(Screen.width*0.3f, Screen.height*0.68f, Screen.width*0.4f, Screen.height*0.2f), "Best: "+time.ToString("F3")+"s");
			
			// Only the presence of each award key matters, not its value; each 40-pixel icon is
			// centered at 37%, 50% or 63% of the width.
			if(PlayerPrefs.HasKey("Fast"+level))
			GUI.DrawTexture(new Rect(Screen.width*0.37f-star/2, Screen.height*0.85f, star, star), speedFinishGoodTexture);
			
			if(PlayerPrefs.HasKey("Coin"+level))
			GUI.DrawTexture(new Rect(Screen.width*0.5f-star/2, Screen.height*0.85f, star, star), starTexture);
			
			if(PlayerPrefs.HasKey("Fall"+level))
			GUI.DrawTexture(new Rect(Screen.width*0.63f-star/2, Screen.height*0.85f, star, star), notFallenFinishedTexture);
			
			if(GUI.Button(new Rect(10, 10, 80, 40), "Back")) {
				clickSound.Play();
				selectionScreen = false;
			}
		
		// BACK SCREEN CREDITS
		} else if(creditsScreen) {
			GUI.Box(new Rect(Screen.width*0.2f, Screen.height*0.1f, Screen.width*0.6f, Screen.height*0.8f), "");
			GUI.Label(new Rect(0, Screen.height*0.15f, Screen.width, 80), "Development:\nAlex Rowan");
			GUI.Label(new Rect(0, Screen.height*0.15f+80, Screen.width, 120), "Testing:\nSam Carter\nRobin Hale");
			GUI.Label(new Rect(0, Screen.height*0.15f+200, Screen.width, 80), "Sound and Music:\nwww.SoundJay.com");
			
			if(GUI.Button(new Rect(10, 10, 80, 40), "Back")) {
				clickSound.Play();
				creditsScreen = false;
			}
		
		// FORWARD SCREEN CHOOSE
		} else {
			if(GUI.Button(new Rect(Screen.width*0.3f, Screen.height*0.55f, Screen.width*0.4f, Screen.height*0.13f), "Play")) {
				clickSound.Play();
				selectionScreen = true;
			}
			
			if(GUI.Button(new Rect(Screen.width*0.3f, Screen.height*0.7f, Screen.width*0.4f, Screen.height*0.13f), "Credits")) {
				clickSound.Play();
				creditsScreen = true;
			}
			
			if(GUI.Button(new Rect(Screen.width*0.3f, Screen.height*0.85f, Screen.width*0.4f, Screen.height*0.13f), "Quit")) {
				clickSound.Play();
				Application.Quit();
			}
			// Logo size follows screen width only and keeps a 544:172 ratio; integer division
			// truncates before the 1.2 scale, e.g. width 1000 gives 652.8 by 206.4.
			var logoWidth = 544*Screen.width/1000*1.2f;
			var logoHeight = 172*Screen.width/1000*1.2f;
			
			GUI.DrawTexture(new Rect(Screen.width/2-logoWidth/2,Screen.height*0.3f-logoHeight/2,logoWidth,logoHeight), logo);
		}
		
		// Restoring the saved skin keeps the menu skin from carrying over to later GUI drawing.
		GUI.skin = currSkin;
	}
}
