// Stands in for the HOTween tweening plug-in (Holoville.HOTween): HOTween.To moves the named
// properties or fields of a target to their end values over a duration, on the engine's frames.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>
	/// HOTween offers many more ease types; only these two exist here.
	/// </summary>
	public enum EaseType { EaseInSine, EaseInOutSine }

	public class TweenParms
	{
		internal List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType ease = EaseType.EaseInOutSine;

		public TweenParms Prop(string name, object endValue) { props.Add(new KeyValuePair<string, object>(name, endValue)); return this; }
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
	}

	public class Tweener
	{
		internal object target;
		internal float duration, elapsed;
		internal EaseType ease;
		internal List<Action<float>> setters = new List<Action<float>>();
		public bool isComplete { get { return elapsed >= duration; } }
	}

	public static class HOTween
	{
		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Tweener t = new Tweener { target = target, duration = duration, ease = parms.ease };
			foreach(var p in parms.props)
			{
				PropertyInfo pi = target.GetType().GetProperty(p.Key, BindingFlags.Public | BindingFlags.Instance);
				FieldInfo fi = pi == null ? target.GetType().GetField(p.Key, BindingFlags.Public | BindingFlags.Instance) : null;
				if(pi == null && fi == null) throw new ArgumentException("HOTween: " + target.GetType().Name + " has no property " + p.Key);
				Func<object> get = () => pi != null ? pi.GetValue(target) : fi.GetValue(target);
				Action<object> set = v => { if(pi != null) pi.SetValue(target, v); else fi.SetValue(target, v); };
				object from = get(), to = p.Value;
				// Every value goes through a Vector3 cast, so only Vector3 properties and fields
				// tween here, and any other type fails the first time the tween is applied.
				// HOTween also tweens floats, colors and other types.
				t.setters.Add(k => set((Vector3)from + ((Vector3)to - (Vector3)from) * k));
			}
			HOTweenRunner.Get().tweens.Add(t);
			return t;
		}

		internal static void Apply(Tweener t, float k)
		{
			float e = t.ease == EaseType.EaseInSine ? 1f - Mathf.Cos(k * Mathf.PI / 2f) : -(Mathf.Cos(Mathf.PI * k) - 1f) / 2f;
			foreach(var s in t.setters) s(e);
		}
	}

	// The hidden object whose Update advances every running tween by the frame's time.
	internal class HOTweenRunner : MonoBehaviour
	{
		static HOTweenRunner instance;
		internal List<Tweener> tweens = new List<Tweener>();

		internal static HOTweenRunner Get()
		{
			if(instance == null)
			{
				GameObject go = new GameObject("HOTween");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<HOTweenRunner>();
			}
			return instance;
		}

		void Update()
		{
			foreach(Tweener t in tweens.ToArray())
			{
				UnityEngine.Object o = t.target as UnityEngine.Object;
				if(!ReferenceEquals(o, null) && o == null) { tweens.Remove(t); continue; }
				t.elapsed += Time.deltaTime;
				HOTween.Apply(t, t.duration > 0 ? Mathf.Clamp01(t.elapsed / t.duration) : 1f);
				if(t.isComplete) tweens.Remove(t);
			}
		}
	}
}
