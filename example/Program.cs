// Does the engine's part for the scripts in src/: builds the scenes that they imply, runs the
// frames on the engine stand-in, feeds typed commands in as the touch screen, tilt and keys, and
// prints what the GUI draws. Textures are blank placeholders named after their fields.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Program {
	const float step = 1 / 60f;

	public static void Main () {
		Run(Console.In, Console.Out);
	}

	public static void Run (TextReader input, TextWriter output) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Screen.width = 800;
		Screen.height = 480;
		// Build index 0 is the menu, 1 to 17 the levels.
		Engine.scenes = new Action[18];
		Engine.scenes[0] = Menu;
		for (int i = 1; i < Engine.scenes.Length; i++)
			Engine.scenes[i] = Level;
		Engine.quit = false;
		Engine.LoadLevel(0);
		Frames(1);
		Print(output, false);
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null) {
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			// One more frame, with no input, shows what the command did; show lists the scene as it is.
			if (!Command(words))
				output.WriteLine("can't do: " + line);
			else if (words[0] != "show")
				Frames(1);
			Print(output, words[0] == "show");
		}
	}

	// False for a command that isn't known, lacks its numbers or names no object in the scene.
	static bool Command (string[] words) {
		float number;
		for (int i = 1; i < words.Length; i++)
			if (words[0] != "hit" && !float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
				return false;
		switch (words[0]) {
		case "touch" when words.Length > 2:
			// GUI points count from the top left, touches from the bottom left.
			float x = Number(words[1]), y = Number(words[2]);
			Input.touches = new[] { new Touch { position = new Vector2(x, Screen.height - y) } };
			GUI.tap = new Vector2(x, y);
			Frames(words.Length > 3 ? (int) Number(words[3]) : 1);
			Input.touches = new Touch[0];
			break;
		case "tilt" when words.Length > 1:
			Input.acceleration = new Vector3(0, Number(words[1]), 0);
			break;
		case "escape":
			Input.keys.Add(KeyCode.Escape);
			Frames(words.Length > 1 ? (int) Number(words[1]) : 1);
			Input.keys.Clear();
			break;
		case "wait" when words.Length > 1:
			Frames((int) Math.Round(Number(words[1]) / step));
			break;
		case "hit" when words.Length > 2 && GameObject.Find(words[1]) && GameObject.Find(words[2]):
			Engine.Collide(GameObject.Find(words[1]), GameObject.Find(words[2]));
			break;
		case "move" when words.Length > 2:
			// The rolling board carries every part of the player.
			var by = new Vector3(Number(words[1]), Number(words[2]), 0);
			foreach (var go in Engine.objects) {
				var root = go.transform;
				while (root.parent != null)
					root = root.parent;
				if (root.gameObject.name == "Player(Clone)")
					go.transform.position = go.transform.position + by;
			}
			break;
		case "turn" when words.Length > 1 && GameObject.Find("Body"):
			var body = GameObject.Find("Body").transform;
			var euler = body.eulerAngles;
			euler.z = Number(words[1]);
			body.eulerAngles = euler;
			break;
		case "show":
			break;
		default:
			return false;
		}
		return true;
	}

	static void Frames (int count) {
		for (int i = 0; i < count && !Engine.quit; i++)
			Engine.Frame(step);
	}

	// The screen that the last frame drew, and with show the scene's objects.
	static void Print (TextWriter output, bool show) {
		output.WriteLine("== level " + Application.loadedLevel);
		foreach (var item in GUI.drawn) {
			var rect = "[" + Format(item.rect.x) + " " + Format(item.rect.y) + " " + Format(item.rect.width) + " " + Format(item.rect.height) + "] ";
			var text = item.kind == "DrawTexture" ? item.text : "\"" + item.text.Replace("\n", "\\n") + "\"";
			var colour = item.color.Equals(Color.white) ? "" : " colour (" + item.color.r + ", " + item.color.g + ", " + item.color.b + ", " + item.color.a + ")";
			output.WriteLine(item.kind + " " + rect + text + colour);
		}
		foreach (var sound in AudioSource.played)
			output.WriteLine("sound " + sound);
		AudioSource.played.Clear();
		if (show)
			foreach (var go in Engine.objects) {
				var text = go.name + " " + Format(go.transform.position) + " z " + Format(go.transform.eulerAngles.z);
				var hinge = go.GetComponent(typeof(HingeJoint)) as HingeJoint;
				if (hinge)
					text += " target " + Format(hinge.spring.targetPosition);
				var rigidbody = go.GetComponent(typeof(Rigidbody)) as Rigidbody;
				if (rigidbody)
					text += " torque " + Format(rigidbody.lastTorque);
				output.WriteLine(text);
			}
		if (Engine.quit)
			output.WriteLine("quit");
	}

	static float Number (string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static string Format (float number) {
		// Adding 0 makes a rounded -0 print as 0.
		return (Math.Round(number, 2) + 0).ToString("0.##");
	}

	static string Format (Vector3 vector) {
		return "(" + Format(vector.x) + ", " + Format(vector.y) + ", " + Format(vector.z) + ")";
	}

	static void Menu () {
		var menu = (MenuScript) Make("Menu", 0, 0, 0, typeof(MenuScript), typeof(SoundPlayer)).GetComponent(typeof(MenuScript));
		menu.screenshots = new Texture[Engine.scenes.Length - 1];
		for (int i = 0; i < menu.screenshots.Length; i++)
			menu.screenshots[i] = new Texture { name = "screenshot" + (i + 1) };
	}

	static void Level () {
		Make("Ground", 0, 0, -5);
		var camera = Make("PlayerCameraPrefab", 0, 2, -10, typeof(Rigidbody), typeof(PlayerSuperscript), typeof(CameraTilt), typeof(SoundPlayer));
		((PlayerSuperscript) camera.GetComponent(typeof(PlayerSuperscript))).playerPrefab = Player();
		Make("Coin1", 10, 2, -5, typeof(CoinScript));
		Make("Coin2", 20, 2, -5, typeof(CoinScript));
		Make("Failure", 30, 1, -5, typeof(FailureScript));
		Make("Finish", 50, 0, -5, typeof(FinishlineScript));
		var respawn = (LongboardRespawn) Make("LongboardRespawn", 0, 1.2f, -5, typeof(LongboardRespawn)).GetComponent(typeof(LongboardRespawn));
		respawn.longboard = Make("Longboard", 5, 0.2f, -5, typeof(Rigidbody));
		respawn.longboardPrefab = Engine.Prefab(Make("Longboard", 0, 0, 0, typeof(Rigidbody)));
		((CameraFollow) Make("Background", 0, 2, 20, typeof(CameraFollow)).GetComponent(typeof(CameraFollow))).followObject = camera;
		Make("TestAcceler", 0, 5, 0, typeof(TestAcceler));
	}

	// The player prefab, built at the origin: a Body, a Head, and the jointed limbs of each side.
	static GameObject Player () {
		var root = Make("Player", 0, 0, 0);
		Make("Body", 0, 1, 0, typeof(Rigidbody), typeof(EasyMode), typeof(KeepRotPos), typeof(FallGuide)).transform.parent = root.transform;
		Make("Head", 0, 1.8f, 0, typeof(Rigidbody), typeof(TouchGround)).transform.parent = root.transform;
		foreach (var right in new[] { true, false }) {
			Limb(root, right, "UpperArm", 1.4f, -90, 90);
			Limb(root, right, "LowerArm", 1.1f, 0, 120);
			Limb(root, right, "Thigh", 0.7f, -60, 60);
			Limb(root, right, "LowerLeg", 0.35f, -120, 0);
			Limb(root, right, "Foot", 0.05f, -30, 30);
		}
		return Engine.Prefab(root);
	}

	static void Limb (GameObject root, bool right, string part, float y, float min, float max) {
		var go = Make(part + (right ? "R" : "L"), right ? 0.2f : -0.2f, y, 0, typeof(HingeJoint), typeof(JointMotorControl));
		go.transform.parent = root.transform;
		((HingeJoint) go.GetComponent(typeof(HingeJoint))).limits = new JointLimits { min = min, max = max };
		var motor = go.GetComponent(typeof(JointMotorControl));
		typeof(JointMotorControl).GetField("isRight").SetValue(motor, right);
		typeof(JointMotorControl).GetField("is" + part).SetValue(motor, true);
	}

	// An object with its components (and those they require); their textures, skins and sounds
	// are set as the inspector would, each sound an AudioSource named after its field.
	static GameObject Make (string name, float x, float y, float z, params Type[] types) {
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		foreach (var type in types) {
			var component = go.AddComponent(type);
			foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				object value = null;
				if (field.FieldType == typeof(Texture))
					value = new Texture { name = field.Name };
				else if (field.FieldType == typeof(GUISkin))
					value = new GUISkin { name = field.Name };
				else if (field.FieldType == typeof(AudioSource)) {
					value = go.AddComponent(typeof(AudioSource));
					((AudioSource) value).name = field.Name;
				}
				if (value != null)
					field.SetValue(component, value);
			}
		}
		return go;
	}
}
