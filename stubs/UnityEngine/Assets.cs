// Stand-in for the Unity engine (UnityEngine): assets loaded by name from the Resources folder
// beside the running program, and PlayerPrefs kept in a file there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class Font : Object
	{
	}

	public static class Resources
	{
		/// <summary>
		/// The file's type gives the asset's: .png a Texture2D, .wav an AudioClip, .ttf a Font.
		/// </summary>
		public static Object Load (string path)
		{
			string file = Directory.GetFiles (Path.Combine (AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault ();
			Object asset = Path.GetExtension (file) switch
			{
				".png" => new Texture2D (),
				".wav" => new AudioClip (),
				".ttf" => new Font (),
				_ => null
			};
			if (asset != null)
				asset.name = path;
			return asset;
		}
	}

	/// <summary>
	/// Save writes the values to a file that the next start reads.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static readonly Dictionary<string, int> values = File.Exists (file)
			? File.ReadAllLines (file).Select (line => line.Split ('=')).ToDictionary (pair => pair[0], pair => int.Parse (pair[1]))
			: new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue) => values.TryGetValue (key, out int value) ? value : defaultValue;

		public static void SetInt (string key, int value) => values[key] = value;

		public static void Save () => File.WriteAllLines (file, values.Select (pair => pair.Key + "=" + pair.Value));
	}
}
