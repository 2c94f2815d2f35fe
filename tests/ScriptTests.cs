using System;
using UnityEngine;
using Xunit;

// The scripts share statics, as they do in Unity, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The rules that play rests on, through the scripts and the stand-in's frame step.
public class ScriptTests {
	const float step = 1 / 60f;

	// A scene of one object with these components, loaded and awake.
	static GameObject Scene (params Type[] types) {
		GameObject go = null;
		Screen.width = 800;
		Screen.height = 480;
		Engine.scenes = new Action[] { () => {
			go = new GameObject("Test");
			foreach (var type in types)
				go.AddComponent(type);
		} };
		Engine.LoadLevel(0);
		return go;
	}

	static void Frames (int count) {
		for (int i = 0; i < count; i++)
			Engine.Frame(step);
	}

	static void Touch (float x, float y) {
		Input.touches = new[] { new Touch { position = new Vector2(x, y) } };
		Frames(1);
		Input.touches = new Touch[0];
	}

	[Fact]
	public void TouchInLeftBoxMapsToStickShapedByFixInputFromPointTwoSeconds () {
		Scene(typeof(TouchInput));
		TouchInput.isActive = true;
		TouchInput.jWidth = 192;
		TouchInput.leftJStartX = 24;
		TouchInput.leftJStartY = 144;
		TouchInput.leftJEndX = 216;
		TouchInput.leftJEndY = 336;
		TouchInput.leftX = TouchInput.leftY = 0;

		Touch(216, 336);
		Assert.Equal(0, TouchInput.leftX);

		Frames(12);
		// The box's top right corner is (1, 1), which FixInput makes (0.5, 0.5).
		Touch(216, 336);
		Assert.Equal(0.5f, TouchInput.leftX, 3);
		Assert.Equal(0.5f, TouchInput.leftY, 3);
		// (1, 0) stays.
		Touch(216, 240);
		Assert.Equal(1, TouchInput.leftX, 3);
		Assert.Equal(0, TouchInput.leftY, 3);

		TouchInput.isActive = false;
		Touch(120, 240);
		Assert.Equal(1, TouchInput.leftX, 3);
	}

	[Fact]
	public void HoldAngleMapsOntoHingeLimitsAndTargetMovesThirtyPercentAStep () {
		var go = Scene(typeof(HingeJoint), typeof(JointMotorControl));
		var hinge = (HingeJoint) go.GetComponent(typeof(HingeJoint));
		hinge.limits = new JointLimits { min = -30, max = 60 };
		var motor = (JointMotorControl) go.GetComponent(typeof(JointMotorControl));
		Frames(1);

		motor.HoldAngle(0);
		Frames(1);
		Assert.Equal(4.5f, hinge.spring.targetPosition, 3);
		Frames(1);
		Assert.Equal(7.65f, hinge.spring.targetPosition, 3);

		// Past the limits it is clamped.
		motor.HoldAngle(3);
		Frames(1);
		Assert.Equal(7.65f + (60 - 7.65f) * 0.3f, hinge.spring.targetPosition, 3);
		motor.HoldAngle(-3);
		Frames(1);
		Assert.Equal(23.355f + (-30 - 23.355f) * 0.3f, hinge.spring.targetPosition, 3);
	}

	[Fact]
	public void ControlLayoutOnAn800By480ScreenAtTheDefaultDpi () {
		var player = (PlayerSuperscript) Scene(typeof(PlayerSuperscript)).GetComponent(typeof(PlayerSuperscript));
		player.CalculateGUI();
		player.MapInput();

		Assert.Equal(192, TouchInput.jWidth, 3);
		Assert.Equal(24, TouchInput.leftJStartX, 3);
		Assert.Equal(216, TouchInput.leftJEndX, 3);
		Assert.Equal(144, TouchInput.leftJStartY, 3);
		Assert.Equal(336, TouchInput.leftJEndY, 3);
		Assert.Equal(584, TouchInput.rightJStartX, 3);
		Assert.Equal(776, TouchInput.rightJEndX, 3);
	}
}
