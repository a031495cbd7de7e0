/*
 * Shows a title and three parking-mode cards. Choosing a card writes the mode name into
 * SmoothFollow.ParkMode and loads the LevelsMenu scene. Start fills a normal and a pressed
 * rectangle for each card. On every GUI pass, HoverControl picks which of the two each card uses
 * before the buttons are drawn.
 */
using UnityEngine;

public class ModeSelection : MonoBehaviour
{
	
	Rect
		VillageRect,
		VillageRectNormal,
		VillageRectHover,

		CityRect,
		CityRectNormal,
		CityRectHover,
	
		MountainRect,
		MountainRectNormal,
		MountainRectHover,
	
		ParkingModeTitleRect;

	public GUIStyle
		VillageStyle,
		CityStyle,
		MountainStyle,
		ParkingModeTitleStyle;

	Vector2 mousePos;

	public void Start ()
	{
		ButtonSizeSetting ();
	}

	public void Update ()
	{

	}
 

	public void ButtonSizeSetting ()
	{  
		// The pressed rectangle is inset by 1% of each screen side and is 1% narrower and 2%
		// shorter, so the card shrinks in place. On a 1280 by 720 screen the village card goes
		// from 320 by 432 to 307.2 by 417.6.
		VillageRectNormal = new Rect (Screen.width * 0.1f, Screen.height * 0.2f, Screen.width * 0.25f, Screen.height * 0.6f);
		VillageRectHover = new Rect (Screen.width * 0.11f, Screen.height * 0.21f, Screen.width * 0.24f, Screen.height * 0.58f);

		CityRectNormal = new Rect (Screen.width * 0.37f, Screen.height * 0.2f, Screen.width * 0.25f, Screen.height * 0.6f);
		CityRectHover = new Rect (Screen.width * 0.38f, Screen.height * 0.21f, Screen.width * 0.24f, Screen.height * 0.58f);

		MountainRectNormal = new Rect (Screen.width * 0.65f, Screen.height * 0.2f, Screen.width * 0.25f, Screen.height * 0.6f);
		MountainRectHover = new Rect (Screen.width * 0.66f, Screen.height * 0.21f, Screen.width * 0.24f, Screen.height * 0.58f);

		ParkingModeTitleRect = new Rect (Screen.width * 0.2f, Screen.height * 0.05f, Screen.width * 0.25f, Screen.height * 0.1f);
	}

	public void OnGUI ()
	{ 
		GUI.Label (ParkingModeTitleRect, "Select Parking Mode", ParkingModeTitleStyle);

		// This must run before the buttons, because the card rectangles start empty and are set
		// only here.
		HoverControl ();

		if (GUI.Button (VillageRect, "", VillageStyle))
		{
			SmoothFollow.ParkMode = "Village";
			Application.LoadLevel ("LevelsMenu");
		}

		if (GUI.Button (CityRect, "", CityStyle))
		{
			SmoothFollow.ParkMode = "City";
			Application.LoadLevel ("LevelsMenu");
		}


		if (GUI.Button (MountainRect, "", MountainStyle))
		{
			SmoothFollow.ParkMode = "Mountain";
			Application.LoadLevel ("LevelsMenu");
		}
	}


	public void HoverControl ()
	{
		// Input.mousePosition counts y up from the bottom, while GUI rectangles count down from
		// the top, so y is flipped. At a height of 720, a mouse y of 700 becomes 20.
		mousePos = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);

		// The test uses the rectangle chosen on the previous pass. A card takes its smaller form
		// only while the left button is held over it.
		if (VillageRect.Contains (mousePos) && Input.GetMouseButton (0))
		{
			VillageRect = VillageRectHover;
		}
		else
		{
			VillageRect = VillageRectNormal;
		}

		if (CityRect.Contains (mousePos) && Input.GetMouseButton (0))
		{
			CityRect = CityRectHover;
		}
		else
		{
			CityRect = CityRectNormal;
		}

		if (MountainRect.Contains (mousePos) && Input.GetMouseButton (0))
		{
			MountainRect = MountainRectHover;
		}
		else
		{
			MountainRect = MountainRectNormal;
		}

	}
}
