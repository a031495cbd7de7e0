/*
 * Draws a level-select screen of 28 tiles inside a framed area and starts the chosen level. Start
 * loads the frame and button textures and sizes the frame and other rectangles from the screen.
 * Each GUI pass, OnGUI lays out a 4 by 7 grid by calling createLevelItem once per tile. A tile is
 * unlocked by a per-car progress value kept in PlayerPrefs. Clicking an unlocked tile stores its
 * number in SmoothFollow.level and loads the gameplay scene for the current vehicle. Escape
 * returns to the CarSelection scene.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
	
	public Texture2D frame, MenuSplash;
	public GUIStyle MainGUI;
	public GUIStyle BGUI;
	public GUIStyle Bbtn;
	public GUIStyle appearbtn;
	public GUIStyle appear1btn;
	int Level, count;
	bool draw_ = true;
	bool loading;
	float x, y, w, h;
	 
	Rect LevelButton, framePos, MenuPos, BbtnPos, loadingPos;
	bool isLocked = true;

	public void Awake ()
	{
		Level = PlayerPrefs.GetInt ("Level", 1);
	 
		x = 0.015f;  
		y = 0.03f;
		// Screen size is captured once here. createLevelItem and GetFontSize scale from these
		// values, so the layout does not follow later resolution changes.
		w = Screen.width;
		h = Screen.height;
	}

	public void Start ()
	{
		frame = Resources.Load ("SelectionFrame") as Texture2D;
		MenuSplash = Resources.Load ("MenuSplash") as Texture2D;
		Bbtn.normal.background = Resources.Load ("Back") as Texture2D;
		Bbtn.hover.background = Resources.Load ("BackOn") as Texture2D;
		Bbtn.active.background = Resources.Load ("BackOn") as Texture2D;
		appearbtn.normal.background = Resources.Load ("1") as Texture2D;
		appearbtn.hover.background = Resources.Load ("1On") as Texture2D;
		appearbtn.active.background = Resources.Load ("1On") as Texture2D;
		appear1btn.normal.background = Resources.Load ("2") as Texture2D;
				
		MenuPos = new Rect (0, 0, Screen.width, Screen.height);
		// The frame height is a fraction of the screen width, not the height, so the frame keeps a
		// fixed aspect. On a 1280-wide screen it is 1152 by about 653 pixels.
		framePos = new Rect (0.05f * MenuPos.width, 0.03f * MenuPos.height, 0.9f * MenuPos.width, 0.51f * MenuPos.width);
		BbtnPos = new Rect (Screen.width * 0.044f, Screen.height * 0.9f, 0.15f * Screen.width, 0.07f * Screen.width);
		loadingPos = new Rect (Screen.width * 0.84f, Screen.height * 0.92f, 0.3f * Screen.width, 0.2f * Screen.width);
	}

	public void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
			Application.LoadLevel ("CarSelection");
		
	}

	public void OnGUI ()
	{
		BGUI.fontSize = 32;
		BGUI.normal.textColor = Color.white;
				
		GUI.DrawTexture (framePos, frame);
					
		// Only a tile click sets loading, so this label appears on the GUI passes after a level
		// has been picked.
		if (loading) {
			GUI.Label (loadingPos, "Loading...", BGUI);
		}
				
		// Tile positions below are fractions of the full screen size, but this group makes them
		// relative to the frame's top-left corner. Columns step by 0.12 starting at 0.03, and rows
		// step by 0.19 starting at 0.04.
		GUI.BeginGroup (framePos);
		createLevelItem (1, 0.03f, 0.04f);
		createLevelItem (2, 0.15f, 0.04f);
		createLevelItem (3, 0.27f, 0.04f);
		createLevelItem (4, 0.39f, 0.04f);
		createLevelItem (5, 0.51f, 0.04f);
		createLevelItem (6, 0.63f, 0.04f);
		createLevelItem (7, 0.75f, 0.04f);
		
		createLevelItem (8, 0.03f, 0.23f);
		createLevelItem (9, 0.15f, 0.23f);
		createLevelItem (10, 0.27f, 0.23f);
		createLevelItem (11, 0.39f, 0.23f);
		createLevelItem (12, 0.51f, 0.23f);
		createLevelItem (13, 0.63f, 0.23f);
		createLevelItem (14, 0.75f, 0.23f);
		
		createLevelItem (15, 0.03f, 0.42f);
		createLevelItem (16, 0.15f, 0.42f);
		createLevelItem (17, 0.27f, 0.42f);
		createLevelItem (18, 0.39f, 0.42f);
		createLevelItem (19, 0.51f, 0.42f);
		createLevelItem (20, 0.63f, 0.42f);
		createLevelItem (21, 0.75f, 0.42f);
		
		createLevelItem (22, 0.03f, 0.61f);
		createLevelItem (23, 0.15f, 0.61f);
		createLevelItem (24, 0.27f, 0.61f);
		createLevelItem (25, 0.39f, 0.61f);
		createLevelItem (26, 0.51f, 0.61f);
		createLevelItem (27, 0.63f, 0.61f);
		createLevelItem (28, 0.75f, 0.61f);
				
		GUI.EndGroup ();

	}

	/// <summary>
	/// Draws one tile at (x, y), given as fractions of w and h inside the current GUI group. These
	/// parameters shadow the fields with the same names.
	/// </summary>
	public void createLevelItem(int level,float x,float y)
	{
		isLocked = true;
		LevelButton = new Rect (x * w, y * h, 0.22f * w, 0.23f * h);
		int tileWidth = (int)LevelButton.width;
		int tileHeight = (int)LevelButton.height;
		
		// A level is open when the stored progress for the current car tag is at least its number.
		// The default of 1 keeps level 1 open when nothing is saved. With a stored 5, levels 1 to
		// 5 are clickable.
		if (PlayerPrefs.GetInt (SmoothFollow.CarTag + "_Level", 1) >= level) 
		{
			isLocked = false;
		} 
		else
		{
			isLocked = true;
		}
		
		GUI.BeginGroup (LevelButton);
		// Both sides use half the tile width, so the inner button is square.
		Rect insideButton = new Rect (0.01f * tileWidth, 0.02f * tileHeight, 0.5f * tileWidth, 0.5f * tileWidth);
			
		if (!isLocked) {
				
			if (GUI.Button (insideButton, "", appearbtn))
			{
				// The click sets the loading flag, records the chosen level in SmoothFollow for
				// the gameplay scene, and then requests that scene.
				loading = true;
				SmoothFollow.level = level;
				loadGamePlay();
			}
				
			MainGUI.fontSize = GetFontSize (20);
			MainGUI.alignment = TextAnchor.MiddleCenter;
			GUI.Label (new Rect (0.42f * insideButton.width, 0.42f * insideButton.height, 0.2f * insideButton.width, 0.2f * insideButton.height), "" + level, MainGUI);
				
		} 
		else if (isLocked) {
			if (GUI.Button (insideButton, "", appear1btn)) {
				
			}
		}
		
		GUI.EndGroup ();
	}
 
	
	public void loadGamePlay ()
	{		
		// Picks the scene from SmoothFollow.DrivingVehicle. Any value other than "Cars" or "Bus"
		// loads "Tractor".
		if (SmoothFollow.DrivingVehicle.Equals ("Cars")) 
		{
			Application.LoadLevel ("Cars");
		} 
		else if (SmoothFollow.DrivingVehicle.Equals ("Bus")) 
		{
			Application.LoadLevel ("Bus");
		} 
		else 
		{
			Application.LoadLevel ("Tractor");
		}
	}
	
	public int GetFontSize (int Ratio)
	{
		// Divides the smaller screen side by Ratio, so 1280 by 720 with a Ratio of 20 gives 36.
		return (int)(Mathf.Min (w, h) / Ratio);
	}

}
