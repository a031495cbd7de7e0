using UnityEngine;

/// <summary>
/// Vehicle choice. Each button sets the scene LevelSelection loads and the tag that SmoothFollow
/// spawns and progress is saved under, then opens the parking mode menu.
/// </summary>
public class CarSelection : MonoBehaviour
{
	int w, h;

	public void Start ()
	{
		w = Screen.width;
		h = Screen.height;
	}

	public void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Application.LoadLevel ("MainMenu");
		}
	}

	public void OnGUI ()
	{
		if (GUI.Button (new Rect (w * 0.1f, h * 0.4f, w * 0.25f, h * 0.2f), "Tractor"))
		{
			SelectVehicle ("Tractor", "Tractor");
		}
		if (GUI.Button (new Rect (w * 0.375f, h * 0.4f, w * 0.25f, h * 0.2f), "Car"))
		{
			SelectVehicle ("Cars", "Rory");
		}
		if (GUI.Button (new Rect (w * 0.65f, h * 0.4f, w * 0.25f, h * 0.2f), "Bus"))
		{
			SelectVehicle ("Bus", "Bus");
		}
	}

	public void SelectVehicle (string vehicle, string tag)
	{
		SmoothFollow.DrivingVehicle = vehicle;
		SmoothFollow.CarTag = tag;
		Application.LoadLevel ("ModeSelection");
	}
}
