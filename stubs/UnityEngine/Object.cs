// Stand-in for the Unity engine: objects, components and the scene hierarchy, written from what
// the scripts in src/ call. Not Unity's code; nothing is rendered or simulated.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public string name;
	internal bool destroyed;

	// As in Unity, a null or destroyed object counts as false.
	public static implicit operator bool (Object obj) {
		return obj != null && !obj.destroyed;
	}

	// Copies a GameObject with its children and components. Public fields are copied, and those
	// that point inside the original point at the copy. The root goes to position and rotation,
	// the children keep their offsets from it.
	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
		var source = ((GameObject) original).transform;
		var copies = new Dictionary<Object, Object>();
		var copy = Copy(source, null, position - source.position, copies);
		foreach (var pair in copies) {
			if (!(pair.Key is Component) || pair.Key is Transform)
				continue;
			for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					var value = field.GetValue(pair.Key);
					field.SetValue(pair.Value, value is Object && copies.ContainsKey((Object) value) ? copies[(Object) value] : value);
				}
		}
		copy.name = source.gameObject.name + "(Clone)";
		copy.transform.rotation = rotation;
		Engine.Wake();
		return copy;
	}

	static GameObject Copy (Transform from, Transform parent, Vector3 offset, Dictionary<Object, Object> copies) {
		var go = new GameObject(from.gameObject.name);
		copies[from.gameObject] = go;
		copies[from] = go.transform;
		go.transform.parent = parent;
		go.transform.position = from.position + offset;
		go.transform.eulerAngles = from.eulerAngles;
		foreach (var component in from.gameObject.components)
			if (!(component is Transform))
				copies[component] = go.Add(component.GetType());
		foreach (var child in from.children)
			Copy(child, go.transform, offset, copies);
		return go;
	}

	// Takes a GameObject and its children out of the scene at once.
	public static void Destroy (Object obj) {
		obj.destroyed = true;
		var go = obj as GameObject;
		if (go == null)
			return;
		foreach (var component in go.components)
			component.destroyed = true;
		foreach (var child in go.transform.children)
			Destroy(child.gameObject);
		Engine.objects.Remove(go);
	}
}

public class GameObject : Object {
	public Transform transform;
	internal List<Component> components = new List<Component>();

	// A new GameObject is in the scene, as in Unity.
	public GameObject (string name) {
		this.name = name;
		transform = (Transform) Add(typeof(Transform));
		Engine.objects.Add(this);
	}

	public GameObject gameObject {
		get { return this; }
	}

	public Component GetComponent (Type type) {
		return components.Find(type.IsInstanceOfType);
	}

	public static GameObject Find (string name) {
		return Engine.objects.Find(go => go.name == name);
	}

	// For the host: adds a component, and first those that it requires and that are missing.
	public Component AddComponent (Type type) {
		foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (GetComponent(required.type) == null)
				AddComponent(required.type);
		return Add(type);
	}

	internal Component Add (Type type) {
		var component = (Component) Activator.CreateInstance(type);
		component.name = name;
		component.gameObject = this;
		components.Add(component);
		return component;
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	internal bool awake, started;

	public Transform transform {
		get { return gameObject.transform; }
	}

	public Rigidbody rigidbody {
		get { return GetComponent(typeof(Rigidbody)) as Rigidbody; }
	}

	public HingeJoint hingeJoint {
		get { return GetComponent(typeof(HingeJoint)) as HingeJoint; }
	}

	public Component GetComponent (Type type) {
		return gameObject.GetComponent(type);
	}

	public Component GetComponent (string type) {
		return gameObject.components.Find(component => component.GetType().Name == type);
	}
}

public class MonoBehaviour : Component {
	// Unity's log; here the standard error.
	public static void print (object message) {
		Console.Error.WriteLine(message);
	}
}

// Positions are kept in world space; nothing moves a child when its parent moves.
public class Transform : Component {
	public Vector3 position;
	Vector3 euler;
	Transform parentTransform;
	internal List<Transform> children = new List<Transform>();

	// Read back within 0..360, as Unity gives them.
	public Vector3 eulerAngles {
		get { return euler; }
		set { euler = new Vector3(Degrees(value.x), Degrees(value.y), Degrees(value.z)); }
	}

	static float Degrees (float angle) {
		angle %= 360;
		return angle < 0 ? angle + 360 : angle;
	}

	public Quaternion rotation {
		get { return new Quaternion { eulerAngles = euler }; }
		set { eulerAngles = value.eulerAngles; }
	}

	public Transform parent {
		get { return parentTransform; }
		set {
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}
	}

	public Transform Find (string childName) {
		return children.Find(child => child.gameObject.name == childName);
	}
}

}
