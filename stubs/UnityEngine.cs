// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// MonoBehaviour and coroutines, and the frame loop that calls them (Engine, the host's part).
// Only what the game's scripts call, plus what a host needs to build a scene and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661 // == compares as Unity does; collections keep reference equality
namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;
		internal bool dontDestroy;

		static bool Gone(Object o) { return o is null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Gone(o); }

		/// <summary>Takes effect at the end of the frame, as in Unity.</summary>
		public static void Destroy(Object obj) { if (!Gone(obj)) Engine.toDestroy.Add(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			go.transform.root.gameObject.dontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		/// <summary>A deep copy of the object, its children and components; references inside the
		/// copied hierarchy point at the copies.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component from) ((Component)pair.Value).CopyFields(from, map);
				else ((GameObject)pair.Value).activeSelf = ((GameObject)pair.Key).activeSelf;
			copy.name += "(Clone)";
			copy.transform.localPosition = source.transform.position;
			Engine.Activate(copy);
			return (T)map[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, activeSelf = false };
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1))
				map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform)
				Copy(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Only the constructor runs here, unlike Unity's CreateInstance, which also calls the new
		/// object's Awake and OnEnable.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = new Transform { gameObject = this };
			components.Add(transform);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
					f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
			components.Add(c);
			if (c is MonoBehaviour b) Engine.behaviours.Add(b);
			if (!Engine.building && activeInHierarchy) Engine.Wake(this);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (Engine.building || was == activeInHierarchy) return;
			if (value) Engine.Activate(this);
			else Engine.Deactivate(this);
		}
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		/// <summary>Copies what Unity's serializer would: a script's public fields, a built-in
		/// component's state.</summary>
		internal void CopyFields(Component from, Dictionary<Object, Object> map)
		{
			// A script's non-public fields are never copied, even ones marked SerializeField, and
			// its public fields are copied whatever their type, so a Dictionary ends up shared by
			// reference, unlike Unity, which copies SerializeField fields and leaves fields of
			// types it cannot serialize at their defaults.
			bool script = from is MonoBehaviour;
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || !script))
						f.SetValue(this, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Material m) return m.Clone();
			if (value is Array a)
			{
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] Transform _parent;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public Transform root { get { return _parent is null ? this : _parent.root; } }

		/// <summary>Keeps the world position and scale.</summary>
		public void SetParent(Transform newParent)
		{
			Vector3 pos = position, scale = lossyScale;
			_parent?.children.Remove(this);
			_parent = newParent;
			_parent?.children.Add(this);
			position = pos;
			Vector3 ps = _parent is null ? Vector3.one : _parent.lossyScale;
			localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public Vector3 lossyScale { get { return _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		public Vector3 position
		{
			// World position ignores every rotation, localEulerAngles included, unlike Unity,
			// where a parent's rotation also turns its children's offsets.
			get { return _parent is null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set
			{
				if (_parent is null) { localPosition = value; return; }
				Vector3 d = value - _parent.position, s = _parent.lossyScale;
				localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: switching it sends no OnEnable or OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float waitStart;
		internal int frame;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitUntil : YieldInstruction
	{
		internal Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, enabledCalled;

		/// <summary>Runs to the first yield at once.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(co);
			Engine.Step(co);
			return co;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>The host's part of the engine: the scene's objects and the frame loop.</summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static HashSet<Object> toDestroy = new HashSet<Object>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingScene;
		/// <summary>How many scenes have been loaded.</summary>
		public static int sceneLoads;
		internal static bool building;
		static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The scene's objects, in the order that they were made.</summary>
		public static IEnumerable<GameObject> Objects() { return objects.ToList(); }

		/// <summary>Registers the code that builds a scene under its name.</summary>
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Clears the engine's state but the PlayerPrefs, for a host that starts over.</summary>
		public static void Reset()
		{
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); toDestroy.Clear(); touching.Clear();
			pendingScene = null;
			Time.Reset();
			Input.Clear();
			Application.quitRequested = false;
		}

		/// <summary>Drops the old scene's objects but the DontDestroyOnLoad ones, builds the named
		/// scene with its fields wired, then wakes its scripts.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToList())
				if (go.transform.parent is null && !go.dontDestroy) Kill(go);
			Sweep();
			sceneLoads++;
			building = true;
			int first = behaviours.Count;
			try { scenes[name](); }
			finally { building = false; }
			foreach (MonoBehaviour b in behaviours.Skip(first).ToList())
				if (b.gameObject.activeInHierarchy) WakeOne(b);
		}

		/// <summary>
		/// Frame itself sends only Start and Update, with no FixedUpdate or LateUpdate as Unity
		/// calls each frame, and Kill sends no OnDisable or OnDestroy when objects are destroyed.
		/// </summary>
		public static void Frame()
		{
			Time.deltaTime = Time.fixedStep * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			Physics.Triggers(touching);
			foreach (MonoBehaviour b in Live())
				if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in Live())
				if (b.started && Live(b)) Send(b, "Update");
			foreach (Coroutine co in coroutines.ToList())
				if (coroutines.Contains(co) && Ready(co)) Step(co);
			// Velocity moves bodies after Update and the coroutines have run, unlike Unity, whose
			// physics step comes before Update.
			foreach (GameObject go in objects.ToList())
				foreach (Rigidbody2D rb in go.components.OfType<Rigidbody2D>())
					if (go.activeInHierarchy) go.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
			Sweep();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		static List<MonoBehaviour> Live() { return behaviours.ToList(); }
		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static bool Ready(Coroutine co)
		{
			if (co.wait is WaitForSeconds w) return Time.time - co.waitStart >= w.seconds - 1e-5f;
			if (co.wait is WaitUntil u) return u.predicate();
			// Any other yielded value, a Coroutine included, resumes on the next frame here,
			// unlike Unity, which waits for a yielded Coroutine to finish.
			return Time.frameCount > co.frame;
		}

		internal static void Step(Coroutine co)
		{
			if (!co.routine.MoveNext()) { coroutines.Remove(co); return; }
			co.wait = co.routine.Current;
			co.waitStart = Time.time;
			co.frame = Time.frameCount;
		}

		static void Sweep()
		{
			foreach (Object o in toDestroy.ToList())
				if (o is GameObject go) Kill(go);
				else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); behaviours.Remove(c as MonoBehaviour); }
			toDestroy.Clear();
			coroutines.RemoveAll(co => co.owner.destroyed);
		}

		static void Kill(GameObject go)
		{
			foreach (Transform child in go.transform) Kill(child.gameObject);
			go.destroyed = true;
			go.transform.parent?.children.Remove(go.transform);
			foreach (Component c in go.components) { c.destroyed = true; if (c is MonoBehaviour b) behaviours.Remove(b); }
			objects.Remove(go);
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform)
				foreach (GameObject d in Tree(child.gameObject)) yield return d;
		}

		/// <summary>Awake on the first activation, then OnEnable, for each script that is now
		/// active, object by object.</summary>
		internal static void Activate(GameObject root)
		{
			foreach (GameObject go in Tree(root).ToList())
				if (go.activeInHierarchy) Wake(go);
		}

		internal static void Wake(GameObject go)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (go.activeInHierarchy) WakeOne(b);
		}

		static void WakeOne(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			if (!b.enabledCalled && b.enabled && b.gameObject.activeInHierarchy) { b.enabledCalled = true; Send(b, "OnEnable"); }
		}

		/// <summary>OnDisable, and the object's coroutines stop.</summary>
		internal static void Deactivate(GameObject root)
		{
			foreach (GameObject go in Tree(root).ToList())
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				{
					coroutines.RemoveAll(co => co.owner == (object)b);
					if (b.enabledCalled) { b.enabledCalled = false; Send(b, "OnDisable"); }
				}
		}

		/// <summary>Calls a message method, public or private, when the script has one.</summary>
		internal static void Send(MonoBehaviour b, string message, object arg = null)
		{
			var key = (b.GetType(), message);
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == (arg == null ? 0 : 1));
				methods[key] = m;
			}
			if (m == null) return;
			try { m.Invoke(b, arg == null ? null : new[] { arg }); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}
}
