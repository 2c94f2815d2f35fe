using UnityEngine;
using System;

/// <summary>
/// Both components are fetched in Start, and both expose the static isActive flag that this script
/// turns off when a run finishes or fails.
/// </summary>
[RequireComponent(typeof(EasyMode))]
[RequireComponent(typeof(TouchInput))]

//Script for controlling MainScene
//Handles GUI, map input, camera far clip plane etc.
//Sends false to TouchInput.isActive and EasyMode.isActive if the game is over
//Sends true to hasRestarted if the reset is pressed

public class PlayerSuperscript : MonoBehaviour {
	public GUISkin guiSkin;
	public GameObject playerPrefab;
	public Texture controlOverlay,
	               controlShowPos,
	               starTexture,
	               fallenTexture,
	               notFallenTexture,
	               notFallenFinishedTexture,
	               speedFinishTexture,
	               speedFinishGoodTexture,
	               overlay;

	public AudioSource clickSound,
	               winSound,
	               sound,
	               soundFall,
				   soundFailed;
	
	// The offset from the standard camera positions 
	public float startLeftX = -0.1f,
				 startLeftY = -0.3f,
				 startRightX = 0.2f,
				 startRightY = -0.2f;

	// Constants that is used to calculate the control layout
	// This is the heigt of the control in inches
	public float boxHeightStart = 1,
				 // This is the width of one box, including the border and the middle part
				 boxWidthStart = 0.8f,
				 // How much of the box is reserved to middle part
				 boxMiddleYStart = 0.6f,
				 // The position from the border
				 fromBorderXStart = 0.1f;
				

	private GameObject player;

	[NonSerialized] public static bool setHasFinished = false,
									   setHasFailed = false,
									   hasRestarted = false;

	private Vector3 playerPos;
	private Quaternion playerRot;

	[NonSerialized] public static Transform followObject;
	
	private TouchInput touchInput;
	private EasyMode easyMode;

	[NonSerialized] public static bool hasFinished = false;
	private bool hasFailed = false;

	private float startTime,
				 finishTime;
	
	[NonSerialized] public static bool hasTouchedGround = false;

	private bool exitGuide = false;

	/// <summary>
	/// numberCoins is reset only in Awake, while takenCoins is reset in every Setup. A Restart
	/// therefore keeps the level's coin total and zeroes the count taken.
	/// </summary>
	[NonSerialized] public static int numberCoins,
									  takenCoins;

	private float oldTime;
	
	private bool hasSaved = false;

	//For each level the target time for the finish
	private float[] speedTime = new float[] {0, 6, 9, 8, 13, 13, 18, 9, 9, 8, 6, 9, 9, 12, 12, 10, 11, 15};
	
	public float updateInterval = 0.5f;
	private double lastInterval;
	private int frames = 0; 
	private float fps;
	private float lowestFPS = 200;

	private float leftContBeginX,
				  rightContBeginX,
				  contBeginY,
				  contSize,
				  menuBeginX,
				  restartBeginX,
				  topBeginY,
				  menuSizeX,
				  restartSizeX,
				  topSizeY;

	/// <summary>
	/// Awake runs before any Start in the scene, so the static count is cleared before anything
	/// adds to it. Without this, the total from the previous scene would carry over.
	/// </summary>
	void Awake()
	{
		//All coins number need to be calculated in the start
		numberCoins = 0;
	}


	void Start () {
		touchInput = GetComponent(typeof(TouchInput)) as TouchInput;
		easyMode = GetComponent(typeof(EasyMode)) as EasyMode;
		
		// The spawn pose is stored so Restart can spawn the player at exactly the same place.
		playerPos = transform.position + new Vector3(0, 0, 5);
		playerRot = transform.rotation;
		
		//Spawn playerPrefab at the playerPos and playerRot
		player = Instantiate(playerPrefab, playerPos, playerRot) as GameObject;

		// Setup must come after Instantiate because it looks up "Body" on the new player.
		// CalculateGUI must come before MapInput, which reads the sizes it computes.
		Setup();

		CalculateGUI();

		MapInput();
	}
	
