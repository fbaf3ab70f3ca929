// Stands in for Unity's rendering and media types, which hold their values and draw nothing: Texture, Texture2D,
// Sprite, Material, Renderer, Camera, GUITexture, GUI, GUIUtility, GUIStyle, GUISkin, ParticleSystem, AudioClip,
// AudioSource, AnimationClip, Animator (parameters only, with SendOnTrigger for the missing clips' events).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public byte[] bytes;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		// Keeps the bytes; a PNG's size is read from its header.
		public bool LoadImage(byte[] data)
		{
			bytes = data;
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return data != null && data.Length > 0;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
			new Sprite { texture = texture, name = texture?.name ?? "" };
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		public Material material { get => materials.Length > 0 ? materials[0] : null; set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5;
		public bool orthographic;
		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (var g in Engine.AllObjects())
					if (g.tag == "MainCamera" && g.activeInHierarchy) { var c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
				return null;
			}
		}
		float Aspect => (float)Screen.width / Screen.height;
		// View-space direction through a screen point, at depth 1.
		Vector3 ViewDir(Vector3 s)
		{
			float ty = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3((s.x / Screen.width * 2 - 1) * ty * Aspect, (s.y / Screen.height * 2 - 1) * ty, 1);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			if (orthographic)
				return transform.TransformPoint(new Vector3((s.x / Screen.width * 2 - 1) * orthographicSize * Aspect, (s.y / Screen.height * 2 - 1) * orthographicSize, s.z));
			return transform.position + transform.rotation * (ViewDir(s) * s.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float ty = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			if (orthographic) return new Vector3((v.x / (orthographicSize * Aspect) + 1) / 2 * Screen.width, (v.y / orthographicSize + 1) / 2 * Screen.height, v.z);
			if (Math.Abs(v.z) < 1e-6f) return new Vector3(0, 0, 0);
			return new Vector3((v.x / v.z / (ty * Aspect) + 1) / 2 * Screen.width, (v.y / v.z / ty + 1) / 2 * Screen.height, v.z);
		}
		public Ray ScreenPointToRay(Vector3 s) => orthographic
			? new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), transform.forward)
			: new Ray(transform.position, transform.rotation * ViewDir(s));
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		// Unity's rule: the object's position is a viewport point, the inset is added in pixels (scaled by the
		// object's scale as a share of the screen).
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			float w = s.x * Screen.width + pixelInset.width, h = s.y * Screen.height + pixelInset.height;
			float x = p.x * Screen.width - s.x * Screen.width / 2 + pixelInset.x, y = p.y * Screen.height - s.y * Screen.height / 2 + pixelInset.y;
			return new Rect(x, y, w, h);
		}
	}

	public class GUIStyleState { public Color textColor = Color.black; }
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}
	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	// Immediate-mode GUI: nothing is drawn. The texts of the buttons drawn in the last OnGUI are kept, and a button
	// pressed by its text (Press) answers true when the next OnGUI draws it.
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin = new GUISkin();
		public static readonly List<string> buttons = new List<string>();
		internal static string pressed;
		public static void Press(string text) => pressed = text;
		public static bool Button(Rect r, string text) { buttons.Add(text); return text == pressed; }
		public static void DrawTexture(Rect r, Texture t) { }
	}
	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			var t = Matrix4x4.TRS(new Vector3(pivot.x, pivot.y, 0), Quaternion.identity, Vector3.one);
			var b = Matrix4x4.TRS(new Vector3(-pivot.x, -pivot.y, 0), Quaternion.identity, Vector3.one);
			GUI.matrix = t * Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 0, angle), Vector3.one) * b * GUI.matrix;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public class AnimationClip : Object
	{
		public float length = 1;
	}

	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public float length => frequency > 0 ? (float)samples / frequency : 0;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
	}

	// Plays its clip for the clip's length (unscaled simulated time), silently.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		double startedAt = -1;
		public bool isPlaying => startedAt >= 0 && clip != null && (loop || Engine.unscaledTime - startedAt < clip.length);
		public void Play() => startedAt = Engine.unscaledTime;
		public void Stop() => startedAt = -1;
	}

	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public struct AnimatorStateInfo
	{
		public int shortNameHash;
		public float length;
		public bool IsName(string name) => Animator.StringToHash(name) == shortNameHash;
	}

	public class Animator : Behaviour
	{
		Dictionary<int, object> parameters = new Dictionary<int, object>();
		List<(string trigger, string message, float delay)> events = new List<(string, string, float)>();

		public static int StringToHash(string name)
		{
			unchecked { int h = (int)2166136261; foreach (char c in name) h = (h ^ c) * 16777619; return h; }
		}

		// The missing clips' animation events: when the trigger is set (or the bool turns on, as the soft tackle's
		// does), the message is sent to this object after the delay in simulated seconds.
		public void SendOnTrigger(string trigger, string message, float delay) => events.Add((trigger, message, delay));

		T Get<T>(int id) => parameters.TryGetValue(id, out var v) && v is T t ? t : default;
		public void SetTrigger(string name)
		{
			parameters[StringToHash(name)] = true;
			Fire(name);
		}
		void Fire(string name)
		{
			foreach (var e in events)
				if (e.trigger == name) { var m = e.message; Engine.After(e.delay, true, this, () => { if (gameObject.activeInHierarchy) gameObject.SendMessage(m, null, SendMessageOptions.DontRequireReceiver); }); }
		}
		public void SetBool(string name, bool v) { bool was = GetBool(name); parameters[StringToHash(name)] = v; if (v && !was) Fire(name); }
		public bool GetBool(string name) => Get<bool>(StringToHash(name));
		public void SetFloat(string name, float v) => parameters[StringToHash(name)] = v;
		public float GetFloat(string name) => Get<float>(StringToHash(name));
		public void SetInteger(string name, int v) => parameters[StringToHash(name)] = v;
		public bool IsInTransition(int layer) => false;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { length = 1 };
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) => new AnimatorStateInfo();
		public void SetLookAtWeight(float weight, float body, float head = 1, float eyes = 0, float clamp = 0.5f) { }
		public void SetLookAtPosition(Vector3 p) { }
		public void SetIKPositionWeight(AvatarIKGoal goal, float w) { }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 p) { }
	}
}
