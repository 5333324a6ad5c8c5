// Stand-in for the Unity player's native side: the player loop (OnEnable, Start, Update,
// coroutines, OnApplicationQuit), scaled time, input, the screen and scene loading. The host
// (example/) steps its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		public static float frameLength = 0.02f;
		public static List<GameObject> objects = new List<GameObject>();
		// Builds the scene of the index that SceneManager.LoadScene asked for.
		public static Action<int> sceneLoader;
		public static bool quit;
		internal static int frameCount, sceneToLoad = -1;
		static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		internal static void Add(GameObject go) { objects.Add(go); }

		// A message method of that name, whatever its access, on the type or a base type.
		internal static MethodInfo Message(Type type, string name)
		{
			string key = type.FullName + "." + name;
			if (!messages.TryGetValue(key, out MethodInfo m)) {
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = m;
			}
			return m;
		}

		static void Send(Component c, string name)
		{
			MethodInfo m = Message(c.GetType(), name);
			try {
				m?.Invoke(c, null);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
		}

		// Every component of the scene, in creation order.
		static List<Component> All()
		{
			List<Component> all = new List<Component>();
			foreach (GameObject go in objects) all.AddRange(go.components);
			return all;
		}

		// The components that are enabled on an active object.
		internal static List<Component> Live()
		{
			return All().FindAll(c => c.Live);
		}

		// Destroys every object of the scene; assets stay.
		internal static void Unload()
		{
			foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
		}

		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = frameLength * Time.timeScale;
			Time.now += Time.deltaTime;
			foreach (Component c in All()) {
				bool live = c.Live;
				if (live && !c.live) Send(c, "OnEnable");
				c.live = live;
			}
			foreach (Component c in Live())
				if (!c.started) {
					c.started = true;
					Send(c, "Start");
				}
			foreach (Component c in Live())
				Send(c, "Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner.Live && !co.done && co.frame < frameCount && Time.now - co.since >= co.wait - 1e-5)
					Step(co);
			coroutines.RemoveAll(co => co.done || !co.owner.Live);
			Input.touches.Clear();
			Input.keys.Clear();
			if (sceneToLoad >= 0) {
				int index = sceneToLoad;
				sceneToLoad = -1;
				Unload();
				sceneLoader(index);
				// As in Unity, the new scene runs its first frame before it is drawn or gets input.
				Frame();
			}
		}

		// Runs frames for that many seconds of frame time, or until the program quits.
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f && !quit; t += frameLength) Frame();
		}

		internal static Coroutine Start(MonoBehaviour owner, string name, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, name = name, routine = routine };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void Stop(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == owner && co.name == name) co.done = true;
		}

		static void Step(Coroutine co)
		{
			try {
				co.done = !co.routine.MoveNext();
			} catch (Exception e) {
				Debug.Log(e);
				co.done = true;
			}
			co.frame = frameCount;
			co.since = Time.now;
			co.wait = co.routine.Current is WaitForSeconds w ? w.seconds : 0;
		}

		internal static void Quit()
		{
			foreach (Component c in Live()) Send(c, "OnApplicationQuit");
			quit = true;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		internal double since;
		internal float wait;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		internal static double now;
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time { get { return (float)now; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static List<Touch> touches = new List<Touch>();
		internal static List<KeyCode> keys = new List<KeyCode>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		// Host hooks: a tap or a key press seen during the next frame.
		public static void Tap(Vector2 position) { touches.Add(new Touch { phase = TouchPhase.Began, position = position }); }
		public static void Press(KeyCode key) { keys.Add(key); }
	}

	public enum KeyCode { Escape = 27 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static int sleepTimeout;
	}

	public static class Application
	{
		public static void Quit() { Player.Quit(); }
	}

	namespace SceneManagement
	{
		public static class SceneManager
		{
			// The scene is changed at the end of the frame.
			public static void LoadScene(int sceneBuildIndex) { Player.sceneToLoad = sceneBuildIndex; }
		}
	}
}
