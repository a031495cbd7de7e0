/*
 * Checks the main menu buttons, the sound toggle, the mode cards and the level tiles by clicking
 * at screen points through the host, then compares the printed scene, url or quit line and the
 * recorded GUI calls.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuButtonsOpenTheirPagesAndScenesAndQuit ()
	{
		Game.Start ();
		// 600,300 is on no button, so nothing prints.
		Assert.Equal ("", Game.Do ("click 600 300"));
		Assert.Equal ("url https://play.google.com/store/apps/developer?id=Example+Studio", Game.Do ("click 180 260").Trim ());
		Assert.Equal ("url market://details?id=com.examplestudio.tractorcargofarmparking", Game.Do ("click 180 410").Trim ());
		Assert.Equal ("scene CarSelection", Game.Do ("click 180 140").Trim ());
		// The scene change leaves the menu, so Start runs again before quit is tried.
		Game.Start ();
		Assert.Equal ("quit", Game.Do ("click 180 550").Trim ());
		Game.Start ();
		Assert.Equal ("quit", Game.Do ("key Escape").Trim ());
	}

	[Fact]
	public void SoundToggleFlipsTheIconAndMutesTheVehicle ()
	{
		Game.Start ();
		Game.Do ("click 1200 630");
		Assert.False (MainMenu.Sound_Active);
		Assert.True (Game.Drawn ("SoundOff"));
		Game.Drive (0, 0, 1);
		Assert.True (Game.Car.audio.mute);
		Game.Start ();
		// Sound_Active keeps its value across Start, so this click turns sound back on.
		Game.Do ("click 1200 630");
		Assert.True (MainMenu.Sound_Active);
		Game.Drive (0, 0, 1);
		Assert.False (Game.Car.audio.mute);
	}

	[Fact]
	public void HeldCardSinksAndSetsTheParkMode ()
	{
		Game.Start ();
		Game.Do ("click 180 140", Game.Choice (0));
		// The held card is drawn shrunk to 38% and 21% of the 1280x720 screen, 307.2 by 417.6, and
		// only after its click.
		var sunk = new Rect (1280 * 0.38f, 720 * 0.21f, 1280 * 0.24f, 720 * 0.58f);
		Assert.DoesNotContain (GUI.calls, call => call.rect.Equals (sunk));
		Assert.Equal ("scene LevelsMenu", Game.Do (Game.Choice (1)).Trim ());
		Assert.Equal ("City", SmoothFollow.ParkMode);
		Assert.Contains (GUI.calls, call => call.rect.Equals (sunk));
	}

	[Fact]
	public void LevelTilesOpenUpToTheSavedProgress ()
	{
		Game.Start ();
		Game.Do ("click 180 140", Game.Choice (1), Game.Choice (0));
		PlayerPrefs.SetInt ("Rory_Level", 3);
		SmoothFollow.level = 1;
		Game.Do ("wait 0.02");
		var tiles = GUI.calls.FindAll (call => call.kind == "Button").ConvertAll (call => call.text);
		Assert.Equal (new[] { "1", "1", "1", "2" }, tiles.GetRange (0, 4));
		// Tile 4 lies above progress 3, so it prints nothing and level stays 1.
		Assert.Equal ("", Game.Do (Game.Tile (4)));
		Assert.Equal (1, SmoothFollow.level);
		// An open tile sets the level, loads the vehicle scene and draws Loading....
		Assert.Equal ("scene Cars", Game.Do (Game.Tile (2)).Trim ());
		Assert.Equal (2, SmoothFollow.level);
		Assert.True (Game.Drawn ("Loading..."));
		Game.Start ();
		Game.Do ("click 180 140", Game.Choice (1), Game.Choice (0));
		// Escape in LevelsMenu goes back to CarSelection.
		Assert.Equal ("scene CarSelection", Game.Do ("key Escape").Trim ());
	}
}
