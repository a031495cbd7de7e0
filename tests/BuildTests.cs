/*
 * Checks through the host that the third vehicle button stores Bus in both static fields and opens
 * mode selection, and that a finger on the screen's left half turns both front wheels to -10.
 */
using UnityEngine;
using Xunit;

public class BuildTests
{
	[Fact]
	public void VehicleChoiceSetsTheVehicleAndOpensTheModes ()
	{
		Game.Start ();
		Assert.Contains ("scene MainMenu", Game.Do ("click 180 140", "key Escape"));
		string printed = Game.Do ("click 180 140", Game.Choice (2));
		Assert.Equal ("Bus", SmoothFollow.DrivingVehicle);
		Assert.Equal ("Bus", SmoothFollow.CarTag);
		Assert.EndsWith ("scene ModeSelection\n", printed);
	}

	[Fact]
	public void AFingerOnTheLeftHalfSteers ()
	{
		Game.Start ();
		Game.Drive (0, 0, 1);
		PlayerCar_Script car = Game.Car;
		Game.Do ("touch 1 0 300", "wait 0.1");
		Assert.Equal (-10, car.FrontLeftWheel.steerAngle);
		Assert.Equal (-10, car.FrontRightWheel.steerAngle);
		// A finger on the right half steers nothing, so the angle returns to zero.
		Game.Do ("lift 1", "touch 2 1000 100", "wait 0.1");
		Assert.Equal (0, car.FrontLeftWheel.steerAngle);
		Game.Do ("lift 2");
	}
}