	void Update () {
		//Back to the menu
		if (Input.GetKey(KeyCode.Escape))
			Application.LoadLevel(0);
		
		//Follow with camera
		Vector3 cameraPos = transform.position;
		// Only x and y follow the body, so the camera keeps its own depth. followObject is set in
		// Setup, which Start calls before the first Update.
		cameraPos.x = followObject.position.x;
		transform.position = cameraPos;

		cameraPos = transform.position;
		cameraPos.y = followObject.position.y;
		transform.position = cameraPos;

		// setHasFinished is a request from outside. hasFinished latches it, so the sound plays and
		// finishTime is taken only once per run.
		if (setHasFinished == true && hasFinished == false)
		{
			//Play sound, set all active variables to false and calculate finishTime
			winSound.Play();
			
			hasFinished = true;
			
			TouchInput.isActive = false;
			EasyMode.isActive = false;
			
			finishTime = Time.time - startTime;
		}

		if (setHasFailed == true && hasFailed == false)
		{
			hasFailed = true;

			TouchInput.isActive = false;
			EasyMode.isActive = false;
		}

		//If sound should be muted for all audioClips
		if (PlayerPrefs.GetInt("Mute", 0) == 0)
		{
			clickSound.mute = true;
			winSound.mute = true;
			sound.mute = true;
		}
		else
		{
			clickSound.mute = false;
			winSound.mute = false;
			sound.mute = false;
		}

		frames ++;
		// The realtime clock is used so the FPS average ignores Time.timeScale. With
		// updateInterval 0.5, 30 frames counted over 0.5 s give 60 fps.
		float timeNow = Time.realtimeSinceStartup; 
		if ( timeNow > lastInterval + updateInterval ) 
		{ 
			fps = frames / (float)(timeNow - lastInterval); 
			frames = 0; 
			lastInterval = timeNow; 
		} 
	}


	/// <summary>
	/// hasRestarted is true only for the frame Restart ran in. Other scripts' Update sees it, and
	/// it is cleared here after all of them.
	/// </summary>
	void LateUpdate ()
	{
		//Set hasRestarted to false, easy way to invoke command only one frame
		hasRestarted = false;
	}
	
	//Remove all physicsparts and spawn a new playerPrefab
	public void Restart() {
		//Remove all the graphics for the player
		Destroy(player.gameObject);
		
		//Spawn again
		player = Instantiate(playerPrefab, playerPos, playerRot) as GameObject;

		// This is set before Setup so listeners see it in the same frame the new player appears.
		hasRestarted = true;

		Setup();
	}

	void Setup() {

		// The camera follows the child named "Body" of the new player. If the prefab lacks that
		// child, Update fails on a null reference.
		followObject = player.transform.Find("Body");
		
		TouchInput.leftX = startLeftX;
		TouchInput.leftY = startLeftY;

		TouchInput.rightX = startRightX;
		TouchInput.rightY = startRightY;
		
		setHasFinished = false;
		setHasFailed = false;
		
		hasFinished = false;
		hasFailed = false;
		
		TouchInput.isActive = true;
		EasyMode.isActive = true;
		
		hasTouchedGround = false;
		
		takenCoins = 0;

		// A missing key returns 0, which the finish screen treats as having no previous record.
		oldTime = PlayerPrefs.GetFloat("Time" + Application.loadedLevel);

		hasSaved = false;

		// The run clock starts here, so Restart also restarts the timer.
		startTime = Time.time;
	}

	//Called from TouchGround when it collide with the ground
	public static void setFallen() {
		//If it has not finished, otherwise it doesn't matter
		if (hasFinished == false)
			hasTouchedGround = true;
	}

	public void PlayCoin() {
		sound.Play();
	}
	
	public void PlayFall () {
		soundFall.Play();
	}

	public void PlayFailed () {
		soundFailed.Play();
	}
	
