// Stand-in for the Unity engine (UnityEngine): the player loop, scene loading, Application, Time,
// Screen and Input. The host registers the scenes, builds each one's objects, sets the input and
// drives the frames; a frame is 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's part that the host drives: the scenes in build order, the loaded scene's
	/// objects and the frame loop.
	/// </summary>
	public static class Player
	{
		public static string[] levels;
		public static Func<string, GameObject[]> build;
		public static bool quit;
		internal static string pendingLevel;
		static readonly List<GameObject> roots = new List<GameObject> ();
		static readonly List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>> ();

		static void Walk (GameObject o, List<GameObject> all)
		{
			all.Add (o);
			foreach (Transform child in o.transform.children)
				Walk (child.gameObject, all);
		}

		static List<GameObject> All ()
		{
			var all = new List<GameObject> ();
			foreach (GameObject root in roots)
				if (root.transform.parent == null)
					Walk (root, all);
			return all;
		}

		/// <summary>
		/// The loaded scene's active objects, each parent before its children.
		/// </summary>
		public static List<GameObject> Objects () => All ().FindAll (o => o.activeInHierarchy);

		static List<MonoBehaviour> Behaviours () => Objects ().SelectMany (o => o.GetComponents<MonoBehaviour> ()).ToList ();

		/// <summary>
		/// Brings an object into the scene: each of its behaviours wakes, enabled or not.
		/// </summary>
		internal static void Add (GameObject root)
		{
			roots.Add (root);
			var all = new List<GameObject> ();
			Walk (root, all);
			foreach (MonoBehaviour behaviour in all.SelectMany (o => o.GetComponents<MonoBehaviour> ()))
				Send (behaviour, "Awake");
		}

		public static void Load (string level)
		{
			foreach (GameObject o in All ())
				foreach (Object part in o.GetComponents<Component> ().Append<Object> (o))
					part.destroyed = true;
			roots.Clear ();
			routines.Clear ();
			Application.loadedLevelName = level;
			Application.loadedLevel = Array.IndexOf (levels, level);
			Time.timeSinceLevelLoad = 0;
			foreach (GameObject root in build (level))
				Add (root);
		}

		/// <summary>
		/// One frame: Start for the newly enabled behaviours, Update, the due coroutines,
		/// LateUpdate, then OnGUI twice as in Unity, an input pass that takes the click and a
		/// repaint pass, whose calls GUI keeps. A scene load asked for takes effect at the end.
		/// </summary>
		public static void Frame ()
		{
			Time.deltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours ())
				if (behaviour.enabled && !behaviour.started)
				{
					behaviour.started = true;
					Send (behaviour, "Start");
				}
			Each ("Update");
			foreach (var routine in routines.ToArray ())
				if (Time.time >= routine.Value)
				{
					routines.Remove (routine);
					Step (routine.Key);
				}
			Each ("LateUpdate");
			GUI.Begin (Input.GetMouseButton (0));
			Each ("OnGUI");
			GUI.Begin (false);
			Each ("OnGUI");
			Input.keysDown.Clear ();
			Input.mouseButton = false;
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load (level);
			}
		}

		static void Each (string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours ())
				if (behaviour.enabled && behaviour.started)
					Send (behaviour, message);
		}

		/// <summary>
		/// Calls a message method of the component whatever its access, if it has one.
		/// </summary>
		public static void Send (Component component, string message, params object[] args)
		{
			MethodInfo method = component.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (component, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void Step (IEnumerator routine)
		{
			if (routine.MoveNext ())
				routines.Add (new KeyValuePair<IEnumerator, float> (routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static int loadedLevel;

		public static void LoadLevel (string name) => Player.pendingLevel = name;

		public static void LoadLevel (int index) => LoadLevel (Player.levels[index]);

		/// <summary>
		/// There is no browser: the address is printed.
		/// </summary>
		public static void OpenURL (string url) => Console.WriteLine ("url " + url);

		public static void Quit ()
		{
			Console.WriteLine ("quit");
			Player.quit = true;
		}
	}

	public static class Time
	{
		public static float time, deltaTime, timeSinceLevelLoad, timeScale = 1;
	}

	/// <summary>
	/// As in the engine, the size can't be read while a script is constructed (field initializers).
	/// </summary>
	public static class Screen
	{
		internal static bool constructing;

		public static int width => Size (1280);

		public static int height => Size (720);

		static int Size (int size) => constructing ? throw new InvalidOperationException ("Screen size read from a script constructor; read it in Awake or Start") : size;
	}

	/// <summary>
	/// Set by the host: keys down this frame, the left mouse button, the mouse position (origin at
	/// the bottom left) and the fingers held.
	/// </summary>
	public static class Input
	{
		public static readonly List<KeyCode> keysDown = new List<KeyCode> ();
		public static readonly List<Touch> held = new List<Touch> ();
		public static Vector3 mousePosition;
		public static bool mouseButton;

		public static Touch[] touches => held.ToArray ();

		public static bool GetKeyDown (KeyCode key) => keysDown.Contains (key);

		public static bool GetKey (string name) => keysDown.Exists (k => k.ToString ().ToLowerInvariant () == name);

		public static bool GetMouseButton (int button) => button == 0 && mouseButton;
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
	}

	public enum KeyCode
	{
		Space,
		Escape
	}
}
