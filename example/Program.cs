// Starts the game at MainMenu on the stand-in engine and runs the commands typed on standard
// input, one a line, until the game quits or the input ends.
using System;
using UnityEngine;

Host.Start ();
string line;
while (!Player.quit && (line = Console.ReadLine ()) != null)
{
	try
	{
		Host.Run (line);
	}
	catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
	{
		Console.WriteLine (Host.Usage);
	}
}
