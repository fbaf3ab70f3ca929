// Stands in for the Unity player loop: frames in Unity's order, script lifecycle, coroutines, timers, destruction
// and scene loading (Engine is the stand-in's own control surface; YieldInstruction, Coroutine, WaitForSeconds,
// WaitForEndOfFrame and AsyncOperation are Unity's).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame advances time by exactly this amount times Time.timeScale. In Unity,
		/// deltaTime follows the real time the previous frame took.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		internal static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(double at, bool scaled, Object owner, Action act)> timers = new List<(double, bool, Object, Action)>();
		static List<Object> doomed = new List<Object>();
		static Dictionary<string, Action> sceneTable = new Dictionary<string, Action>();
		static string pendingScene;
		static AsyncOperation pendingOp;
		internal static bool building;
		static List<MonoBehaviour> deferred = new List<MonoBehaviour>();
		static int scriptCount;
		internal static int frame;
		internal static double time, unscaledTime;
		static float fixedTime;

		public static bool QuitRequested { get; internal set; }
		public static string CurrentScene { get; private set; } = "";
		public static IEnumerable<GameObject> AllObjects() => objects.Where(g => !g.destroyed).ToArray();
		public static void RegisterScene(string name, Action build) => sceneTable[name] = build;
		internal static bool HasScene(string name) => sceneTable.ContainsKey(name);

		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < n && !QuitRequested; i++) Frame();
		}

		public static void Reset()
		{
			foreach (var g in objects.ToArray()) if (!g.destroyed && g.transform.parent == null) Kill(g, false);
			objects.Clear(); scripts.Clear(); coroutines.Clear(); timers.Clear(); doomed.Clear(); deferred.Clear();
			pendingScene = null; pendingOp = null; building = false; frame = 0; time = unscaledTime = 0; fixedTime = 0;
			QuitRequested = false; CurrentScene = "";
			Time.timeScale = 1; Time.deltaTime = 0;
			Input.Reset();
			Physics.touching.Clear();
			PlayerPrefs.cache = null;
		}

		// One frame in Unity's order.
		public static void Frame()
		{
			WWW.AwaitAll();
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime; unscaledTime += FrameTime;
			Input.BeginFrame();
			RunStarts();
			float dt = Time.deltaTime;
			for (fixedTime += dt; fixedTime >= Time.fixedDeltaTime - 1e-5f; fixedTime -= Time.fixedDeltaTime)
			{
				Time.deltaTime = Time.fixedDeltaTime;
				ForScripts(0);
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = dt;
			RunStarts();
			ForScripts(1);
			RunTimers();
			foreach (var c in coroutines.ToArray())
				if (!c.done && c.stepFrame < frame && c.Ready()) Step(c);
			// OnAnimatorIK is called once per frame, with layer index 0, on every started script
			// whose object has an Animator. Unity calls it from the Animator once for each layer
			// with IK Pass enabled, passing that layer's index.
			foreach (var mb in scripts.ToArray())
				if (mb.loop[2] != null && mb.started && Live(mb) && mb.GetComponent<Animator>() != null) Call(mb, mb.loop[2], 0);
			ForScripts(3);
			GUI.buttons.Clear();
			ForScripts(4);
			GUI.pressed = null;
			foreach (var c in coroutines.ToArray())
				if (!c.done && c.wait is WaitForEndOfFrame) Step(c);
			Input.MouseMessages();
			foreach (var o in doomed.ToArray()) DestroyNow(o);
			doomed.Clear();
			if (pendingOp != null && !pendingOp.isDone && pendingScene == null) pendingOp.Advance();
			if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadNow(s); }
		}

		static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.m_enabled && mb.go.activeInHierarchy;

		static void RunStarts()
		{
			foreach (var mb in scripts.ToArray())
				if (!mb.started && mb.awoken && Live(mb)) { mb.started = true; Call(mb, "Start"); }
		}

		static readonly string[] loopNames = { "FixedUpdate", "Update", "OnAnimatorIK", "LateUpdate", "OnGUI" };
		static Dictionary<Type, Message[]> loops = new Dictionary<Type, Message[]>();

		static void ForScripts(int slot)
		{
			foreach (var mb in scripts.ToArray())
				if (mb.started && mb.loop[slot] != null && Live(mb)) Call(mb, mb.loop[slot], null);
		}

		// ---- messages ----
		internal sealed class Message
		{
			internal Type arg;
			internal Func<object, object, object> call;
		}
		static Dictionary<(Type, string), Message> methods = new Dictionary<(Type, string), Message>();

		// A script's method by name (any access, at most one parameter), compiled once into a fast call.
		internal static Message FindMethod(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var msg)) return msg;
			MethodInfo m = null;
			for (var x = t; x != null && m == null; x = x.BaseType)
				m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(i => i.Name == name && i.GetParameters().Length <= 1 && !i.ContainsGenericParameters).OrderBy(i => i.GetParameters().Length).FirstOrDefault();
			if (m != null)
			{
				var ps = m.GetParameters();
				var inst = Expression.Parameter(typeof(object)); var arg = Expression.Parameter(typeof(object));
				Expression call = Expression.Call(Expression.Convert(inst, m.DeclaringType), m,
					ps.Select(p => (Expression)Expression.Convert(arg, p.ParameterType)));
				call = m.ReturnType == typeof(void) ? Expression.Block(call, Expression.Constant(null)) : Expression.Convert(call, typeof(object));
				msg = new Message { arg = ps.Length == 1 ? ps[0].ParameterType : null, call = Expression.Lambda<Func<object, object, object>>(call, inst, arg).Compile() };
			}
			return methods[(t, name)] = msg;
		}

		// Calls a script's message method if it has one; an IEnumerator result runs as a coroutine.
		internal static void Call(MonoBehaviour mb, string method, object arg = null)
		{
			var m = FindMethod(mb.GetType(), method);
			if (m != null) Call(mb, m, arg);
		}

		static void Call(MonoBehaviour mb, Message m, object arg)
		{
			object r;
			try { r = m.call(mb, m.arg == null ? null : arg ?? (m.arg.IsValueType ? Activator.CreateInstance(m.arg) : null)); }
			catch (Exception ex) { LogException(ex); return; }
			if (r is IEnumerator e) StartCoroutine(mb, e, null);
		}

		/// <summary>
		/// Only the exception's type, message and first stack line are logged, whereas Unity's
		/// console receives the whole stack trace.
		/// </summary>
		internal static void LogException(Exception ex)
		{
			if (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
			var frame = ex.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
			Debug.LogError(ex.GetType().Name + ": " + ex.Message + (frame != null ? " " + frame : ""));
		}

		// ---- lifecycle ----
		internal static void Added(MonoBehaviour mb)
		{
			mb.order = ++scriptCount;
			if (!loops.TryGetValue(mb.GetType(), out mb.loop)) loops[mb.GetType()] = mb.loop = loopNames.Select(n => FindMethod(mb.GetType(), n)).ToArray();
			scripts.Add(mb);
			if (building) deferred.Add(mb);
			else if (mb.go.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.go.activeInHierarchy) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.m_enabled && !mb.destroyed && mb.go.activeInHierarchy && !mb.enableCalled) { mb.enableCalled = true; Call(mb, "OnEnable"); }
		}

		static void Sleep(MonoBehaviour mb)
		{
			StopCoroutines(mb, c => true);
			if (mb.awoken && mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
		}

		// Runs a change that may switch a subtree's activeInHierarchy, then wakes or puts to sleep its scripts.
		internal static void ChangeActive(GameObject g, Action change)
		{
			var subtree = new List<GameObject>();
			Subtree(g, subtree);
			var was = subtree.Select(x => x.activeInHierarchy).ToArray();
			change();
			if (building) return;
			for (int i = 0; i < subtree.Count; i++)
			{
				bool now = subtree[i].activeInHierarchy;
				if (now == was[i]) continue;
				foreach (var c in subtree[i].components.ToArray())
					if (c is MonoBehaviour mb) { if (now) Wake(mb); else Sleep(mb); }
			}
		}
		static void Subtree(GameObject g, List<GameObject> l)
		{
			l.Add(g);
			foreach (var c in g.transform.children.ToArray()) Subtree(c.gameObject, l);
		}

		internal static void EnableChanged(MonoBehaviour mb)
		{
			if (building || !mb.awoken || mb.destroyed) return;
			if (mb.m_enabled) Wake(mb);
			else if (mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
		}

		// ---- destruction ----
		internal static void Destroy(Object o, float t)
		{
			if (o is null || o.destroyed) return;
			if (t > 0) After(t, true, null, () => { if (!o.destroyed) doomed.Add(o); });
			else if (!doomed.Contains(o)) doomed.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed) return;
			if (o is GameObject g) Kill(g, true);
			else if (o is Transform) Kill(((Transform)o).gameObject, true);
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb) { Sleep(mb); if (mb.awoken) Call(mb, "OnDestroy"); scripts.Remove(mb); }
				c.go.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		static void Kill(GameObject g, bool detach)
		{
			if (g.destroyed) return;
			foreach (var c in g.components.ToArray())
				if (c is MonoBehaviour mb) Sleep(mb);
			foreach (var c in g.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
			foreach (var ch in g.transform.children.ToArray()) Kill(ch.gameObject, false);
			foreach (var c in g.components) { c.destroyed = true; if (c is MonoBehaviour mb) scripts.Remove(mb); }
			g.destroyed = true;
			if (detach && g.transform.m_parent != null) g.transform.m_parent.children.Remove(g.transform);
			objects.Remove(g);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (c.done) return;
			if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { End(c, false); return; }
			c.stepFrame = frame;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception ex) { LogException(ex); more = false; }
			if (!more) { End(c, true); return; }
			object y = c.routine.Current;
			if (y is IEnumerator e) y = StartCoroutine(c.owner, e, null);
			c.wait = y;
			if (y is WaitForSeconds w) c.until = time + w.seconds;
			if (y is Coroutine child) { if (child.done) c.wait = null; else child.waiters.Add(c); }
		}

		static void End(Coroutine c, bool resumeWaiters)
		{
			c.done = true;
			coroutines.Remove(c);
			if (resumeWaiters) foreach (var w in c.waiters.ToArray()) Step(w);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines.ToArray()) if (c.owner == (object)owner && which(c)) End(c, false);
		}

		// ---- timers (Invoke, delayed Destroy, animation events) ----
		internal static void After(float seconds, bool scaled, Object owner, Action act) =>
			timers.Add(((scaled ? time : unscaledTime) + seconds, scaled, owner, act));

		static void RunTimers()
		{
			foreach (var t in timers.ToArray())
			{
				if ((t.scaled ? time : unscaledTime) + 1e-6 < t.at) continue;
				timers.Remove(t);
				if (t.owner is null || !t.owner.destroyed) t.act();
			}
		}

		// ---- scenes ----
		internal static void RequestLoad(string name, AsyncOperation op)
		{
			if (!sceneTable.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			if (op == null) pendingScene = name;
			else { op.scene = name; pendingOp = op; }
		}
		internal static void OperationReady(AsyncOperation op) { if (op == pendingOp) pendingScene = op.scene; }

		static void LoadNow(string name)
		{
			foreach (var g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.keep) Kill(g, false);
			CurrentScene = name;
			Debug.Log("Loading scene " + name);
			var op = pendingOp; pendingOp = null;
			Build(sceneTable[name]);
			if (op != null) { op.progress = 1; op.isDone = true; }
		}

		// Runs a scene builder with Awake/OnEnable held back until it returns, as when Unity loads a saved scene.
		static void Build(Action build)
		{
			building = true;
			try { build(); }
			catch (Exception ex) { LogException(ex); }
			finally { building = false; }
			var woken = deferred.ToArray();
			deferred.Clear();
			foreach (var mb in woken) Wake(mb);
		}

		// Wakes the scripts of a freshly made copy (Instantiate).
		internal static void WakeCopy(GameObject root)
		{
			var l = new List<GameObject>();
			Subtree(root, l);
			foreach (var g in l)
				foreach (var c in g.components.ToArray())
					if (c is MonoBehaviour mb) Added(mb);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object wait;
		internal double until;
		internal bool done;
		internal int stepFrame;
		internal List<Coroutine> waiters = new List<Coroutine>();
		internal bool Ready() => wait switch
		{
			WaitForSeconds => Engine.time + 1e-6 >= until,
			WaitForEndOfFrame => false,
			Coroutine c => false,
			AsyncOperation a => a.isDone,
			WWW w => w.isDone,
			_ => true,
		};
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// Scene loading in the background: reports progress over a few frames, then loads at the end of a frame.
	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		/// <summary>
		/// There is no allowSceneActivation, so a load always goes through. Progress rises by 0.3
		/// on each of three Advance calls (0.3, 0.6, 0.9). On the fourth call, OperationReady
		/// queues the scene, which Frame loads at the end of that same frame. In Unity, progress
		/// follows the real loading work and can be held at 0.9.
		/// </summary>
		internal void Advance()
		{
			if (progress < 0.9f) progress = Math.Min(0.9f, progress + 0.3f);
			else Engine.OperationReady(this);
		}
	}
}
