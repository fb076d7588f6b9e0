// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with Unity's null rules for destroyed objects, hierarchy cloning and the life-cycle calls that
// Engine drives. Only the members the game's scripts and the player use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = "";

		public virtual string name { get => objectName; set => objectName = value; }

		static bool Dead(Object o) => o is null || o.destroyed;
		public static implicit operator bool(Object o) => !Dead(o);
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o is null && Dead(this);
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Gives the bare name, where Unity's Object.ToString adds the type in brackets, such as
		/// "Player (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => name;

		public static Object Instantiate(Object original) => Cloner.Clone(original, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, t => { t.position = position; t.rotation = rotation; });
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t) { if (obj) Engine.destroyQueue.Add((obj, Time.time + t)); }
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type)
		{
			foreach (var go in Engine.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool kept, isPrefab, active = true;
		public Transform transform { get; private set; }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
			foreach (var t in types) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.ActivationChanged(this, activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && !isPrefab && Engine.lifeCycleOn) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
		public T GetComponentInChildren<T>() => transform.Walk(false).Select(t => t.gameObject.GetComponent<T>()).FirstOrDefault(c => c != null);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.Walk(includeInactive).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();

		public void SendMessage(string methodName) => SendMessage(methodName, null);
		/// <summary>
		/// Calls each MonoBehaviour here that has a method of that name, even on an inactive
		/// object, and does nothing when none has one; Unity sends no messages to inactive objects
		/// and by default logs an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var c in components.ToArray())
			{
				if (c is not MonoBehaviour) continue;
				var m = Engine.FindMethod(c.GetType(), methodName);
				if (m != null) Engine.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		/// <summary>
		/// The name must match whole, and a '/' in it is not read as a path, unlike Unity's
		/// GameObject.Find.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
		/// <summary>
		/// Any tag, defined or not, gives the matching active objects, possibly none, where Unity
		/// throws for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;
		public GameObject gameObject { get => owner; internal set => owner = value; }
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		public T GetComponent<T>() => owner.GetComponent<T>();
		public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		[NonSerialized] internal bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour && owner.activeInHierarchy && !owner.isPrefab && Engine.lifeCycleOn) Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled => isEnabled && owner.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		/// <summary>
		/// A name with no matching method throws a NullReferenceException here, where Unity logs
		/// that the coroutine couldn't be started.
		/// </summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Engine.FindMethod(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Transform parent { get => parentTransform; set => SetParent(value, true); }
		public Transform root => parentTransform == null ? this : parentTransform.root;
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
		public Quaternion rotation
		{
			get => new Quaternion { eulerAngles = eulerAngles };
			set => eulerAngles = value.eulerAngles;
		}
		public Vector3 eulerAngles
		{
			// Angles are added axis by axis and never wrapped: a parent at z = 350 with a child at
			// local z = 20 reads 370 here, where Unity's eulerAngles gives 10.
			get => parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles;
			set => localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles;
		}
		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
			set
			{
				if (parentTransform == null) { localPosition = value; return; }
				var v = Quaternion.Euler(0, 0, -parentTransform.eulerAngles.z) * (value - parentTransform.position);
				var s = parentTransform.lossyScale;
				localPosition = new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
			}
		}
		public Vector3 up => rotation * Vector3.up;

		public void SetParent(Transform p, bool worldPositionStays)
		{
			bool was = gameObject.activeInHierarchy;
			Vector3 pos = position, euler = eulerAngles;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			if (worldPositionStays) { position = pos; eulerAngles = euler; }
			if (was != gameObject.activeInHierarchy && !gameObject.isPrefab) Engine.ActivationChanged(gameObject, !was);
		}

		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
			{
				t = t?.children.FirstOrDefault(c => c.name == part);
			}
			return t;
		}
		public Transform FindChild(string name) => Find(name);

		/// <summary>This transform and every descendant, depth first; inactive ones (and below) only when asked.</summary>
		internal IEnumerable<Transform> Walk(bool includeInactive)
		{
			if (!includeInactive && !gameObject.activeInHierarchy) yield break;
			yield return this;
			foreach (var c in children.ToList())
				foreach (var t in c.Walk(includeInactive)) yield return t;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
	}

	/// <summary>Copies a hierarchy as Instantiate does: serialized fields, with references inside it pointed at the copies.</summary>
	static class Cloner
	{
		public static Object Clone(Object original, Action<Transform> place)
		{
			var rootGo = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			bool was = Engine.lifeCycleOn;
			Engine.lifeCycleOn = false;
			var copy = CopyTree(rootGo.transform, null, map);
			copy.name = rootGo.name + "(Clone)";
			foreach (var pair in map.ToList()) if (pair.Key is Component c && c is not Transform) CopyFields(c, (Component)pair.Value, map);
			place?.Invoke(copy.transform);
			Engine.lifeCycleOn = was;
			if (was) Engine.WakeTree(copy);
			return map[original];
		}

		static GameObject CopyTree(Transform src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, src is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.tag = src.gameObject.tag;
			go.layer = src.gameObject.layer;
			go.active = src.gameObject.active;
			map[src.gameObject] = go;
			map[src] = go.transform;
			go.transform.localPosition = src.localPosition;
			go.transform.localEulerAngles = src.localEulerAngles;
			go.transform.localScale = src.localScale;
			if (src is RectTransform r) ((RectTransform)go.transform).sizeDelta = r.sizeDelta;
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (var c in src.gameObject.components)
			{
				if (c is Transform || c.destroyed) continue;
				map[c] = go.AddComponent(c.GetType());
			}
			foreach (var child in src.children) CopyTree(child, go.transform, map);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			bool engineType = src.GetType().Assembly == typeof(Object).Assembly;
			if (src is Behaviour b) ((Behaviour)dst).isEnabled = b.isEnabled;
			for (var t = src.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly && !engineType) continue;
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case Object o: return map.TryGetValue(o, out var c) ? c : o;
				case Array a:
					var arr = (Array)a.Clone();
					for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
					return arr;
				case IList list when value.GetType().IsGenericType:
					var copy = (IList)Activator.CreateInstance(value.GetType());
					foreach (var item in list) copy.Add(Remap(item, map));
					return copy;
				case Events.UnityEventBase e: return e.CloneWith(o => (Object)Remap(o, map));
				// Any other reference, such as an instance of the game's own class or a
				// Dictionary, is shared by the copy and the original; Unity's Instantiate gives
				// the copy its own instance of a serializable class and does not copy types it
				// cannot serialize.
				default: return value;
			}
		}
	}
}
