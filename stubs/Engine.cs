// Stand-in for Unity 3's engine core: Object, GameObject, Component, MonoBehaviour, Transform, and the
// player loop that Unity runs (scenes by build index and name, Awake/Start/Update/FixedUpdate/OnGUI,
// coroutines, messages sent by name, a clock of one fixed step a frame). Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool destroyed;

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : (object)a == (object)b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				// Copies only the original's own components, each shallowly, with Awake and Start
				// to run again; children are not copied and original must be a GameObject, unlike
				// Unity, which clones the whole hierarchy and also accepts a component.
				Component clone = (Component)c.MemberwiseClone();
				if (clone is MonoBehaviour) ((MonoBehaviour)clone).awoken = ((MonoBehaviour)clone).started = false;
				copy.Attach(clone);
			}
			return copy;
		}

		public static void Destroy(Object obj) { Engine.Destroying.Add(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : (GameObject)obj;
			Engine.Root(go).keep = true;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.Components.Where(c => type.IsInstanceOfType(c) && c.gameObject.active).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool keep;
		internal readonly List<Component> components = new List<Component>();
		bool _Active = true;

		public GameObject(string name)
		{
			this.name = name;
			Engine.Objects.Add(this);
			Attach(new Transform());
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }

		// Unity 3: an object's own flag; its children keep theirs
		public bool active
		{
			get { return _Active; }
			set
			{
				_Active = value;
				if (value && !Engine.Building)
				{
					foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Awake(b);
				}
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }

		public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Engine.Components.Add(c);
			if (c is MonoBehaviour && active && !Engine.Building) Engine.Awake((MonoBehaviour)c);
			return c;
		}

		// "A/B/C": an object named A anywhere, then its children by name
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			foreach (GameObject go in Engine.Objects.Where(o => o.name == names[0]))
			{
				Transform t = go.transform;
				for (int i = 1; t != null && i < names.Length; i++) t = t.children.FirstOrDefault(c => c.name == names[i]);
				if (t != null) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		internal new object MemberwiseClone() { return base.MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine)
		{
			// Runs to the first yield at once, as Unity does, but the yielded value is ignored:
			// Frame resumes every routine once a frame, so a wait instruction lasts one frame in
			// this stub, unlike Unity.
			if (routine.MoveNext()) Engine.Coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal readonly List<Transform> children = new List<Transform>();
		Transform _Parent;

		public new string name { get { return gameObject.name; } }

		public Transform parent
		{
			get { return _Parent; }
			set
			{
				if (_Parent != null) _Parent.children.Remove(this);
				_Parent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Quaternion rotation { get { return _Parent == null ? localRotation : _Parent.rotation * localRotation; } }

		public Vector3 position
		{
			get { return _Parent == null ? localPosition : _Parent.TransformPoint(localPosition); }
			set { localPosition = _Parent == null ? value : _Parent.InverseTransformPoint(value); }
		}

		public Vector3 lossyScale { get { return _Parent == null ? localScale : Vector3.Scale(_Parent.lossyScale, localScale); } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
			return _Parent == null ? inParent : _Parent.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 inParent = _Parent == null ? point : _Parent.InverseTransformPoint(point);
			Vector3 p = Quaternion.Inverse(localRotation) * (inParent - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	// The player loop. The host registers the scenes, starts scene 0 and runs frames.
	public static class Engine
	{
		public const float FrameTime = 1.0f / 60;

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Component> Components = new List<Component>();
		internal static readonly List<Object> Destroying = new List<Object>();
		internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> Coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static bool Building;

		static readonly Dictionary<int, KeyValuePair<string, Action>> Scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> Methods = new Dictionary<string, MethodInfo>();
		static int _PendingLevel = -1;
		static float _FixedTime;

		public static bool Running { get; private set; }

		public static IEnumerable<GameObject> AllObjects { get { return Objects; } }

		public static void RegisterScene(int index, string name, Action build)
		{
			Scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		public static int SceneIndex(string name) { return Scenes.First(s => s.Value.Key == name).Key; }

		public static void Start()
		{
			Running = true;
			Load(0, false);
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime) && Running; i++) Frame();
		}

		public static void Frame()
		{
			// Time moves a fixed 1/60 s each frame, real time included, unlike Unity's measured
			// clock.
			Time.realtimeSinceStartup += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (MonoBehaviour b in Live())
			{
				if (b.awoken && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			}

			for (_FixedTime += Time.deltaTime; _FixedTime >= Time.fixedDeltaTime; _FixedTime -= Time.fixedDeltaTime)
			{
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}

			Broadcast("Update");

			foreach (KeyValuePair<MonoBehaviour, IEnumerator> c in Coroutines.ToArray())
			{
				if (!c.Key || !c.Key.gameObject.active || !c.Value.MoveNext()) Coroutines.Remove(c);
			}

			Broadcast("OnGUI");
			Input.EndFrame();

			foreach (Object o in Destroying.ToArray()) DestroyNow(o);
			Destroying.Clear();

			if (_PendingLevel >= 0) Load(_PendingLevel, true);
		}

		public static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour b in Live()) Call(b, message, args);
		}

		internal static void Send(GameObject go, string message, params object[] args)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (b && b.enabled && go.active) Call(b, message, args);
			}
		}

		// Calls a method by name, private ones included, as Unity's messages and EZGUI's controls do
		internal static void Call(MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = Find(b.GetType(), method, args.Length);
			if (m == null) return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log("Exception in " + b.GetType().Name + "." + method + ": " + e.InnerException);
			}
		}

		static MethodInfo Find(Type type, string name, int argCount)
		{
			string key = type.FullName + ":" + name + ":" + argCount;
			MethodInfo found;
			if (!Methods.TryGetValue(key, out found))
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && (m.GetParameters().Length == argCount || m.GetParameters().Length == 0));
				}
				Methods[key] = found;
			}
			return found;
		}

		static MonoBehaviour[] Live()
		{
			return Components.OfType<MonoBehaviour>().Where(b => b.enabled && b.gameObject.active).ToArray();
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
		}

		internal static GameObject Root(GameObject go)
		{
			Transform t = go.transform;
			while (t.parent != null) t = t.parent;
			return t.gameObject;
		}

		internal static void LoadLevel(int index) { _PendingLevel = index; }

		internal static void Quit()
		{
			Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
			Running = false;
		}

		static void Load(int index, bool sendLoaded)
		{
			_PendingLevel = -1;
			foreach (GameObject go in Objects.Where(o => !Root(o).keep).ToArray()) DestroyNow(go);
			Physics.Contacts.Clear();

			Application.loadedLevel = index;
			int first = Components.Count;
			Building = true;
			Scenes[index].Value();
			Building = false;
			foreach (MonoBehaviour b in Components.Skip(first).OfType<MonoBehaviour>().ToArray())
			{
				if (b.gameObject.active) Awake(b);
			}
			if (sendLoaded) Broadcast("OnLevelWasLoaded", index);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			// Destroying sends no OnDisable or OnDestroy message in this stub, unlike Unity.
			o.destroyed = true;
			Component component = o as Component;
			if (component != null)
			{
				component.gameObject.components.Remove(component);
				Components.Remove(component);
				return;
			}
			GameObject go = (GameObject)o;
			foreach (Transform child in go.transform) DestroyNow(child.gameObject);
			go.transform.parent = null;
			foreach (Component c in go.components) c.destroyed = true;
			Components.RemoveAll(c => c.gameObject == (object)go);
			Objects.Remove(go);
		}
	}
}
