/*
 * Runs the menu scene through Program.Run and checks the printed screens: screens[0] is the first
 * frame, and each command adds one. PlayerPrefs outlive a run, so a test can seed keys before it
 * or read what it saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The menu scene, run from the example.
public class MenuTests : ExampleTest {
	[Fact]
	public void MainMenuOpensItsScreensAndBackEscapeAndQuitLeaveThem () {
		// Escape held on a subscreen goes back and doesn't quit.
		var screens = Screens("touch 400 290", "touch 50 30", "touch 400 360", "escape 3", "escape");
		Assert.Contains("Button [580 144 80 96] \">\"", screens[1]);
		Assert.Contains("Button [240 336 320 62.4] \"Credits\"", screens[2]);
		Assert.Contains("Label [0 72 800 80] \"Development:\\nAlex Rowan\"", screens[3]);
		// Input.GetKeyDown is true only in the first of the three frames that escape is held, and
		// the test shows that as one step back with no quit; the lone escape after it quits from
		// the main menu.
		Assert.Contains("Button [240 336 320 62.4] \"Credits\"", screens[4]);
		Assert.Equal("quit", screens[5].Last());

		Assert.Equal("quit", Last("touch 400 430").Last());
	}

	[Fact]
	public void LevelSelectKeepsWithinTheLevelsAndPlaySavesAndLoadsTheLevel () {
		// Sixteen right presses take level 1 to 17; the seventeenth leaves 17, shown in
		// screens[19].
		var commands = new[] { "touch 400 290", "touch 180 190" }.Concat(Enumerable.Repeat("touch 620 190", 17));
		var screens = Screens(commands.Concat(new[] { "touch 400 290", "escape", "touch 400 290" }).ToArray());
		Assert.Contains("Box [240 72 320 168] \"1\"", screens[2]);
		Assert.Contains("Box [240 72 320 168] \"17\"", screens[19]);
		Assert.Equal("17", screens[20][0]);
		Assert.Equal(17, PlayerPrefs.GetInt("ActiveLevel"));
		// Opened again after escape, the level select starts on the saved level 17.
		Assert.Contains("DrawTexture [244 76 312 160] screenshot17", screens[22]);
	}

	[Fact]
	public void LevelSelectShowsBestTimeAndAwardsOnceTheirKeysExist () {
		var empty = Last("touch 400 290");
		Assert.DoesNotContain(empty, line => line.Contains("Best") || line.Contains("Finished") || line.Contains("star"));

		// With no saved keys none of these lines show; seeding level 1's four keys shows them all.
		PlayerPrefs.SetFloat("Time1", 4.25f);
		PlayerPrefs.SetFloat("Fast1", 1);
		PlayerPrefs.SetFloat("Coin1", 1);
		PlayerPrefs.SetFloat("Fall1", 1);
		var level = Last("touch 400 290");
		Assert.Contains("Label [240 326.4 320 96] \"Best: 4.250s\"", level);
		Assert.Contains("DrawTexture [276 408 40 40] speedFinishGoodTexture", level);
		Assert.Contains("DrawTexture [380 408 40 40] starTexture", level);
		Assert.Contains("DrawTexture [484 408 40 40] notFallenFinishedTexture", level);
	}

	[Fact]
	public void MuteButtonCyclesAndClicksPlayMutedOrNotAndItHidesOnSubscreens () {
		// Each touch 20 20 moves the icon on, image2 then image3, image1 and image2; with no saved
		// settings the clicks in screens[1] already play muted.
		var screens = Screens("touch 400 290", "touch 50 30", "touch 20 20", "touch 400 290", "touch 50 30", "touch 20 20", "touch 400 290", "touch 50 30", "touch 20 20");
		Assert.Contains("DrawTexture [0 0 40 40] image2", screens[0]);
		Assert.Contains("sound clickSound (muted)", screens[1]);
		Assert.DoesNotContain(screens[1], line => line.StartsWith("Button [0 0 40 40]"));
		Assert.Contains("DrawTexture [0 0 40 40] image3", screens[3]);
		Assert.Contains("sound clickSound", screens[4]);
		Assert.Contains("DrawTexture [0 0 40 40] image1", screens[6]);
		Assert.Contains("sound clickSound", screens[7]);
		Assert.Contains("DrawTexture [0 0 40 40] image2", screens[9]);
		// The default of -1 makes this fail unless Mute was saved.
		Assert.Equal(0, PlayerPrefs.GetInt("Mute", -1));
	}

	[Fact]
	public void LevelStartSpawnsThePlayerAndShowsTheHudAndMenuAndEscapeGoBack () {
		// touch 100 126 lands in the Menu button [62.4 108 76.8 36], which spans x 62.4 to 139.2
		// and y 108 to 144.
		var screens = Screens(Level1, "wait 0.5", "show", "touch 100 126", Level1, "escape 3");
		var hud = screens[4];
		Assert.Equal("1", hud[0]);
		// Body's y 3 is its prefab height 1 plus 2: Instantiate put the root, built at the origin,
		// at y 2 and z -5, and the children keep their offsets.
		Assert.Contains("Body (0, 3, -5) z 0 torque (0, 0, 1)", hud);
		Assert.Contains("DrawTexture [24 144 192 192] controlOverlay", hud);
		Assert.Contains("DrawTexture [584 144 192 192] controlOverlay", hud);
		Assert.Contains("DrawTexture [80.4 238.8 60 60] controlShowPos", hud);
		Assert.Contains("DrawTexture [669.2 229.2 60 60] controlShowPos", hud);
		Assert.Contains("Button [62.4 108 76.8 36] \"Menu\"", hud);
		Assert.Contains("Button [660.8 108 76.8 36] \"Restart\"", hud);
		Assert.Contains("Label [323.2 24 53.76 36] \"0.5 s\"", hud);
		Assert.Contains("Label [396.93 24 30.72 36] \"0/2\"", hud);
		Assert.Contains("DrawTexture [439.94 24 36 36] notFallenTexture", hud);
		Assert.Equal("0", screens[5][0]);
		Assert.Equal("1", screens[7][0]);
		Assert.Equal("0", screens[8][0]);
		Assert.NotEqual("quit", screens[8].Last());
	}
}
