// The short host that does Unity's part for the game's scripts on the stand-in engine: it builds
// each scene's objects in code, as the scene files would, and drives frames from typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public const string Usage = "commands: click X Y | key NAME | touch ID X Y | lift ID | hit OBJECT OTHER [TAG] | rpm N | wait S | show";

	public static void Start ()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Player.levels = new[] { "MainMenu", "CarSelection", "ModeSelection", "LevelsMenu", "Tractor", "Cars", "Bus" };
		Player.build = Build;
		Player.quit = false;
		Input.held.Clear ();
		Time.time = 0;
		Time.timeScale = 1;
		Player.Load ("MainMenu");
		Player.Frame ();
	}

	/// <summary>
	/// Runs one command; each but show runs frames. Points are GUI points, with the origin at the
	/// top left.
	/// </summary>
	public static void Run (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		int frames = 1;
		switch (words[0])
		{
		case "click":
			Input.mousePosition = new Vector3 (float.Parse (words[1]), Screen.height - float.Parse (words[2]), 0);
			Input.mouseButton = true;
			break;
		case "key":
			Input.keysDown.Add (Enum.Parse<KeyCode> (words[1], true));
			break;
		case "touch":
			var touch = new Touch { fingerId = int.Parse (words[1]), position = new Vector2 (float.Parse (words[2]), Screen.height - float.Parse (words[3])) };
			Input.held.RemoveAll (t => t.fingerId == touch.fingerId);
			Input.held.Add (touch);
			break;
		case "lift":
			Input.held.RemoveAll (t => t.fingerId == int.Parse (words[1]));
			break;
		case "hit":
			Hit (words[1], words[2], words.Length > 3 ? words[3] : "Untagged");
			break;
		case "rpm":
			foreach (WheelCollider wheel in Player.Objects ().SelectMany (o => o.GetComponents<WheelCollider> ()))
				wheel.rpm = float.Parse (words[1]);
			break;
		case "wait":
			frames = (int) Math.Round (float.Parse (words[1]) * 60);
			break;
		case "show":
			Show ();
			return;
		default:
			throw new ArgumentException (line);
		}
		for (int i = 0; i < frames && !Player.quit; i++)
			Player.Frame ();
	}

	/// <summary>
	/// The scene object touches a collider of that name and tag: its scripts' OnCollisionEnter run,
	/// enabled or not.
	/// </summary>
	static void Hit (string name, string other, string tag)
	{
		GameObject target = GameObject.Find (name);
		if (!target)
		{
			Console.WriteLine ("no object " + name);
			return;
		}
		var collision = new Collision { collider = new GameObject (other) { tag = tag }.AddComponent<Collider> () };
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour> ())
			Player.Send (script, "OnCollisionEnter", collision);
	}

	/// <summary>
	/// The last frame's GUI calls, then each active object with its place, its engine components'
	/// values and whether each script is enabled.
	/// </summary>
	static void Show ()
	{
		foreach (var (kind, r, text) in GUI.calls)
			Console.WriteLine ($"{kind} {r.x:0.#},{r.y:0.#} {r.width:0.#}x{r.height:0.#} {text}");
		foreach (GameObject o in Player.Objects ())
		{
			string line = $"{o.name} at {o.transform.position} angles {o.transform.eulerAngles}";
			foreach (Component part in o.GetComponents<Component> ())
			{
				if (part is MonoBehaviour script)
					line += $"; {part.GetType ().Name} {(script.enabled ? "enabled" : "disabled")}";
				else if (!(part is Transform))
					line += $"; {part.GetType ().Name}" + string.Concat (part.GetType ().GetFields ().Select (f => $" {f.Name}={f.GetValue (part)}"));
			}
			Console.WriteLine (line);
		}
	}

	/// <summary>
	/// Each scene's objects, as its scene file would hold them. Each menu holds its script. A
	/// gameplay scene holds the camera first, so that SmoothFollow starts before the vehicles.
	/// </summary>
	static GameObject[] Build (string scene)
	{
		Console.WriteLine ("scene " + scene);
		switch (scene)
		{
		case "MainMenu":
			return Menu<MainMenu> (scene);
		case "CarSelection":
			return Menu<CarSelection> (scene);
		case "ModeSelection":
			return Menu<ModeSelection> (scene);
		case "LevelsMenu":
			return Menu<LevelSelection> (scene);
		}
		var camera = new GameObject ("Camera");
		camera.transform.position = new Vector3 (0, 10, -30);
		var follow = camera.AddComponent<SmoothFollow> ();
		follow.mLevels = Enumerable.Range (1, 28).Select (i => new GameObject ("Level" + i)).ToArray ();
		follow.mCars = new[] { Vehicle ("Car", "Rory") };
		follow.mBus = Vehicle ("Bus", "Bus");
		var center = new GameObject ("ParkingCenter");
		follow.ParkingCenter = center.transform;
		var start = new GameObject ("Start");
		start.transform.position = new Vector3 (0, 0, -15);
		var terrain = new GameObject ("Terrain");
		terrain.AddComponent<Terrain_Script> ();
		var target = new GameObject ("Target");
		target.transform.position = new Vector3 (0, 0, 15);
		var objects = new List<GameObject> { camera, center, start, new GameObject ("parkarea"), target, terrain };
		objects.AddRange (follow.mLevels);
		if (scene == "Tractor")
		{
			GameObject tractor = Vehicle ("Tractor", "Tractor");
			Part (tractor, "ParticleSystem").AddComponent<ParticleSystem> ();
			Part (tractor, "Left_Light").AddComponent<Renderer> ();
			Part (tractor, "Right_Light").AddComponent<Renderer> ();
			tractor.transform.position = start.transform.position;
			var trailer = new GameObject ("Trailer");
			trailer.transform.position = new Vector3 (0, 0, -21);
			trailer.AddComponent<Trailer_Script> ();
			objects.Add (tractor);
			objects.Add (trailer);
		}
		return objects.ToArray ();
	}

	static GameObject[] Menu<T> (string scene) where T : MonoBehaviour
	{
		var menu = new GameObject (scene);
		menu.AddComponent<T> ();
		return new[] { menu };
	}

	/// <summary>
	/// A vehicle with its driving scripts, body, engine sound, two front wheels and three gears.
	/// </summary>
	static GameObject Vehicle (string name, string tag)
	{
		var vehicle = new GameObject (name) { tag = tag };
		var car = vehicle.AddComponent<PlayerCar_Script> ();
		vehicle.AddComponent<TouchSteering> ();
		vehicle.AddComponent<Rigidbody> ();
		vehicle.AddComponent<AudioSource> ();
		car.FrontLeftWheel = Part (vehicle, "FrontLeftWheel").AddComponent<WheelCollider> ();
		car.FrontRightWheel = Part (vehicle, "FrontRightWheel").AddComponent<WheelCollider> ();
		car.GearRatio = new[] { 4f, 2f, 1f };
		return vehicle;
	}

	static GameObject Part (GameObject vehicle, string name)
	{
		var part = new GameObject (name);
		part.transform.parent = vehicle.transform;
		return part;
	}
}
