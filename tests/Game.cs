// Drives the host as a user would, from MainMenu, and reads what it printed and drew. The engine's
// state is static, so the tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Game
{
	static StringWriter output;

	public static void Start ()
	{
		output = new StringWriter ();
		Console.SetOut (output);
		Host.Start ();
	}

	/// <summary>
	/// Runs the commands and gives what they printed.
	/// </summary>
	public static string Do (params string[] commands)
	{
		output.GetStringBuilder ().Clear ();
		foreach (string command in commands)
			Host.Run (command);
		return output.ToString ();
	}

	/// <summary>
	/// The buttons of the vehicle and mode menus stand side by side at these points.
	/// </summary>
	public static string Choice (int index) => $"click {288 + 352 * index} 360";

	public static string Tile (int level) => $"click {175 + 154 * ((level - 1) % 7)} {124 + 137 * ((level - 1) / 7)}";

	/// <summary>
	/// From MainMenu to the gameplay scene at that level, with the progress that opens it, then
	/// the Play button.
	/// </summary>
	public static void Drive (int vehicle, int mode, int level)
	{
		Do ("click 180 140", Choice (vehicle), Choice (mode));
		PlayerPrefs.SetInt (SmoothFollow.CarTag + "_Level", level);
		Do (Tile (level), "click 1150 640", "wait 0.1");
	}

	public static bool Drawn (string text) => GUI.calls.Exists (call => call.text == text);

	public static PlayerCar_Script Car => GameObject.FindGameObjectWithTag (SmoothFollow.CarTag).GetComponent<PlayerCar_Script> ();
}
