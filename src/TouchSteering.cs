using UnityEngine;

/// <summary>
/// Steering for the touch controls. While enabled, a finger on the left half of the screen sets
/// PlayerCar_Script.xAxis in proportion to its x: -1 at the left edge, 0 at a quarter of the width
/// and 1 at the middle. With no finger there the wheels go straight.
/// </summary>
public class TouchSteering : MonoBehaviour
{
	public void Update ()
	{
		PlayerCar_Script.xAxis = 0;
		foreach (Touch touch in Input.touches)
		{
			if (touch.position.x < Screen.width / 2)
			{
				PlayerCar_Script.xAxis = touch.position.x * 4 / Screen.width - 1;
			}
		}
	}
}
