/*
 * Plays level 1 through Program.Run: Level1 opens the level select and presses Play, so screens[2]
 * is the level's first screen and later commands follow from screens[3]. Some checks read the
 * scene, TouchInput's statics or PlayerPrefs as the run left them. The constructor clears the
 * settings, so sound starts muted and level 1 is played unless a test saves ActiveLevel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Play in level 1, run from the example. "touch 20 20" in the menu turns the sound on.
public class PlayTests : ExampleTest {
	/// <summary>
	/// The two stick knobs in draw order, the left stick's first.
	/// </summary>
	static string[] Knobs (string[] screen) {
		return screen.Where(line => line.EndsWith("controlShowPos")).ToArray();
	}

	[Fact]
	public void SticksFollowTouchesInTheirBoxesOnlyAndStopAfterAFailure () {
		var screens = Screens(Level1, "wait 0.3", "touch 120 192", "touch 728 240", "touch 400 50", "hit Body Failure", "touch 200 200");
		// A touch moves only the knob whose box holds it: 120 192 lies in the left box [24 144 192
		// 192], and the knob [90 162 60 60] centres on it. A knob stays where it was when the
		// finger lifts.
		Assert.Equal(new[] { "DrawTexture [90 162 60 60] controlShowPos", "DrawTexture [669.2 229.2 60 60] controlShowPos" }, Knobs(screens[4]));
		Assert.Equal(new[] { "DrawTexture [90 162 60 60] controlShowPos", "DrawTexture [698 210 60 60] controlShowPos" }, Knobs(screens[5]));
		Assert.Equal(Knobs(screens[5]), Knobs(screens[6]));
		// leftX 0 and leftY 0.5 agree with the first touch taken from the box centre 120 240 over
		// its half side 96: (120 - 120) / 96 and (240 - 192) / 96, so the touch at 200 200 after
		// the failure changed neither.
		Assert.Equal(0, TouchInput.leftX, 3);
		Assert.Equal(0.5f, TouchInput.leftY, 3);
	}

	[Fact]
	public void LimbsHoldTheAnglesThatTheSticksGiveWithinTheirLimits () {
		var show = Last(Level1, "wait 0.3", "touch 120 192", "touch 728 240", "wait 1", "show");
		// Each part shows at its prefab height plus 2. LowerLegL's -120 is the bottom of its hinge
		// limits, -120 to 0, from Program.Limb.
		Assert.Contains("UpperArmR (0.2, 3.4, -5) z 0 target -72.76", show);
		Assert.Contains("LowerArmL (-0.2, 3.1, -5) z 0 target 27.84", show);
		Assert.Contains("ThighL (-0.2, 2.7, -5) z 0 target 32.16", show);
		Assert.Contains("LowerLegR (0.2, 2.35, -5) z 0 target -47.54", show);
		Assert.Contains("LowerLegL (-0.2, 2.35, -5) z 0 target -120", show);
		Assert.Contains("FootR (0.2, 2.05, -5) z 0 target 5", show);
		Assert.Contains("FootL (-0.2, 2.05, -5) z 0 target 10", show);
		Assert.Equal(100, ((HingeJoint) GameObject.Find("FootL").GetComponent(typeof(HingeJoint))).spring.spring);
		Assert.Equal(50, ((HingeJoint) GameObject.Find("ThighL").GetComponent(typeof(HingeJoint))).spring.spring);
	}

	[Fact]
	public void TiltTurnsTheBodyDampedByItsLeanUntilTheRunEnds () {
		var screens = Screens(Level1, "tilt 0.25", "show", "turn 30", "show", "tilt 0.8", "show", "hit Body Failure", "tilt -0.25", "show");
		Assert.Contains("Body (0, 3, -5) z 0 torque (0, 0, 7)", screens[4]);
		// TestAcceler's x is -5 times the tilt in both shows, so it still follows the tilt after
		// the failure.
		Assert.Contains("TestAcceler (-1.25, 5, 0) z 0", screens[4]);
		Assert.Contains("Body (0, 3, -5) z 30 torque (0, 0, -1043)", screens[6]);
		Assert.Contains("Body (0, 3, -5) z 30 torque (0, 0, 13)", screens[8]);
		Assert.Contains("Body (0, 3, -5) z 30 torque (0, 0, 13)", screens[11]);
		Assert.Contains("TestAcceler (1.25, 5, 0) z 0", screens[11]);
	}

	[Fact]
	public void CameraFollowsTheBodyAndSwaysAndKeepRotPosHoldsTheBody () {
		var screens = Screens(Level1, "move 3 1", "show", "wait 0.5", "show", "wait 1", "show");
		// move 3 1 puts the body at (3, 4, -5); the camera takes its x and y, and the Background
		// follows the camera.
		Assert.Contains(screens[4], line => line.StartsWith("PlayerCameraPrefab (3, 4, -10) z "));
		Assert.Contains("Background (3, 4, 20) z 0", screens[4]);
		// Angles print within 0 to 360, so a sway of -0.1 shows as 359.9 and is mapped back before
		// the range check; three distinct values mean it moves.
		var sway = new[] { 4, 6, 8 }.Select(i => screens[i].First(line => line.StartsWith("PlayerCameraPrefab")).Split(' ')[5])
			.Select(float.Parse).Select(z => z > 180 ? z - 360 : z).ToArray();
		Assert.All(sway, z => Assert.InRange(z, -0.17f, 0.17f));
		Assert.Equal(3, sway.Distinct().Count());

		// The scene stays after Run returns, so the test steps one frame itself: z goes back to -5
		// and the x and y angles to 0, while z 30 is kept.
		var body = GameObject.Find("Body").transform;
		body.position = new Vector3(3, 4, 7);
		body.eulerAngles = new Vector3(10, 20, 30);
		Engine.Frame(1 / 60f);
		Assert.Equal(new Vector3(3, 4, -5), body.position);
		Assert.Equal(new Vector3(0, 0, 30), body.eulerAngles);
	}

	[Fact]
	public void CoinCountsOncePlaysItsSoundAndMovesAway () {
		// The second hit, named the other way round, neither counts nor plays; the coin's
		// AudioSource is named after its field, sound.
		var screens = Screens("touch 20 20", Level1, "hit Body Coin1", "hit Coin1 Body", "show");
		Assert.Contains("sound sound", screens[4]);
		Assert.Contains("Label [396.93 24 30.72 36] \"1/2\"", screens[4]);
		Assert.DoesNotContain("sound sound", screens[5]);
		Assert.Contains("Label [396.93 24 30.72 36] \"1/2\"", screens[5]);
		Assert.Contains("Coin1 (10, -9999, -5) z 0 torque (0, 0, 0)", screens[6]);
	}

	[Fact]
	public void FallPlaysItsSoundOnceAndShowsTheFallenIconAndTheGuidesUntilClosed () {
		// touch 527 427 lies in the crouch guide [260 415 280 65] and closes it, and touch 530 382
		// closes the prone guide [250 362.8 300 100]. A turn to 60 shows no prone guide, one to 90
		// does.
		var screens = Screens("touch 20 20", Level1, "hit Head Ground", "hit Head Ground", "touch 527 427", "turn 60", "turn 90", "touch 530 382");
		Assert.Contains("sound soundFall", screens[4]);
		Assert.Contains("DrawTexture [439.94 24 36 36] fallenTexture", screens[4]);
		Assert.Contains("Box [260 415 280 65] \"Crouch and tilt the \\nphone to get back up\"", screens[4]);
		Assert.DoesNotContain("sound soundFall", screens[5]);
		Assert.DoesNotContain(screens[6], line => line.Contains("Crouch"));
		Assert.DoesNotContain(screens[7], line => line.Contains("Prone"));
		Assert.Contains("Box [250 362.8 300 100] \"Prone and tilt the \\nphone to get back up\"", screens[8]);
		Assert.DoesNotContain(screens[9], line => line.Contains("Prone"));
	}

	[Fact]
	public void FallCountsOnlyOnTheGroundBeforeTheFinishSilentWhenMutedAndGuidesOnLevelOne () {
		var screens = Screens(Level1, "hit Head Longboard", "hit Head Ground");
		Assert.Contains("DrawTexture [439.94 24 36 36] notFallenTexture", screens[3]);
		Assert.Contains("DrawTexture [439.94 24 36 36] fallenTexture", screens[4]);
		Assert.DoesNotContain(screens[4], line => line.Contains("soundFall"));

		// move 51 0 and wait 0.1 end the run at the finish, as in each finish test; a head hit
		// after that counts no fall.
		Assert.Contains("DrawTexture [540 268 40 40] notFallenFinishedTexture", Last(Level1, "move 51 0", "wait 0.1", "hit Head Ground"));

		PlayerPrefs.SetInt("ActiveLevel", 2);
		var level2 = Last(Level1, "hit Head Ground");
		Assert.Contains("DrawTexture [439.94 24 36 36] fallenTexture", level2);
		Assert.DoesNotContain(level2, line => line.Contains("Crouch"));
	}

	[Fact]
	public void FailureEndsTheRunWithItsSoundOnceAndSkipGoesToTheNextLevel () {
		var screens = Screens("touch 20 20", Level1, "hit Body Failure", "hit Body Failure", "touch 570 290");
		Assert.Contains("sound soundFailed", screens[4]);
		Assert.Contains("Label [240 144 320 96] \"You failed!\"", screens[4]);
		Assert.Contains("Button [152 254.4 160 72] \"Menu\"", screens[4]);
		Assert.Contains("Button [320 254.4 160 72] \"Restart\"", screens[4]);
		// touch 570 290 lies in Skip, x 488 to 648 and y 254.4 to 326.4, and it loads build index
		// 2.
		Assert.Contains("Button [488 254.4 160 72] \"Skip\"", screens[4]);
		Assert.DoesNotContain("sound soundFailed", screens[5]);
		Assert.Equal("2", screens[6][0]);
	}

	[Fact]
	public void FailureIsSilentWhenMutedAndSkipOnTheLastLevelGoesToTheMenu () {
		PlayerPrefs.SetInt("ActiveLevel", 17);
		var screens = Screens(Level1, "hit Body Failure", "touch 570 290");
		Assert.DoesNotContain(screens[3], line => line.Contains("soundFailed"));
		Assert.Equal("0", screens[4][0]);
	}

	[Fact]
	public void FinishShowsTimeAndAwardsAndSavesThemForTheLevelSelect () {
		var screens = Screens("touch 20 20", Level1, "hit Body Coin1", "hit Body Coin2", "move 51 0", "wait 0.1", "touch 230 390", "touch 400 290");
		var finish = screens[7];
		Assert.Contains("sound winSound", finish);
		// The label is checked against the saved Time1 to three places, so the two must agree;
		// touch 230 390 then returns to the menu.
		Assert.Contains("Label [160 120 480 96] \"Time: " + PlayerPrefs.GetFloat("Time1").ToString("F3") + "s\"", finish);
		Assert.Contains("DrawTexture [180 268 40 40] speedFinishGoodTexture", finish);
		Assert.Contains("Label [396 268 60 40] \"2/2\" colour (1, 1, 0, 1)", finish);
		Assert.Contains("DrawTexture [540 268 40 40] notFallenFinishedTexture", finish);
		Assert.Equal("0", screens[8][0]);
		Assert.Contains("Label [240 326.4 320 96] \"Best: " + PlayerPrefs.GetFloat("Time1").ToString("F3") + "s\"", screens[9]);
		Assert.Contains("DrawTexture [276 408 40 40] speedFinishGoodTexture", screens[9]);
		Assert.Contains("DrawTexture [380 408 40 40] starTexture", screens[9]);
		Assert.Contains("DrawTexture [484 408 40 40] notFallenFinishedTexture", screens[9]);
	}

	[Fact]
	public void FinishShowsFirstRunNewRecordOrTimeAndBestAndKeepsTheBest () {
		// Settings stay between this test's three runs: the first finish saves its time, a run
		// without the wait beats it, and one with a 2 s wait shows both times and keeps the best.
		var first = Last(Level1, "wait 1", "move 51 0", "wait 0.1");
		var firstTime = PlayerPrefs.GetFloat("Time1");
		Assert.Contains("Label [160 120 480 96] \"Time: " + firstTime.ToString("F3") + "s\"", first);

		var record = Last(Level1, "move 51 0", "wait 0.1");
		var best = PlayerPrefs.GetFloat("Time1");
		Assert.True(best < firstTime);
		Assert.Contains("Label [160 120 480 96] \"New record! " + best.ToString("F3") + "s\"", record);

		var slower = Last(Level1, "wait 2", "move 51 0", "wait 0.1");
		Assert.Equal(best, PlayerPrefs.GetFloat("Time1"));
		Assert.Contains(slower, line => line.StartsWith("Label [160 120 480 96] \"Time: 2.") && line.EndsWith("s\\nBest: " + best.ToString("F3") + "s\""));
	}

	[Fact]
	public void FinishSlowWithACoinLeftAfterAFallSavesNoAward () {
		// A slow finish with one coin of two and a fall saves Time1 but none of the award keys the
		// level select looks for.
		var finish = Last(Level1, "hit Body Coin1", "hit Head Ground", "wait 6", "move 51 0", "wait 0.1");
		Assert.Contains("DrawTexture [180 268 40 40] speedFinishTexture", finish);
		Assert.Contains(finish, line => line.StartsWith("Label [200 268 100 40] \"+0."));
		Assert.Contains("Label [396 268 60 40] \"1/2\"", finish);
		Assert.Contains("DrawTexture [540 268 40 40] fallenTexture", finish);
		Assert.True(PlayerPrefs.HasKey("Time1"));
		Assert.False(PlayerPrefs.HasKey("Fast1") || PlayerPrefs.HasKey("Coin1") || PlayerPrefs.HasKey("Fall1"));
	}

	[Fact]
	public void NextSavesAndLoadsTheNextLevelAndAfterTheLastTheMenu () {
		Assert.Equal("2", Last(Level1, "move 51 0", "wait 0.1", "touch 570 390")[0]);
		Assert.Equal(2, PlayerPrefs.GetInt("ActiveLevel"));

		PlayerPrefs.SetInt("ActiveLevel", 17);
		Assert.Equal("0", Last(Level1, "move 51 0", "wait 0.1", "touch 570 390")[0]);
	}

	[Fact]
	public void RestartSpawnsANewPlayerClearsTheRunAndPutsCoinsAndBoardBack () {
		// touch 700 126 hits Restart [660.8 108 76.8 36]. The board comes back as a prefab copy at
		// the respawn point (0, 1.2, -5), and the first Longboard is gone.
		var screens = Screens(Level1, "wait 0.5", "hit Body Coin1", "hit Head Ground", "move 3 1", "touch 700 126", "show");
		var show = screens[8];
		Assert.Contains(show, line => line.StartsWith("Body (0, 3, -5) z 0"));
		Assert.Contains("Coin1 (10, 2, -5) z 0 torque (0, 0, 0)", show);
		Assert.Contains("Longboard(Clone) (0, 1.2, -5) z 0 torque (0, 0, 0)", show);
		Assert.DoesNotContain(show, line => line.StartsWith("Longboard ("));
		Assert.Contains("Label [323.2 24 53.76 36] \"0.0 s\"", show);
		Assert.Contains("Label [396.93 24 30.72 36] \"0/2\"", show);
		Assert.Contains("DrawTexture [439.94 24 36 36] notFallenTexture", show);

		Assert.Contains("Label [323.2 24 53.76 36] \"0.0 s\"", Last(Level1, "move 51 0", "wait 0.1", "touch 400 390"));
		Assert.Contains("Label [323.2 24 53.76 36] \"0.0 s\"", Last(Level1, "hit Body Failure", "touch 400 290"));
	}
}
