// Stand-in for the Unity engine's player loop and scene loading: the host program (the player, or a test)
// registers scene builders and prefabs, then steps frames. Each frame: Start for new behaviours, physics,
// Update, coroutines, animators, LateUpdate, OnGUI, end of frame (destroys, then a pending scene load).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal int yieldFrame;
		internal float resumeAt;
		internal bool done;
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool lifeCycleOn = true;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pendingLevel;

		public static int frameCount { get; private set; }
		public static string loadedLevelName { get; private set; } = "";
		/// <summary>Where Debug output goes; the player prints it, a test may collect it.</summary>
		public static Action<string> output = Console.WriteLine;
		/// <summary>Exceptions thrown by scripts: logged and carried on past, as Unity does.</summary>
		public static List<Exception> exceptions = new List<Exception>();

		public static void RegisterScene(string name, Action build) => scenes[name] = build;
		public static IEnumerable<GameObject> SceneObjects => objects.Where(g => !g.destroyed).ToList();

		/// <summary>Builds a prefab: its objects stay out of the scene, get no life-cycle calls and are never found.</summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			bool was = lifeCycleOn;
			lifeCycleOn = false;
			var go = build();
			lifeCycleOn = was;
			foreach (var t in go.transform.Walk(true))
			{
				t.gameObject.isPrefab = true;
				objects.Remove(t.gameObject);
			}
			return go;
		}

		public static void RequestLoad(string name) => pendingLevel = name;

		/// <summary>Loads a scene now: every object not kept is destroyed, the builder wires the new ones, then they wake.</summary>
		public static void LoadLevelNow(string name)
		{
			if (!scenes.TryGetValue(name, out var build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (var go in objects.ToList())
				if (!go.destroyed && go.transform.parent == null && !go.kept) DestroyNow(go);
			int first = objects.Count;
			lifeCycleOn = false;
			try { build(); }
			finally { lifeCycleOn = true; }
			loadedLevelName = name;
			foreach (var go in objects.Skip(first).ToList())
				if (!go.destroyed && go.activeInHierarchy) WakeObject(go);
		}

		public static void Step(float deltaTime)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			StartNew();
			// Physics is stepped once a frame with that frame's own deltaTime, where Unity steps
			// it at a fixed timestep, zero or more times a frame.
			Physics2D.Step(deltaTime);
			foreach (var b in Behaviours()) if (Runs(b)) Call(b, "Update");
			foreach (var c in coroutines.ToList())
				if (!(c.waitFor is WaitForEndOfFrame) && Ready(c)) Advance(c);
			foreach (var a in Behaviours().OfType<Animator>().ToList()) if (a.isActiveAndEnabled) a.Tick(deltaTime);
			foreach (var b in Behaviours()) if (Runs(b)) Call(b, "LateUpdate");
			// OnGUI gets one call per behaviour each frame here; Unity calls it at least twice a
			// frame, for the layout and repaint events, and again for each input event.
			foreach (var b in Behaviours()) if (Runs(b)) Call(b, "OnGUI");
			GUI.EndFrame();
			foreach (var c in coroutines.ToList())
				if (c.waitFor is WaitForEndOfFrame && !c.done && Alive(c)) Advance(c);
			Input.EndFrame();
			foreach (var d in destroyQueue.ToList())
			{
				if (d.at > Time.time + 1e-4f) continue;
				destroyQueue.Remove(d);
				DestroyNow(d.obj);
			}
			if (pendingLevel != null)
			{
				var name = pendingLevel;
				pendingLevel = null;
				LoadLevelNow(name);
			}
		}

		/// <summary>Sends a message such as OnApplicationPause or OnApplicationQuit to every behaviour of the scene.</summary>
		public static void Broadcast(string method, object arg = null)
		{
			foreach (var b in Behaviours().OfType<MonoBehaviour>().ToList())
			{
				var m = FindMethod(b.GetType(), method);
				if (m != null && b.owner.activeInHierarchy) Call(b, m, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
		}

		static List<Behaviour> Behaviours() => objects.ToList().SelectMany(g => g.components.OfType<Behaviour>()).ToList();
		static bool Runs(Behaviour b) => b is MonoBehaviour m && m.started && !m.destroyed && m.isActiveAndEnabled;

		static void StartNew()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (var b in Behaviours().OfType<MonoBehaviour>())
				{
					if (b.started || b.destroyed || !b.awoken || !b.isActiveAndEnabled) continue;
					b.started = any = true;
					Call(b, "Start");
				}
			}
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (!lifeCycleOn || go.isPrefab) return;
			if (nowActive) { WakeTree(go); return; }
			foreach (var t in go.transform.Walk(true).ToList())
			{
				if (!t.gameObject.active && t != go.transform) continue;
				foreach (var c in t.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					if (c.awoken && c.isEnabled) Call(c, "OnDisable");
					coroutines.RemoveAll(co => co.owner == c);
				}
			}
		}

		internal static void WakeTree(GameObject go)
		{
			foreach (var t in go.transform.Walk(false).ToList()) WakeObject(t.gameObject);
		}

		static void WakeObject(GameObject go)
		{
			foreach (var c in go.components.ToList()) Wake(c);
		}

		internal static void Wake(Component c)
		{
			if (c is not MonoBehaviour m || c.destroyed || !c.gameObject.activeInHierarchy) return;
			if (!m.awoken)
			{
				m.awoken = true;
				Call(m, "Awake");
			}
			if (m.isEnabled && !m.destroyed) Call(m, "OnEnable");
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		public static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
			return methods[(type, name)] = found;
		}

		internal static void Call(Component c, string name)
		{
			var m = FindMethod(c.GetType(), name);
			if (m != null) Call(c, m, null);
		}

		internal static void Call(Component c, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				exceptions.Add(e.InnerException);
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (in " + c.GetType().Name + "." + m.Name + ")\n" + e.InnerException.StackTrace);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, methodName = routine.GetType().Name.Split('>')[0].TrimStart('<') };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static bool Alive(Coroutine c) => c.owner && c.owner.gameObject.activeInHierarchy;

		static bool Ready(Coroutine c)
		{
			if (c.done || !coroutines.Contains(c)) return false;
			if (!Alive(c)) { coroutines.Remove(c); return false; }
			if (c.yieldFrame >= frameCount) return false;
			switch (c.waitFor)
			{
				case WaitForSeconds _: return Time.time + 1e-4f >= c.resumeAt;
				case WWW w: return w.isDone;
				case Coroutine other: return other.done;
				default: return true;
			}
		}

		static void Advance(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				var top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					exceptions.Add(e);
					Debug.LogError(e.GetType().Name + ": " + e.Message + " (in coroutine of " + c.owner.GetType().Name + ")\n" + e.StackTrace);
					more = false;
					c.stack.Clear();
					break;
				}
				if (!more) { c.stack.Pop(); continue; }
				var current = top.Current;
				if (current is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waitFor = current;
				c.yieldFrame = frameCount;
				if (current is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				bool active = go.activeInHierarchy;
				foreach (var t in go.transform.Walk(true).Reverse().ToList())
				{
					foreach (var c in t.gameObject.components.OfType<MonoBehaviour>().ToList())
					{
						if (active && c.awoken && c.isEnabled && t.gameObject.activeInHierarchy) Call(c, "OnDisable");
						if (c.awoken) Call(c, "OnDestroy");
						coroutines.RemoveAll(co => co.owner == c);
						c.destroyed = true;
					}
					foreach (var c in t.gameObject.components) c.destroyed = true;
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
				go.transform.parent?.children.Remove(go.transform);
			}
			else if (obj is Component comp)
			{
				if (comp is MonoBehaviour m)
				{
					if (m.awoken && m.isEnabled && m.owner.activeInHierarchy) Call(m, "OnDisable");
					if (m.awoken) Call(m, "OnDestroy");
					coroutines.RemoveAll(co => co.owner == m);
				}
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		/// <summary>Destroys every object, kept ones too, and forgets the frame state (tests start each case from here).</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToList())
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			exceptions.Clear();
			pendingLevel = null;
			loadedLevelName = "";
			lifeCycleOn = true;
			Time.time = 0;
			frameCount = 0;
		}
	}
}
