/*
 * Plays levels through the host from MainMenu and checks the gameplay scene. It covers the spawn
 * and circling camera before Play, the touch and key controls, gears from wheel rpm, the park
 * timer, parking and crash outcomes with their ads, pause, and camera views. Progress goes into
 * PlayerPrefs under the vehicle tag plus "_Level" before a tile is clicked, because a tile opens
 * only up to that value. Vehicle choice 0 stores the tag Tractor.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests
{
	[Fact]
	public void LevelStartSpawnsTheCarAndCirclesTheCameraUntilPlay ()
	{
		Game.Start ();
		Game.Do ("click 180 140", Game.Choice (1), Game.Choice (1));
		// Choice 1 stores this tag, so the key opens tile 3.
		PlayerPrefs.SetInt ("Rory_Level", 3);
		Game.Do (Game.Tile (3), "wait 0.5");
		Assert.Equal (new[] { "Level3" }, Player.Objects ().Select (o => o.name).Where (name => name.StartsWith ("Level")));
		PlayerCar_Script car = Game.Car;
		// The car spawns facing 270 degrees and stays disabled until Play.
		Assert.Equal (270, car.transform.eulerAngles.y, 2);
		Assert.False (car.enabled);
		Transform camera = GameObject.Find ("Camera").transform;
		Vector3 before = camera.position;
		Game.Do ("wait 0.5");
		Vector3 toCenter = GameObject.Find ("ParkingCenter").transform.position - camera.position;
		Assert.NotEqual (before, camera.position);
		// Only x and z of forward are compared with the normalised direction to ParkingCenter, so
		// the camera turns to face the center as it moves, whatever its tilt.
		Assert.Equal (toCenter.x / toCenter.magnitude, camera.forward.x, 3);
		Assert.Equal (toCenter.z / toCenter.magnitude, camera.forward.z, 3);
		Game.Do ("click 1150 640", "wait 0.5");
		Assert.True (car.enabled);
		Assert.True (car.GetComponent<TouchSteering> ().enabled);
		// After Play the camera sits 10 units along x from the car, at the same z.
		Assert.Equal (car.transform.position.x + 10, camera.position.x, 2);
		Assert.Equal (car.transform.position.z, camera.position.z, 2);
	}

	[Fact]
	public void TouchControlsDriveReverseBrakeAndLight ()
	{
		Game.Start ();
		Game.Drive (0, 0, 1);
		PlayerCar_Script car = Game.Car;
		Renderer light = car.transform.FindChild ("Left_Light").renderer;
		// 1150,600 is accelerate: positive torque, the accel_On sprite, a green light and emission
		// 15.
		Game.Do ("touch 1 1150 600", "wait 0.1");
		Assert.True (car.FrontLeftWheel.motorTorque > 0);
		Assert.True (Game.Drawn ("accel_On"));
		Assert.Equal (Color.green, light.material.color);
		Assert.Equal (15, car.transform.FindChild ("ParticleSystem").particleSystem.emissionRate);
		// A tap at 1100,300 flips into reverse, so the same accelerate touch now gives negative
		// torque.
		Game.Do ("lift 1", "touch 2 1100 300", "lift 2", "touch 1 1150 600", "wait 0.1");
		Assert.True (car.FrontLeftWheel.motorTorque < 0);
		// The second tap flips back before the touch at 950,550 brakes with 50 under a red light.
		Game.Do ("lift 1", "touch 2 1100 300", "lift 2", "touch 3 950 550", "wait 0.1");
		Assert.Equal (50, car.FrontLeftWheel.brakeTorque);
		Assert.Equal (Color.red, light.material.color);
		// With no finger down all torque is zero and the light turns yellow.
		Game.Do ("lift 3", "wait 0.1");
		Assert.Equal (0, car.FrontLeftWheel.brakeTorque);
		Assert.Equal (0, car.FrontLeftWheel.motorTorque);
		Assert.Equal (Color.yellow, light.material.color);
		// Space brakes with 100, twice the touch brake.
		Game.Do ("key Space");
		Assert.Equal (100, car.FrontRightWheel.brakeTorque);
	}

	[Fact]
	public void GearsShiftByWheelRpmAndPitchStaysInRange ()
	{
		Game.Start ();
		Game.Drive (0, 0, 1);
		PlayerCar_Script car = Game.Car;
		// Wheel rpm 100 gives gear 1 at pitch 2, and rpm 30 drops to gear 0 with pitch between 1
		// and 2.
		Game.Do ("rpm 100");
		Assert.Equal (1, car.CurrentGear);
		Assert.Equal (2, car.audio.pitch);
		Game.Do ("rpm 30");
		Assert.Equal (0, car.CurrentGear);
		Assert.InRange (car.audio.pitch, 1, 2);
	}

	[Fact]
	public void ParkTimerRunsOutIntoTheFailedDialog ()
	{
		Game.Start ();
		Game.Drive (0, 0, 1);
		// The timer starts at 200 seconds, drawn as 3:20, or as 3:19 once a frame has passed.
		Assert.True (Game.Drawn ("3:19") || Game.Drawn ("3:20"));
		Assert.False (Game.Drawn ("failed-frame"));
		Assert.Equal ("ad shown", Game.Do ("wait 201").Trim ());
		Assert.True (Game.Drawn ("failed-frame"));
	}

	[Fact]
	public void ParkingSavesTheNextLevelAndShowsAnAdEveryFifthLevel ()
	{
		Game.Start ();
		Game.Drive (0, 0, 4);
		// Parking on level 4 prints nothing, since no ad is due, and raises progress to 5.
		Assert.Equal ("", Game.Do ("hit Tractor Target", "wait 0.1"));
		Assert.True (Game.Drawn ("level-cmplted-frame"));
		Assert.Equal (5, PlayerPrefs.GetInt ("Tractor_Level", 1));
		// 640,540 on the complete dialog reloads the vehicle scene at level 5 without raising
		// progress again.
		Assert.Equal ("scene Tractor", Game.Do ("click 640 540").Trim ());
		Assert.Equal (5, SmoothFollow.level);
		Assert.Equal (5, PlayerPrefs.GetInt ("Tractor_Level", 1));
		// Level 5 is a fifth level, so completing it prints the ad.
		Assert.Equal ("ad shown", Game.Do ("click 1150 640", "wait 0.1", "hit Tractor Target", "wait 0.1").Trim ());
		Assert.Equal ("scene LevelsMenu", Game.Do ("click 640 310").Trim ());
		Game.Do ("wait 0.02");
		var tiles = GUI.calls.FindAll (call => call.kind == "Button").ConvertAll (call => call.text);
		// Open tiles are drawn as 1 and locked ones as 2, so indexes 5 and 6, tiles 6 and 7, show
		// progress 6 after level 5.
		Assert.Equal (new[] { "1", "2" }, tiles.GetRange (5, 2));
	}

	[Fact]
	public void ObstaclesCrashWithOneAdButTerrainBlocksAndPathsDoNot ()
	{
		Game.Start ();
		Game.Drive (0, 0, 1);
		// None of these pairings fails the level: terrain, a road path, a log against the tractor,
		// and a rock against terrain.
		Assert.Equal ("", Game.Do ("hit Tractor Terrain", "hit Tractor Log wood_block", "hit Tractor Road Path", "hit Terrain Rock", "wait 0.1"));
		Assert.False (Game.Drawn ("failed-frame"));
		foreach (string crash in new[] { "hit Tractor Rock", "hit Terrain Log wood_block", "hit Trailer Rock" })
		{
			// Each crash prints the ad once and shows the failed dialog; 640,360 reloads the scene
			// and Play starts it again.
			Assert.Equal ("ad shown", Game.Do (crash, "wait 1").Trim ());
			Assert.True (Game.Drawn ("failed-frame"));
			Assert.Equal ("scene Tractor", Game.Do ("click 640 360").Trim ());
			Game.Do ("click 1150 640", "wait 0.1");
		}
		// The ad prints on the crash itself, before 640,490 leaves for LevelsMenu.
		Assert.Equal ("ad shown\nscene LevelsMenu", Game.Do ("hit Tractor Rock", "click 640 490").Trim ());
	}

	[Fact]
	public void PauseStopsTimeUntilResumeOrASecondEscape ()
	{
		Game.Start ();
		Game.Drive (0, 0, 1);
		// Escape pauses with timeScale 0, so a second of wait leaves Time.time unchanged.
		Game.Do ("key Escape");
		Assert.True (Game.Drawn ("pause-menu-frame"));
		Assert.Equal (0, Time.timeScale);
		float time = Time.time;
		Game.Do ("wait 1");
		Assert.Equal (time, Time.time);
		// 640,310 is Resume.
		Game.Do ("click 640 310", "wait 0.1");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Game.Drawn ("pause-menu-frame"));
		// A second Escape resumes as well, and the HUD draws the level again.
		Game.Do ("key Escape", "key Escape", "wait 0.1");
		Assert.Equal (1, Time.timeScale);
		Assert.True (Game.Drawn ("Level : 1"));
		// 60,60 is the on-screen pause button; 640,540 in its menu goes to MainMenu.
		Game.Do ("click 60 60");
		Assert.True (Game.Drawn ("pause-menu-frame"));
		Assert.Equal ("scene MainMenu", Game.Do ("click 640 540").Trim ());
	}

	[Fact]
	public void CameraButtonStepsThroughFourViewsAndBack ()
	{
		Game.Start ();
		Game.Drive (1, 0, 1);
		SmoothFollow follow = GameObject.Find ("Camera").GetComponent<SmoothFollow> ();
		var heights = new float[4];
		for (int i = 0; i < 4; i++)
		{
			// Each click disables SmoothFollow and sets the camera at a fixed height over the car,
			// 8, 3, 16 then 13; the fifth click hands control back to SmoothFollow.
			Game.Do ("click 1190 40");
			Assert.False (follow.enabled);
			heights[i] = MathF.Round (follow.transform.position.y - Game.Car.transform.position.y, 2);
		}
		Assert.Equal (new[] { 8f, 3f, 16f, 13f }, heights);
		Game.Do ("click 1190 40");
		Assert.True (follow.enabled);
	}
}
