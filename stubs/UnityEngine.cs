// Stand-in for the Unity engine (UnityEngine with .UI, .SceneManagement, .AI and .Assertions):
// only the members this project calls, run by a plain frame loop. Engine is the stand-in's own
// driver, for the start and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Dead(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : (object)a == b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);

		public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = original.Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return copy;
		}

		public static void Destroy(Object obj, float t = 0) => Engine.timed.Add((Time.time + t, obj));
		public static void DestroyImmediate(Object obj) => obj.Kill();
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));

		public static Object[] FindObjectsOfType(Type type)
		{
			Component[] found = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			Array result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}

		internal virtual void Kill() => destroyed = true;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public int layer;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			components.Add(transform = new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			Engine.Wake(this);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Inactive children are included here, unlike Unity, whose GetComponentsInChildren leaves
		/// them out by default.
		/// </summary>
		public T[] GetComponentsInChildren<T>() =>
			components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

		internal GameObject Copy(Transform parent)
		{
			// Components are copied field by field, so their references still point at the
			// original objects; Unity's Instantiate points references within the copied hierarchy
			// at the copies.
			GameObject copy = new GameObject(name) { layer = layer, tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.position = transform.position;
			foreach (Component c in components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)c.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform);
			return copy;
		}

		internal override void Kill()
		{
			if (destroyed) return;
			base.Kill();
			activeSelf = false;
			foreach (Transform child in transform.children.ToList()) child.gameObject.Kill();
			components.ForEach(c => c.destroyed = true);
			transform.parent = null;
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal object Clone()
		{
			Component clone = (Component)MemberwiseClone();
			clone.awoken = clone.started = false;
			return clone;
		}

		internal override void Kill()
		{
			base.Kill();
			gameObject.components.Remove(this);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 position;
		public Quaternion rotation;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator() => children.GetEnumerator();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			if (coroutine.Step()) Engine.coroutines.Add(coroutine);
			return coroutine;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		float until;

		internal bool Waiting => routine.Current is AsyncOperation load ? !load.isDone : Time.time < until;

		internal bool Step()
		{
			if (!routine.MoveNext()) return false;
			if (routine.Current is WaitForSeconds wait) until = Time.time + wait.seconds;
			return true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		internal int sceneIndex;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(float due, Object obj)> timed = new List<(float, Object)>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		internal static List<Action> nextFrame = new List<Action>();
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static string activeScene;
		static bool building;

		public static void AddScene(string name, Action build) => scenes.Add((name, build));

		public static void Press(KeyCode key) => Input.down.Add(key);

		public static void Frame()
		{
			// Every frame is exactly 1/60 s scaled by timeScale, unlike Unity's real elapsed time;
			// timeScale 0 freezes Time.time and every WaitForSeconds.
			Time.unscaledDeltaTime = 1 / 60f;
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			foreach (var entry in timed.Where(e => e.due <= Time.time).ToList())
			{
				timed.Remove(entry);
				entry.obj.Kill();
			}
			List<Action> actions = nextFrame;
			nextFrame = new List<Action>();
			actions.ForEach(a => a());
			foreach (AsyncOperation load in loading.ToList())
			{
				if (load.progress < 0.9f)
				{
					// Progress climbs 0, 0.3, 0.6, 0.9 over three frames and the scene loads on
					// the fourth, a fixed pace unlike a real load.
					load.progress = Math.Min(0.9f, load.progress + 0.3f);
					continue;
				}
				loading.Remove(load);
				Load(load.sceneIndex);
				load.progress = 1;
				load.isDone = true;
			}
			foreach (Coroutine c in coroutines.ToList())
				if (!c.owner || !c.Waiting && !c.Step()) coroutines.Remove(c);
			List<MonoBehaviour> live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started && b.enabled))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in live.Where(b => b && b.enabled && b.gameObject.activeInHierarchy))
				Call(b, "Update");
			Input.down.Clear();
		}

		static void Call(object target, string method) =>
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);

		internal static void Wake(GameObject root)
		{
			if (building || !root.activeInHierarchy) return;
			foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>())
			{
				if (b.awoken || !b || !b.gameObject.activeInHierarchy) continue;
				b.awoken = true;
				Call(b, "Awake");
			}
		}

		internal static void Load(int index)
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) g.Kill();
			activeScene = scenes[index].name;
			building = true;
			scenes[index].build();
			building = false;
			foreach (GameObject g in objects.ToList()) Wake(g);
		}
	}

	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, time, timeScale = 1;
		public static int frameCount;
		public static readonly float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32 }

	public class Gyroscope
	{
		public bool enabled = true;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static readonly Gyroscope gyro = new Gyroscope();
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor
	{
		public static CursorLockMode lockState;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static event Action quitting;
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

		public static void Quit()
		{
			PlayerPrefs.Save();
			quitting?.Invoke();
		}
	}

	public static class Debug
	{
		public static void Log(object message, Object context = null) => Console.WriteLine((context ? context.name + ": " : "") + message);
		public static void LogWarning(object message, Object context = null) => Log("Warning: " + message, context);
	}

	public static class PlayerPrefs
	{
		const string FileName = "playerprefs.txt";
		/// <summary>
		/// Prefs are ints in a text file in the working directory, written only by Save or Quit,
		/// unlike Unity's platform storage.
		/// </summary>
		static readonly Dictionary<string, int> values = File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void Save() => File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
		public static void DeleteAll() => values.Clear();
	}

	public struct LayerMask
	{
		public static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
		public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out int layer) ? layer : -1;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Quaternion
	{
		/// <summary>
		/// Returns an all-default rotation whatever the direction, unlike Unity.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward) => default;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public float mass = 1;
		/// <summary>
		/// The position is ignored, so no spin results, unlike Unity.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) => velocity += force / mass * Time.fixedDeltaTime;
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
	}

	public class Animator : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class PropertyAttribute : Attribute { }
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour { }
}

namespace UnityEngine.Assertions
{
	public static class Assert { }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
		/// <summary>
		/// The scene is replaced at once here, while Unity's LoadScene completes in the next frame.
		/// </summary>
		public static void LoadScene(string sceneName) => Engine.Load(Engine.scenes.FindIndex(s => s.name == sceneName));

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			AsyncOperation load = new AsyncOperation { sceneIndex = sceneBuildIndex };
			Engine.loading.Add(load);
			return load;
		}
	}
}