	void OnGUI () {
		GUI.skin = guiSkin;

		// The overlay is drawn first so the later controls and labels appear on top of it.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), overlay);

		//If not Finished or Failed
		if (!hasFinished && !hasFailed)
		{
			//Sixe, x-, y-position of the joystickBase textures
			GUI.DrawTexture(new Rect(leftContBeginX, contBeginY, contSize, contSize), controlOverlay);
			GUI.DrawTexture(new Rect(rightContBeginX, contBeginY, contSize, contSize), controlOverlay);

			// The knob's drawing size is fixed at 60 px and does not scale with dpi.
			float jSize = 60;
			// A stick value in [-1, 1] maps onto the box: -1 gives the left edge and 1 the right.
			// y is negated because GUI y grows downward. For example, with contSize 192 and leftX
			// 0, the knob centre is 96 px in from the box edge.
			GUI.DrawTexture(new Rect(leftContBeginX + (contSize * (TouchInput.leftX + 1))/2 - jSize/2, 
									 contBeginY + (contSize * (-1 * TouchInput.leftY + 1))/2 - jSize/2, 
									 jSize, jSize), controlShowPos);

			GUI.DrawTexture(new Rect(rightContBeginX + (contSize * (TouchInput.rightX + 1))/2 - jSize/2, 
									 contBeginY + (contSize * (-1 * TouchInput.rightY + 1))/2 - jSize/2, 
									 jSize, jSize), controlShowPos);
			
			if (GUI.Button(new Rect(menuBeginX, topBeginY, 
									menuSizeX, topSizeY), "Menu"))
			{
				clickSound.Play();
				
				Application.LoadLevel(0);
			}
				
			if (GUI.Button(new Rect(restartBeginX, topBeginY, 
									restartSizeX, topSizeY), "Restart"))
				Restart();
			
			// Top-bar items are placed as fractions of twice the menu button width, left of
			// centre.
			float endBeginX = menuSizeX*2;
			
			//
			//Time near top
			//
			GUI.Label(new Rect(Screen.width/2 + menuSizeX - endBeginX*1f, Screen.height*0.05f,
								 endBeginX*0.35f, topSizeY), (Time.time - startTime).ToString("F1") + " s");
			
			GUI.DrawTexture(new Rect(Screen.width/2 + menuSizeX - endBeginX*0.67f + topSizeY/4, Screen.height*0.05f + topSizeY/4, topSizeY/2, topSizeY/2), starTexture);
			
			GUI.Label(new Rect(Screen.width/2 + menuSizeX - endBeginX*0.52f, Screen.height*0.05f,
							   endBeginX*0.2f, topSizeY), takenCoins + "/" + numberCoins);
			
			if (hasTouchedGround)
			{
				GUI.DrawTexture(new Rect(Screen.width/2 + menuSizeX - endBeginX*0.24f, Screen.height*0.05f,
									     topSizeY, topSizeY), fallenTexture);
					
				//Show only when it has been fallen, to avoid crowd
				if (!exitGuide && Application.loadedLevel == 1)
				{
					GUI.Box(new Rect(Screen.width*0.5f - 140, Screen.height - 65, 280, 65), "Crouch and tilt the \nphone to get back up");
					if(GUI.Button(new Rect(Screen.width*0.5f + 115, Screen.height - 65, 25, 25), "X"))
						exitGuide = true;
				}
			}
			else
				GUI.DrawTexture(new Rect(Screen.width/2 + menuSizeX - endBeginX*0.24f, Screen.height*0.05f,
									     topSizeY, topSizeY), notFallenTexture);
		}
		//If finished
		else if(hasFinished)
		{
			GUI.Box(new Rect(Screen.width*0.18f, Screen.height*0.1f, 
						 Screen.width*0.64f, Screen.height*0.8f), string.Empty);
			
			if (GUI.Button(new Rect(Screen.width*0.19f, Screen.height*0.73f, 
				                    Screen.width*0.2f, Screen.height*0.15f), "Menu"))
			{
				//Play ClickSound
				clickSound.Play();

				PlayerPrefs.Save();
				
				Application.LoadLevel(0);
			}
			
			if (GUI.Button(new Rect(Screen.width*0.4f, Screen.height*0.73f, 
				                    Screen.width*0.2f, Screen.height*0.15f), "Restart"))
			{
				//Play ClickSound
				clickSound.Play();
				
				Restart();
			}
			
			if (GUI.Button(new Rect(Screen.width*0.61f, Screen.height*0.73f, 
				                    Screen.width*0.2f, Screen.height*0.15f), "Next"))
			{
				//Play ClickSound
				clickSound.Play();
				
				if (Application.loadedLevel < Application.levelCount - 1)
				{
					//Setting save
					PlayerPrefs.SetInt("ActiveLevel", Application.loadedLevel + 1);
					PlayerPrefs.Save();
					
					Application.LoadLevel(Application.loadedLevel + 1);
				}
				else
				{
					PlayerPrefs.Save();
					
					Application.LoadLevel(0);
				}
			}
			//New record
			
			if (finishTime < oldTime)
			{
				GUI.Label(new Rect(Screen.width*0.2f, Screen.height*0.25f, 
					               Screen.width*0.6f, Screen.height*0.2f), "New record! " + finishTime.ToString("F3") + "s");
				
				//Save new record
				PlayerPrefs.SetFloat("Time" + Application.loadedLevel, finishTime);
			}
			else if (oldTime != 0)
				GUI.Label(new Rect(Screen.width*0.2f, Screen.height*0.25f, 
					               Screen.width*0.6f, Screen.height*0.2f), "Time: " + finishTime.ToString("F3") + "s\nBest: " + oldTime.ToString("F3") + "s");
			//Else, first attempt
			else
			{
				GUI.Label(new Rect(Screen.width*0.2f, Screen.height*0.25f, 
					               Screen.width*0.6f, Screen.height*0.2f), "Time: " + finishTime.ToString("F3") + "s");
				
				//Save the time, even if it is the first attempt
				PlayerPrefs.SetFloat("Time" + Application.loadedLevel, finishTime);
			}
			
			//Fast
			if (finishTime < speedTime[Application.loadedLevel])
			{
				GUI.DrawTexture(new Rect(Screen.width*0.25f - 20, Screen.height*0.60f - 20, 40, 40), speedFinishGoodTexture);
				GUI.Label(new Rect(Screen.width*0.25f + 10, Screen.height*0.60f - 20, 100, 40), (finishTime - speedTime[Application.loadedLevel]).ToString("F1") + "s");
				
				//Save
				PlayerPrefs.SetFloat("Fast" + Application.loadedLevel, 1);
			}
			else
			{
				GUI.DrawTexture(new Rect(Screen.width*0.25f - 20, Screen.height*0.60f - 20, 40, 40), speedFinishTexture);
				GUI.Label(new Rect(Screen.width*0.25f + 0, Screen.height*0.60f - 20, 100, 40), "+" + (finishTime - speedTime[Application.loadedLevel]).ToString("F1") + "s");
			}
			
			//Coins
			GUI.DrawTexture(new Rect(Screen.width*0.47f - 10, Screen.height*0.60f - 20, 40, 40), starTexture);
			
			// This also holds when a level has no coins, since 0 equals 0.
			if (takenCoins == numberCoins)
			{
				GUI.contentColor = Color.yellow;
				
				GUI.Label(new Rect(Screen.width*0.47f + 20, Screen.height*0.60f - 20, 60, 40), takenCoins + "/" + numberCoins);
				
				GUI.contentColor = Color.white;
				
				//Save
				PlayerPrefs.SetFloat("Coin" + Application.loadedLevel, 1);
			}
			else
				GUI.Label(new Rect(Screen.width*0.47f + 20, Screen.height*0.60f - 20, 60, 40), takenCoins + "/" + numberCoins);
			
			//Only show the notFallenFinishedTexture if you did not fall
			if (hasTouchedGround)
				GUI.DrawTexture(new Rect(Screen.width*0.70f - 20, Screen.height*0.60f - 20, 40, 40), fallenTexture);
			else
			{
				GUI.DrawTexture(new Rect(Screen.width*0.70f - 20, Screen.height*0.60f - 20, 40, 40), notFallenFinishedTexture); 
				
				//Save
				PlayerPrefs.SetFloat("Fall" + Application.loadedLevel, 1);
			}
			
			//Save of the coins
			if (!hasSaved)
			{
				PlayerPrefs.Save();
			}
		}
		//Failed
		else
		{
			GUI.Box(new Rect(Screen.width*0.18f, Screen.height*0.3f, 
						 Screen.width*0.64f, Screen.height*0.4f), string.Empty);
			
			if (GUI.Button(new Rect(Screen.width*0.19f, Screen.height*0.53f, 
				                    Screen.width*0.2f, Screen.height*0.15f), "Menu"))
			{
				//Play ClickSound
				clickSound.Play();
				
				Application.LoadLevel(0);
			}
			
			if (GUI.Button(new Rect(Screen.width*0.4f, Screen.height*0.53f, 
				                    Screen.width*0.2f, Screen.height*0.15f), "Restart"))
			{
				//Play ClickSound
				clickSound.Play();
				
				Restart();
			}
			
			if (GUI.Button(new Rect(Screen.width*0.61f, Screen.height*0.53f, 
				                    Screen.width*0.2f, Screen.height*0.15f), "Skip"))
			{
				//Play ClickSound
				clickSound.Play();
				
				// Skipping does not store ActiveLevel, unlike Next on the finish screen.
				if (Application.loadedLevel < Application.levelCount - 1)
				{
					Application.LoadLevel(Application.loadedLevel + 1);
				}
					
				else
					Application.LoadLevel(0);
			}
			
			GUI.Label(new Rect(Screen.width*0.3f, Screen.height*0.3f, 
				               Screen.width*0.4f, Screen.height*0.2f), "You failed!");
		}
	}
	
