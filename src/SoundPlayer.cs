using UnityEngine;

[RequireComponent(typeof(AudioSource))]

//Script to control the sounds in the menuscene
public class SoundPlayer : MonoBehaviour {
	public Texture image1,
	               image2,
	               image3;
	public GUISkin guiSkin;
	
	public AudioSource sound;
	public AudioSource music;

	private MenuScript menuScript;

	void Start ()
	{
		//Get the reference
		menuScript = (MenuScript) GetComponent("MenuScript");
	}

	/// <summary>
	/// Mute values: 0 mutes everything, 1 mutes only the music, 2 mutes nothing.
	/// </summary>
	void Update () {
		//If everything should be muted
		if (PlayerPrefs.GetInt("Mute", 0) == 0)
		{
			sound.mute = true;
			music.mute = true;
		}
		else if (PlayerPrefs.GetInt("Mute", 0) == 1)
		{
			sound.mute = false;
			music.mute = true;
		}
		else
		{
			sound.mute = false;
			music.mute = false;
		}
	}
	
	void OnGUI() {
		GUI.skin = guiSkin;

		//Only show if it Menu is not open, or if we are in the menu scene!
		if ((menuScript && !menuScript.selectionScreen && !menuScript.creditsScreen) || !menuScript)
		{
			//If everything is muted
			if (PlayerPrefs.GetInt("Mute", 0) == 0)
			{
				// An empty button sits under the icon, so the icon itself acts as the click
				// target. The buttons cycle 0 to 2 to 1 to 0.
				if (GUI.Button(new Rect(0, 0, Screen.width*0.05f, Screen.width*0.05f), string.Empty))
				{
					//Turn on all sound
					PlayerPrefs.SetInt("Mute", 2);	
				}
				
				GUI.DrawTexture(new Rect(0, 0, Screen.width*0.05f, Screen.width*0.05f), image2);
			}
			//If only the music is muted
			else if (PlayerPrefs.GetInt("Mute", 1) == 1)
			{
				if (GUI.Button(new Rect(0, 0, Screen.width*0.05f, Screen.width*0.05f), string.Empty))
				{
					//Mute everything
					PlayerPrefs.SetInt("Mute", 0);	
				}
				
				GUI.DrawTexture(new Rect(0, 0, Screen.width*0.05f, Screen.width*0.05f), image1);
			}
			//If nothing is muted
			else
			{
				if (GUI.Button(new Rect(0, 0, Screen.width*0.05f, Screen.width*0.05f), string.Empty))
				{
					//Mute the music
					PlayerPrefs.SetInt("Mute", 1);	
				}
				
				GUI.DrawTexture(new Rect(0, 0, Screen.width*0.05f, Screen.width*0.05f), image3);
			}
		}
	}
}
