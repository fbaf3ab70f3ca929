using UnityEngine;
using System;
using System.Reflection;

/// <summary>
/// Builds scene layouts in code, as the editor would have saved them: objects found or made by path, and
/// components whose unset object fields are filled with named children and blank placeholder art.
/// </summary>
public static class Layout {

	/// <summary>
	/// Finds or creates "a/b/c" from the scene root; each missing part is a new active object under the one before.
	/// </summary>
	public static GameObject Path(string path) {
		string[] parts = path.Split('/');
		Transform current = null;
		foreach(GameObject root in Engine.AllObjects()) {
			if(root.transform.parent == null && root.name == parts[0]) {
				current = root.transform;
				break;
			}
		}
		if(current == null) {
			current = new GameObject(parts[0]).transform;
		}
		for(int i = 1; i < parts.Length; i++) {
			Transform next = current.Find(parts[i]);
			if(next == null) {
				next = new GameObject(parts[i]).transform;
				next.SetParent(current, false);
			}
			current = next;
		}
		return current.gameObject;
	}

	/// <summary>
	/// Adds T to the object at path and fills every unset serialized field of an object type: a child named after
	/// the field (with the component the field wants), a blank asset named after the field, or an empty array.
	/// </summary>
	public static T Add<T>(string path) where T : Component {
		GameObject go = Path(path);
		T component = go.AddComponent<T>();
		for(Type t = typeof(T); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType) {
			foreach(FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if(field.IsInitOnly || !(field.IsPublic || field.GetCustomAttribute<SerializeField>() != null)) {
					continue;
				}
				object current = field.GetValue(component);
				if(current is UnityEngine.Object ? (UnityEngine.Object)current != null : current != null) {
					continue;
				}
				object value = Make(field.FieldType, field.Name, go);
				if(value != null) {
					field.SetValue(component, value);
				}
			}
		}
		return component;
	}

	static object Make(Type type, string name, GameObject owner) {
		if(type.IsArray) {
			return IsObjectType(type.GetElementType()) ? Array.CreateInstance(type.GetElementType(), 0) : null;
		}
		object asset = Placeholder(type, name);
		if(asset != null) {
			return asset;
		}
		if(type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) {
			GameObject child = new GameObject(name);
			child.transform.SetParent(owner.transform, false);
			if(type == typeof(GameObject)) {
				return child;
			}
			return type == typeof(Transform) ? child.transform : child.AddComponent(type);
		}
		return null;
	}

	static bool IsObjectType(Type type) {
		return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || Placeholder(type, null) != null;
	}

	/// <summary>
	/// A blank art asset of the wanted type named after the field (or null for other types).
	/// </summary>
	public static UnityEngine.Object Placeholder(Type type, string name) {
		UnityEngine.Object asset = null;
		if(type == typeof(Texture) || type == typeof(Texture2D)) {
			asset = new Texture2D(1, 1);
		}
		else if(type == typeof(Sprite)) {
			Texture2D texture = new Texture2D(1, 1);
			texture.name = name;
			asset = Sprite.Create(texture, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
		}
		else if(type == typeof(AudioClip)) {
			asset = AudioClip.Create(name, 44100, 1, 44100, false);
		}
		else if(type == typeof(Material)) {
			asset = new Material();
		}
		else if(type == typeof(AnimationClip)) {
			asset = new AnimationClip();
		}
		if(asset != null) {
			asset.name = name;
		}
		return asset;
	}
}