	/// <summary>
	/// The control layout is computed in inches and converted to pixels with the screen dpi, so the
	/// sticks keep the same physical size across devices. A dpi of 0 means no Android value was
	/// available, and 240 is used instead.
	/// </summary>
	public void CalculateGUI() {
		float dpi = DisplayMetricsAndroid.DensityDPI;
		
		//If this is not an android device
		if (dpi == 0)
		{
			print("This is not an android device");
			
			//Set the dpi to a default value
			dpi = 240;
		}
		
		float inchHeight = boxHeightStart;
		float inchWidth = boxWidthStart;
		float inchMiddleY = boxMiddleYStart;
		float inchFromBorderX = fromBorderXStart;
		
		//Convert Screen Height and Width to inch
		float screenInchHeight = Screen.height / dpi;
		float screenInchWidth = Screen.width / dpi;
		
		//Resize if inchWidth * 2 > screenInchWidth
		if (inchWidth > screenInchWidth / 2)
		{
			//Decrease the height of the control so the width of one controlstick is as big as half screen width
			inchHeight *= (screenInchWidth / 2) / inchWidth;
			
			//The width is instead the half screen width
			inchWidth = screenInchWidth / 2;
		}
		
		//Resize if inchHeight > screenInchHeight
		if (inchHeight > screenInchHeight)
		{
			//Decrease the width of the control so the height fits on the screen
			inchWidth *= screenInchHeight / inchHeight;
			
			//The height is the screenInchHeight
			inchHeight = screenInchHeight;
		}
		
		
		//Where should the control stick start, lower left corner, in pixels
		float beginY;
		
		//If the control stick fits inside the screenInchHeight, including the middle height
		if (screenInchHeight < inchHeight * inchMiddleY * 2)
			beginY = 0;
		else
			beginY = ((screenInchHeight / 2 - inchHeight * inchMiddleY) * dpi);
		
		//Height is the same as the total height, does not need to be recalculate
		float totalHeight = inchHeight * dpi;
		
		//Calculate leftCont and rightCont boxes, must be the same size
		
		float leftBeginX;
		float rightBeginX;
		
		//If the total width for one control and one border is smaller than half a screen
		if (screenInchWidth / 2 < inchWidth + inchFromBorderX)
		{
			//Set to standard, but smaller
			leftBeginX = ((screenInchWidth / 2 - inchWidth) * dpi);
			rightBeginX = (screenInchWidth / 2) * dpi;
		}
		//Else
		else
		{
			//The control is fixed from the border
			leftBeginX = inchFromBorderX * dpi;
			rightBeginX = (screenInchWidth - inchFromBorderX - inchWidth) * dpi;
		}
		
		//The width is the same as the inchWidth * dpi
		float totalWidth = inchWidth * dpi;

		//Set the variables
		leftContBeginX = leftBeginX;
		//Position = screen width - begin X where it should start - size of the control stick box + 
		//The height of the square part in pixels = (inchHeigt * (1 - inchMiddleY))
		rightContBeginX = rightBeginX + totalWidth - (inchHeight * (1 - inchMiddleY)) * dpi * 2;
		// These are GUI pixels measured from the top. In the example, contSize = 0.4*240*2 = 192
		// and contBeginY = 96 + 144 - 96 = 144.
		contBeginY = (beginY + (inchHeight * inchMiddleY) * dpi) - 
						(inchHeight * (1 - inchMiddleY)) * dpi;
		contSize = (inchHeight * (1 - inchMiddleY)) * dpi * 2;

		menuBeginX = leftBeginX + totalWidth * 0.2f;
		restartBeginX = rightBeginX + totalWidth * 0.4f;
		topBeginY = beginY + totalHeight * 0.05f;

		menuSizeX = totalWidth * 0.4f;
		restartSizeX = totalWidth * 0.4f;
		topSizeY = totalHeight * 0.15f;
	}

	/// <summary>
	/// TouchInput reads touch positions with y measured from the bottom, while the GUI measures
	/// from the top, so y is flipped. In the example, the start y is 480 - 144 - 192 = 144 and the
	/// end y is 336.
	/// </summary>
	public void MapInput() {
		//Pass the values to TouchInput, the size of the squares, the start, end positions for the center square
		TouchInput.jWidth = contSize;
		
		//Left
		TouchInput.leftJStartX = leftContBeginX;
		TouchInput.leftJStartY = Screen.height - contBeginY - contSize;
		
		TouchInput.leftJEndX = leftContBeginX + contSize;
		//The end position is counted from contBeginY
		TouchInput.leftJEndY = Screen.height - contBeginY;
		
		//Right
		TouchInput.rightJStartX = rightContBeginX;
		TouchInput.rightJStartY = Screen.height - contBeginY - contSize;
		
		TouchInput.rightJEndX = rightContBeginX + contSize;
		TouchInput.rightJEndY = Screen.height - contBeginY;
	}
}
