// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members that the game's scripts, the FPS kit stand-ins, the example and the tests call, plus Engine,
// the frame loop that the Unity player runs (Awake, Start, Update, coroutines, Invoke, Destroy, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static KeyCode Down, Up;
		public static bool Quit;
		internal static int frameCount;
		internal static readonly Stopwatch clock = Stopwatch.StartNew();
		internal static double Now { get { return clock.Elapsed.TotalSeconds; } }
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<(MonoBehaviour by, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
		internal static int sceneToLoad = -1;

		public static void Frame()
		{
			frameCount++;
			List<MonoBehaviour> live = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			// Awake and Start both wait for the first Frame in which the object is active, whereas
			// Unity runs Awake as soon as a component is added or its scene loads.
			foreach (MonoBehaviour b in live.Where(b => !b.awoken))
			{
				b.awoken = true;
				b.Call("Awake");
			}
			foreach (MonoBehaviour b in live.Where(b => !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
			foreach (MonoBehaviour b in live)
				b.Call("Update");
			foreach (Routine r in routines.ToList())
				if (!r.by)
					routines.Remove(r);
				else if (routines.Contains(r) && r.frame <= frameCount && r.at <= Now)
					r.Step();
			foreach (var i in invokes.Where(i => i.at <= Now).ToList())
			{
				invokes.Remove(i);
				if (i.by)
					i.by.Call(i.method);
			}
			foreach (var d in destroys.Where(d => d.at <= Now).ToList())
			{
				destroys.Remove(d);
				d.obj.Kill();
			}
			Down = Up = KeyCode.None;
			if (sceneToLoad >= 0)
			{
				var scene = SceneManagement.SceneManager.BuildSettings[sceneToLoad];
				sceneToLoad = -1;
				foreach (GameObject o in Objects.ToList())
					if (!o.Kept)
						o.Kill();
				Console.WriteLine("scene loaded: " + scene.name);
				scene.build();
			}
		}
	}

	internal class Routine
	{
		internal MonoBehaviour by;
		internal string name;
		internal IEnumerator it;
		internal int frame;
		internal double at;

		internal void Step()
		{
			if (!it.MoveNext())
			{
				Engine.routines.Remove(this);
				return;
			}
			frame = Engine.frameCount + 1;
			WaitForSeconds wait = it.Current as WaitForSeconds;
			// Any yield besides WaitForSeconds waits one frame, so a nested IEnumerator is not run
			// as Unity runs it, and the wait uses wall-clock rather than scaled game time.
			at = wait == null ? 0 : Engine.Now + wait.seconds;
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		internal virtual void Kill()
		{
			destroyed = true;
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.destroys.Add((obj, Engine.Now + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool Kept
		{
			get { return kept || (transform.parent != null && transform.parent.gameObject.Kept); }
		}

		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public void SetActive(bool value)
		{
			// Only sets the flag; Unity would also call OnEnable or OnDisable, which this stub
			// never does.
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { name = name, gameObject = this };
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			// Includes inactive children, whereas Unity's default overload searches only active
			// objects.
			return Engine.Objects.Where(o => o.transform.Under(transform)).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		public void SendMessage(string methodName, object value)
		{
			// Calls nothing and reports no error where no method matches, while Unity's default
			// SendMessage logs an error for a missing receiver.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				b.Call(methodName, value);
		}

		internal override void Kill()
		{
			foreach (GameObject o in Engine.Objects.Where(o => o.transform.Under(transform)).ToList())
			{
				o.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList().ForEach(b => b.Call("OnDestroy"));
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
				Engine.Objects.Remove(o);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInParent<T>() where T : Component
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<T>() is T found)
					return found;
			return null;
		}

		internal override void Kill()
		{
			// Calls no OnDestroy, though Unity calls it when a single MonoBehaviour is destroyed.
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;

		internal bool Under(Transform ancestor)
		{
			return this == ancestor || (parent != null && parent.Under(ancestor));
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal object Call(string methodName, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(methodName, Any);
			return method == null ? null : method.Invoke(this, args);
		}

		public void StartCoroutine(string methodName)
		{
			Start(methodName, (IEnumerator)Call(methodName));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Start(null, routine);
		}

		void Start(string methodName, IEnumerator routine)
		{
			Routine r = new Routine { by = this, name = methodName, it = routine };
			Engine.routines.Add(r);
			r.Step();
		}

		public void StopCoroutine(string methodName)
		{
			Engine.routines.RemoveAll(r => r.by == this && r.name == methodName);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Engine.Now + time));
		}

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class Camera : Component
	{
		public static Camera main
		{
			get { return Engine.Objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public class Collider : Component
	{
	}

	public class AudioSource : Component
	{
		public bool mute;
		public AudioClip clip;

		public void Play()
		{
			if (!mute)
				Console.WriteLine("sound: " + clip.name);
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class Sprite : Object
	{
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>
	/// Has no fields, unlike Unity's Vector3, so positions carry no coordinates.
	/// </summary>
	public struct Vector3
	{
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public enum KeyCode
	{
		None,
		Escape = 27
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.Down == key;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return Engine.Up == key;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Keeps only ints in memory, so nothing survives the process, unlike Unity, which stores
		/// prefs on disk.
		/// </summary>
		static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return prefs.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static void DeleteKey(string key)
		{
			prefs.Remove(key);
		}

		public static void DeleteAll()
		{
			prefs.Clear();
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class Application
	{
		public static string bundleIdentifier;

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Engine.Quit = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open " + url);
		}
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Slider : Component
	{
		public float maxValue, value;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static (string name, Action build)[] BuildSettings;

		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.sceneToLoad = sceneBuildIndex;
		}

		public static void LoadSceneAsync(string sceneName)
		{
			LoadScene(Array.FindIndex(BuildSettings, s => s.name == sceneName));
		}
	}
}
