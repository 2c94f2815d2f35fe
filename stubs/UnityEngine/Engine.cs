// Stand-in for the Unity engine: the frame loop, time, input, screen, GUI, saved settings and
// level loading, written from what the scripts in src/ call. Not Unity's code. The host program
// drives it: it hands in one scene builder per build index, the input and the collisions, steps
// the frames and reads back what the GUI drew.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
	// One builder per build index; each makes its scene's objects in code.
	public static Action[] scenes = new Action[0];
	public static List<GameObject> objects = new List<GameObject>();
	public static bool quit;
	internal static int nextLevel = -1;

	// The scene's objects go, statics stay, and the builder makes the next scene.
	public static void LoadLevel (int index) {
		foreach (var go in objects.ToArray())
			Object.Destroy(go);
		Application.loadedLevel = index;
		Time.levelStart = Time.time;
		scenes[index]();
		Wake();
	}

	// Keeps an object and its children out of the scene until it is instantiated.
	public static GameObject Prefab (GameObject go) {
		objects.Remove(go);
		foreach (var child in go.transform.children)
			Prefab(child.gameObject);
		return go;
	}

	// One frame, with one fixed step; a level loaded during it takes effect after it.
	public static void Frame (float deltaTime) {
		Time.time += deltaTime;
		Wake();
		foreach (var component in Components())
			if (!component.started) {
				component.started = true;
				Call(component, "Start");
			}
		GUI.drawn.Clear();
		foreach (var method in new[] { "FixedUpdate", "Update", "LateUpdate", "OnGUI" })
			foreach (var component in Components())
				if (component.started)
					Call(component, method);
		GUI.tap = null;
		Input.heldLastFrame = new List<KeyCode>(Input.keys);
		if (nextLevel >= 0) {
			var index = nextLevel;
			nextLevel = -1;
			LoadLevel(index);
		}
	}

	// Two objects collide; each hears of the other's Rigidbody, none for a static one.
	public static void Collide (GameObject a, GameObject b) {
		foreach (var component in a.components.ToArray())
			Call(component, "OnCollisionEnter", new Collision { rigidbody = b.GetComponent(typeof(Rigidbody)) as Rigidbody });
		foreach (var component in b.components.ToArray())
			Call(component, "OnCollisionEnter", new Collision { rigidbody = a.GetComponent(typeof(Rigidbody)) as Rigidbody });
	}

	internal static void Wake () {
		foreach (var component in Components())
			if (!component.awake) {
				component.awake = true;
				Call(component, "Awake");
			}
	}

	static List<Component> Components () {
		var all = new List<Component>();
		foreach (var go in objects)
			all.AddRange(go.components);
		return all;
	}

	// Messages are found by name, private ones too, as Unity does.
	static void Call (Component component, string method, params object[] args) {
		var found = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (found != null && !component.destroyed)
			found.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
	}
}

public static class Application {
	public static int loadedLevel { get; internal set; }

	public static int levelCount {
		get { return Engine.scenes.Length; }
	}

	public static void LoadLevel (int index) {
		Engine.nextLevel = index;
	}

	public static void Quit () {
		Engine.quit = true;
	}
}

public static class Time {
	static Stopwatch clock = Stopwatch.StartNew();
	internal static float levelStart;

	public static float time { get; internal set; }

	public static float timeSinceLevelLoad {
		get { return time - levelStart; }
	}

	public static float realtimeSinceStartup {
		get { return (float) clock.Elapsed.TotalSeconds; }
	}
}

public static class Screen {
	public static int width, height;
}

// Set by the host: the fingers on the screen (y from the bottom), the tilt and the keys held.
// A key is down in the frame that finds it held and the last frame did not.
public static class Input {
	public static Touch[] touches = new Touch[0];
	public static Vector3 acceleration;
	public static List<KeyCode> keys = new List<KeyCode>();
	internal static List<KeyCode> heldLastFrame = new List<KeyCode>();

	public static bool GetKey (KeyCode key) {
		return keys.Contains(key);
	}

	public static bool GetKeyDown (KeyCode key) {
		return keys.Contains(key) && !heldLastFrame.Contains(key);
	}
}

// Kept in memory only.
public static class PlayerPrefs {
	static Dictionary<string, object> prefs = new Dictionary<string, object>();

	public static int GetInt (string key, int defaultValue = 0) {
		object value;
		return prefs.TryGetValue(key, out value) && value is int ? (int) value : defaultValue;
	}

	public static float GetFloat (string key, float defaultValue = 0) {
		object value;
		return prefs.TryGetValue(key, out value) && value is float ? (float) value : defaultValue;
	}

	public static void SetInt (string key, int value) {
		prefs[key] = value;
	}

	public static void SetFloat (string key, float value) {
		prefs[key] = value;
	}

	public static bool HasKey (string key) {
		return prefs.ContainsKey(key);
	}

	public static void DeleteAll () {
		prefs.Clear();
	}

	public static void Save () {}
}

// Draws nothing: it keeps what each frame drew for the host. A Button is pressed when the
// frame's tap lies in it; the first such Button takes the tap.
public static class GUI {
	public class Item {
		public string kind, text;
		public Rect rect;
		public Color color;
	}

	public static GUISkin skin;
	public static Color contentColor = Color.white;
	public static List<Item> drawn = new List<Item>();
	public static Vector2? tap;

	public static void Box (Rect position, string text) {
		Draw("Box", position, text);
	}

	public static void Label (Rect position, string text) {
		Draw("Label", position, text);
	}

	public static void DrawTexture (Rect position, Texture image) {
		Draw("DrawTexture", position, image.name);
	}

	public static bool Button (Rect position, string text) {
		Draw("Button", position, text);
		if (tap == null || !position.Contains(tap.Value))
			return false;
		tap = null;
		return true;
	}

	static void Draw (string kind, Rect position, string text) {
		drawn.Add(new Item { kind = kind, rect = position, text = text, color = contentColor });
	}
}

}
