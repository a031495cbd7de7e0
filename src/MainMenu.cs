/*
 * Runs the main menu, drawing a title image, four textured buttons and a sound toggle on each GUI
 * pass. Positions are scaled from the screen size read in Start. Play loads the CarSelection
 * scene, two buttons open external pages, and Exit or the Escape key quits. The sound state is
 * held in a static field, so it keeps its value across scene loads within the same run.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	
	public GUIStyle mPlayStyle;
	public GUIStyle mMoreStyle;
	public GUIStyle mExitStyle;
	public GUIStyle mRateStyle;
	
	/// <summary>
	/// Integer screen size, captured in Start. Button x and y positions use both values, while
	/// every button width and height scales with w alone, so their shape stays fixed.
	/// </summary>
	int w, h;
	
	public static bool Sound_Active = true;
	
	public Texture2D SoundOnTexture, SoundOffTexture;
	
	public Texture mName;

	public void Start ()
	{
		w = Screen.width;
		h = Screen.height;
		
		mName = Resources.Load ("name") as Texture;
		
		mPlayStyle.normal.background = Resources.Load ("Play") as Texture2D;
		mPlayStyle.hover.background = Resources.Load ("PlayOn") as Texture2D;
		
		mMoreStyle.normal.background = Resources.Load ("More") as Texture2D;
		mMoreStyle.hover.background = Resources.Load ("More_n") as Texture2D;
		
		mRateStyle.normal.background = Resources.Load ("Rate") as Texture2D;
		mRateStyle.hover.background = Resources.Load ("RateOn") as Texture2D;
		
		mExitStyle.normal.background = Resources.Load ("Exit") as Texture2D;
		mExitStyle.hover.background = Resources.Load ("ExitOn") as Texture2D;
		
		
		SoundOnTexture = Resources.Load ("SoundOn") as Texture2D;
		SoundOffTexture = Resources.Load ("SoundOff") as Texture2D;
	}
	 
	    
	public void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	public void OnGUI ()
	{
		GUI.DrawTexture (new Rect (w * 0.4f, h * 0.1f, w * 0.55f, w * 0.2f),mName);
		
		if (GUI.Button (new Rect (w * 0.05f, h * 0.14f, w * 0.18f, w * 0.06f), "", mPlayStyle))
		{
			Application.LoadLevel("CarSelection");
		}
		if (GUI.Button (new Rect (w * 0.05f, h * 0.32f, w * 0.18f, w * 0.06f), "", mMoreStyle))
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio"); 
		}
		if (GUI.Button (new Rect (w * 0.05f, h * 0.52f, w * 0.18f, w * 0.06f), "", mRateStyle))
		{
			Application.OpenURL("market://details?id=com.examplestudio.tractorcargofarmparking");
		}
		if (GUI.Button (new Rect (w * 0.05f, h * 0.71f, w * 0.18f, w * 0.06f), "", mExitStyle))
		{
			Application.Quit();
		} 
		
        // The toggle has no label or style of its own. The on or off texture drawn just after it
        // shows its state.
        Sound_Active = GUI.Toggle (new Rect (w * 0.885f, h * 0.83f, w * 0.12f, w * 0.06f), Sound_Active, "");
		
		if (Sound_Active == true)
		{
			GUI.DrawTexture(new Rect (w * 0.85f, h * 0.77f, w * 0.09f, w * 0.07f), SoundOnTexture);		
		}
		else
		{
			GUI.DrawTexture(new Rect (w * 0.85f, h * 0.77f, w * 0.09f, w * 0.07f), SoundOffTexture);		
		}
		
	}
}
