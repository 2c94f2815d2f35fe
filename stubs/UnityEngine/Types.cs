// Stand-in for the Unity engine: values, physics, audio and asset types, written from what the
// scripts in src/ call. Not Unity's code; physics and audio are plain: nothing moves or sounds.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;

	public Vector2 (float x, float y) {
		this.x = x;
		this.y = y;
	}
}

public struct Vector3 {
	public float x, y, z;

	public Vector3 (float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 operator + (Vector3 a, Vector3 b) {
		return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public static Vector3 operator - (Vector3 a, Vector3 b) {
		return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public static Vector3 operator * (float d, Vector3 a) {
		return new Vector3(d * a.x, d * a.y, d * a.z);
	}
}

// A rotation, kept here as its Euler angles.
public struct Quaternion {
	public Vector3 eulerAngles;
}

public struct Rect {
	public float x, y, width, height;

	public Rect (float x, float y, float width, float height) {
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}

	public bool Contains (Vector2 point) {
		return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}
}

public struct Color {
	public float r, g, b, a;

	public Color (float r, float g, float b, float a) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	public static Color white = new Color(1, 1, 1, 1);
	public static Color yellow = new Color(1, 1, 0, 1);
}

public static class Mathf {
	public static float Sin (float f) { return (float) Math.Sin(f); }
	public static float Cos (float f) { return (float) Math.Cos(f); }
	public static float Atan2 (float y, float x) { return (float) Math.Atan2(y, x); }
	public static float Sqrt (float f) { return (float) Math.Sqrt(f); }
	public static float Pow (float f, float p) { return (float) Math.Pow(f, p); }
	public static float Abs (float f) { return Math.Abs(f); }
	public static float Max (float a, float b) { return Math.Max(a, b); }
}

[Flags]
public enum RigidbodyConstraints { FreezePosition = 1, FreezeRotation = 2 }

public class Rigidbody : Component {
	public RigidbodyConstraints constraints;
	public bool useGravity = true;
	// The torque last applied, for the host to show.
	public Vector3 lastTorque;

	public void AddTorque (Vector3 torque) {
		lastTorque = torque;
	}
}

public struct JointSpring {
	public float spring, damper, targetPosition;
}

public struct JointLimits {
	public float min, max;
}

public class HingeJoint : Component {
	public JointSpring spring;
	public JointLimits limits;
}

public class Collision {
	public Rigidbody rigidbody;
}

public class AudioSource : Component {
	public bool mute;
	// What played since the host last cleared it: the source's name, marked when muted.
	public static List<string> played = new List<string>();

	public void Play () {
		played.Add(mute ? name + " (muted)" : name);
	}
}

public class Texture : Object {}

public class GUISkin : Object {}

public enum KeyCode { Escape }

public struct Touch {
	public Vector2 position;
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute {
	public Type type;

	public RequireComponent (Type type) {
		this.type = type;
	}
}

public class HideInInspector : Attribute {}

}
