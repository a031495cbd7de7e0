/*
 * Drives a player vehicle and its on-screen game flow. Each Update reads the brake key and
 * computes engine RPM from the front wheels and the current gear ratio. It then shifts gears, sets
 * engine pitch and applies torque, braking and steering from the static throttleValue, brakeValue
 * and xAxis, and tracks touches by finger id. Collisions set levelCompleted or isCrashed, and
 * ParkTimer sets timeOver. On each GUI pass, showgui reads these flags and isPaused, then draws
 * the HUD or one dialog through ShowDialog, which freezes Time.timeScale and offers scene loads.
 * Start must run first: it loads textures and styles, sizes the buttons from the screen and
 * requests the interstitial that showAds later displays.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

public class PlayerCar_Script : MonoBehaviour
{
	/// <summary>
	/// Active TouchTracker objects. BeginTracking and EndTracking keep this list and trackerLookup
	/// in step.
	/// </summary>
	private ArrayList trackers = new ArrayList();
	/// <summary>
	/// Maps a touch fingerId to its tracker. Ended fingers are set to null rather than removed, so
	/// a lookup of either kind yields null.
	/// </summary>
	private Hashtable trackerLookup = new Hashtable();
	GameObject mParkArea;	
	public float EngineTorque = 50.0f;
	
	public float MaxEngineRPM = 300.0f;
	
	public float MinEngineRPM = 100.0f;
	
	public WheelCollider FrontLeftWheel;
	
	public WheelCollider FrontRightWheel;
	
	public Texture Starttexture;
	
	public Texture buttontexture;
	
	public GUIStyle labels;
	
	public GUIStyle ForwardButtonStyle;
	
	public GUIStyle BrakeButtonStyle;
	
	public GUIStyle mParkTimerStyle;
	
	public Texture ForwardButtonNormalText;
	
	public Texture ForwardButtonActiveText;
	
	public Texture2D TitleTexture;
	
	public Texture2D levelfailedtxture;
	
	public Texture2D LevelPausedTexture;
	
	public Texture ParkingToggleBtn;
	
	public Texture ReverseToggleBtn;
	
	public Texture CameraButtonStyle;
	
	public GUIStyle RestartButtonStyle;
	
	public GUIStyle LevelsButtonStyle;
	
	public GUIStyle NextButtonStyle;
	
	public GUIStyle PausedButtonStyle;
	
	public GUIStyle ResumeButtonStyle;
	
	public Texture BrakeButtonNormalText;
	
	public Texture BrakeButtonActiveText;
	
	/// <summary>
	/// Static flags shared with other scripts. playstate picks the forward and brake textures from
	/// them, and Update also reads BrakeButtonPressed for the tractor lights.
	/// </summary>
	public static bool ForwardButtonPressed = false;
	
	public static bool BackwardButtonPressed = false;
	
	private static bool CameraViewChanged = false;
	
	public static bool BrakeButtonPressed = false;
	
	/// <summary>
	/// Chooses between the parking and reverse textures drawn in playstate.
	/// </summary>
	public static bool isParkingGear = true;
	
	private bool  levelCompleted;
	
	/// <summary>
	/// Static, so it would carry over a scene reload; Start clears it.
	/// </summary>
	public static bool  isCrashed = false;
	
	private bool  timeOver;
	
	/// <summary>
	/// Computed once in Start from the screen size cached in w and h.
	/// </summary>
	public static Rect  btnForwardRect;
	
	public static Rect  btnBackwardRect;
	
	public static Rect tglbtnParkingRect;
	
	public static Rect btnBrakeRect;
	
	private Rect GroupRect;


    private Rect CameraRect;
	private Rect pauseRect;
	
	private Rect DialogBoxRect;
	
	/// <summary>
	/// Indexed by CurrentGear and used as a divisor in Update, so it needs at least one element,
	/// CurrentGear must stay in range, and every ratio must be nonzero.
	/// </summary>
	public float[] GearRatio;
	
	public int CurrentGear = 0;
	
	private int score;
	
	private static bool TrailerParked;
	
	/// <summary>
	/// Set outside this file; Update reads it each frame and applies it to the front wheels.
	/// </summary>
	public static float throttleValue = 0f;
	
	public static float brakeValue = 0f;
	
	private static bool crashed = true;
	
	private float EngineRPM;
	
	private GUISkin mainskin;
	
	private bool doWindow0;
	
	private GUIStyle style;
	
	/// <summary>
	/// setCameraView cycles through these in declaration order and wraps from FrontView back to
	/// SmoothFollow.
	/// </summary>
	public enum eCameraAngles{
		SmoothFollow,
		Normal,
		steeringview,
		topview,
		FrontView		
	};
	
	eCameraAngles cameraCurrentView;	
	
	/// <summary>
	/// Selects which branch ShowDialog draws.
	/// </summary>
	public enum eDialogs{
		Success,
		Crashed,
		TimeOver,
		Paused		
	};
	
	/// <summary>
	/// play is the first member, so an unset gmstate starts in play. nonplay hides the timer, level
	/// label and HUD buttons.
	/// </summary>
	public enum egamestate{
		play,
		nonplay
	};
	
	egamestate gmstate;
	
	public static float xAxis;
	
	private AudioSource aud;
	
	private AudioClip crashSound;
	
	private AudioClip engineStartSound;
	
	private AudioClip Idlesound;
	
	private bool isPaused = false;
	
	private bool issleepede = false;
	
	 bool is_death_ad_shown;
	
	/// <summary>
	/// Static, so Start resets it for each load; it limits the level-complete ad to one showing.
	/// </summary>
	private static bool  level_completed_ad_shown;
	
	private bool is_pause_ad_shown;
	
	private static bool  cemratuch = true;
	
	/// <summary>
	/// Screen width and height cached in Start; the HUD rectangles and the timer box are built from
	/// these values.
	/// </summary>
	private int w;
	
	private int h;
	
	/// <summary>
	/// Used only in the score. For example, a frozen startTime of 40.5 gives (int)(160 - 40.5) =
	/// 119.
	/// </summary>
	private double timeDuration = 160.0f;
	
	/// <summary>
	/// Sets an initial startTime; showgui overwrites it on every GUI pass while no outcome or pause
	/// is active.
	/// </summary>
	public void Awake()
	{
		startTime = Time.time;
		
	}
	
	float startTime;
	
	public void Start()
	{

		// Dialogs set timeScale to 0, and that value carries across scene loads, so a reload would
		// otherwise start frozen.
		Time.timeScale = 1;

		is_death_ad_shown = false;

		is_pause_ad_shown = false;

		level_completed_ad_shown = false;

		// Reparents the scene camera to this vehicle so setCameraView can reach it with
		// FindChild("Camera").
		GameObject.Find ("Camera").transform.parent = gameObject.transform;

		isCrashed = false;

		levelCompleted = false;

		mParkTimerStyle.fontSize = 25;

		mParkTimerStyle.fontStyle = FontStyle.Bold;

		mParkTimerStyle.normal.textColor = Color.yellow;

		mParkTimerStyle.alignment = TextAnchor.MiddleLeft;

		// ParkTimer treats timer as the game time at which the countdown ends. If ParkMode matches
		// none of the three names, timer stays 0: at Time.time 5, timeLeft is -5, minutes 0 and
		// seconds -5, so time is over on the first draw.
		if (SmoothFollow.ParkMode.Equals ("Village"))
			timer = (int)SmoothFollow.VillageLevelTimer ();
		else if (SmoothFollow.ParkMode.Equals ("City"))
			timer = (int)SmoothFollow.CityLevelTimer ();
		else if (SmoothFollow.ParkMode.Equals ("Mountain"))
			timer = (int)SmoothFollow.MountainLevelTimer ();

		// Keeps the x and z of the center of mass and sets its local height to 0.
		rigidbody.centerOfMass = new Vector3 (rigidbody.centerOfMass.x, 0f, rigidbody.centerOfMass.z);

		w = Screen.width;
			
		h = Screen.height;

		ForwardButtonNormalText = (Texture)Resources.Load ("accel");

		ForwardButtonActiveText = (Texture)Resources.Load ("accel_On");

		ForwardButtonStyle.normal.background = (Texture2D)Resources.Load ("accel");

		ForwardButtonStyle.hover.background = (Texture2D)Resources.Load ("accel_On");

		BrakeButtonStyle.normal.background = (Texture2D)Resources.Load ("brakes-off");

		BrakeButtonStyle.hover.background = (Texture2D)Resources.Load ("brakes-on");

		ParkingToggleBtn = (Texture2D)Resources.Load ("parking");

		ReverseToggleBtn = (Texture2D)Resources.Load ("reverse");
		
		BrakeButtonNormalText = (Texture2D)Resources.Load ("brakes-off");
		
		BrakeButtonActiveText = (Texture2D)Resources.Load ("brakes-on");
				
		TitleTexture = (Texture2D)Resources.Load ("level-cmplted-frame");

		levelfailedtxture = (Texture2D)Resources.Load ("failed-frame");
		
		buttontexture =  (Texture2D)Resources.Load ("button");			
		
		CameraButtonStyle = (Texture2D)Resources.Load ("camera");

		crashSound =  (AudioClip)Resources.Load ("Glass_Break-sound_artist-000000000");

		engineStartSound = (AudioClip)Resources.Load ("startsound");

		Idlesound = (AudioClip)Resources.Load ("EngineIdle");
		
		LevelPausedTexture = (Texture2D)Resources.Load ("pause-menu-frame");
			
		RestartButtonStyle.normal.background = (Texture2D)Resources.Load ("restart-btn-off");

		RestartButtonStyle.hover.background =  (Texture2D)Resources.Load ("restart-btn-on");

		RestartButtonStyle.active.background =  (Texture2D)Resources.Load ("restart-btn-on");
		
		LevelsButtonStyle.normal.background = (Texture2D)Resources.Load ("main-menu-btn-off");

		LevelsButtonStyle.hover.background = (Texture2D)Resources.Load ("main-menu-btn-on");

		LevelsButtonStyle.active.background = (Texture2D)Resources.Load ("main-menu-btn-on");
		
		NextButtonStyle.normal.background = (Texture2D)Resources.Load ("next-btn-off");

		NextButtonStyle.hover.background = (Texture2D)Resources.Load ("next-btn-on");

		NextButtonStyle.active.background = (Texture2D)Resources.Load ("next-btn-on");
		
		PausedButtonStyle.normal.background = (Texture2D)Resources.Load ("pause-off");

		PausedButtonStyle.hover.background = (Texture2D)Resources.Load ("pause-on");

		PausedButtonStyle.active.background =  (Texture2D)Resources.Load ("pause-on");
		
		ResumeButtonStyle.normal.background = (Texture2D)Resources.Load ("resume-btn-off");

		ResumeButtonStyle.hover.background = (Texture2D)Resources.Load ("resume-btn-on");

		ResumeButtonStyle.active.background = (Texture2D)Resources.Load ("resume-btn-on");
		
		mParkArea = GameObject.Find("parkarea");
		
		// Sizes are fractions of the screen. On a 1280x720 screen the forward button sits at x
		// 1088, y 475.2 and is 166.4 wide and 216 tall.
		btnForwardRect =  new Rect (w * 0.85f, h * 0.66f,w * 0.13f, h * 0.3f);

		btnBackwardRect = new Rect (0.67f * w,0.89f * h,0.1f * w,0.1f * h);

		// This height is taken from the screen width, so the toggle keeps its shape as the width
		// changes.
		tglbtnParkingRect = new Rect (w * 0.79f, h * 0.22f, w * 0.2f, w * 0.24f);

		btnBrakeRect = new Rect (w * 0.68f,h * 0.67f, w * 0.15f, h * 0.2f);

		// Fixed pixel sizes offset from the screen centre; GroupRect is used by dialog().
		GroupRect = new Rect(Screen.width / 2 - 200 ,Screen.height/ 2 - 200 ,350,350);
		
		DialogBoxRect = new Rect(Screen.width / 2 - 380 ,Screen.height/ 2 - 250 ,300,300);

		CameraRect = new Rect (0.88f * w,0.01f * h, 0.1f * w , 0.1f * h);

		pauseRect = new Rect (0.01f * w, 0.01f * h, 0.09f * w, 0.15f * h);
				
		CameraViewChanged = false;

		cameraCurrentView = eCameraAngles.SmoothFollow;

		labels.normal.textColor = Color.yellow;

		labels.font = (Font)Resources.Load("28 Days Later_0");

		mParkTimerStyle.font = labels.font;

		// PS is assigned only for the Tractor. Each use in Update sits behind the same check.
		if (SmoothFollow.DrivingVehicle.Equals ("Tractor"))
			PS = transform.FindChild ("ParticleSystem").particleSystem;

		// Starts loading early so that showAds can find the interstitial already loaded.
		RequestInterstitial();
	}
	
	public void Update()
	{
		// brakeTorque is reset to 100 or 0 here each frame before brakeValue is added further
		// down, so brakeValue never accumulates across frames.
		if(Input.GetKey("space"))
		{
			FrontLeftWheel.brakeTorque = 100f;
			
			FrontRightWheel.brakeTorque = 100f;
		}
		else
		{
			FrontLeftWheel.brakeTorque = 0f;
			
			FrontRightWheel.brakeTorque = 0f;
		}

		// Drag rises with speed: at 25 m/s it is 0.1.
		rigidbody.drag = rigidbody.velocity.magnitude / 250;
		
		// Averages the two front wheels and scales by the current ratio. For example, wheels at 40
		// and 60 rpm with ratio 3 give 150.
		EngineRPM = ((FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2) * GearRatio[CurrentGear];
		
		// Runs before torque is applied, so any gear change takes effect in this frame's torque.
		ShiftGears();
		
		// The pitch is 1 plus the fraction of max RPM, capped at 2. For example, RPM 150 with a
		// max of 300 gives 1.5.
		audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1f;
		
		if(audio.pitch > 2)
		{
			audio.pitch = 2;
		}
		
		// Torque is divided by the gear ratio, so ratios must be nonzero. Example: 50 / 2 with
		// throttleValue 1 gives -25; the input value is applied with its sign inverted.
		FrontLeftWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear]) * -throttleValue;
		
		FrontRightWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear]) * -throttleValue;
		
		FrontLeftWheel.brakeTorque += brakeValue;
		
		FrontRightWheel.brakeTorque += brakeValue;
				
		// The steer angle is 10 degrees per unit of xAxis, so xAxis -1 gives -10.
		FrontLeftWheel.steerAngle = 10 * xAxis;
		
		FrontRightWheel.steerAngle = 10 * xAxis;
		
		if(throttleValue != 0f)
		{
			if (SmoothFollow.DrivingVehicle.Equals ("Tractor"))
				PS.emissionRate = 15f;
		}
		else
		{
			if (SmoothFollow.DrivingVehicle.Equals ("Tractor"))
				PS.emissionRate = 5f;
		}
		
		// Light colours: red while braking, yellow when the left wheel has zero motor torque,
		// which means throttle is 0, and green otherwise.
		if(BrakeButtonPressed)
		{
			if (SmoothFollow.DrivingVehicle.Equals ("Tractor")) {
				transform.FindChild ("Left_Light").renderer.material.color = Color.red;
				
				transform.FindChild ("Right_Light").renderer.material.color = Color.red;
			}
		}
		else if (FrontLeftWheel.motorTorque == 0f)
		{
			if (SmoothFollow.DrivingVehicle.Equals ("Tractor")) {
				transform.FindChild ("Left_Light").renderer.material.color = Color.yellow;
				
				transform.FindChild ("Right_Light").renderer.material.color = Color.yellow;
			}
		}
		else
		{
			if (SmoothFollow.DrivingVehicle.Equals ("Tractor")) {
				transform.FindChild ("Left_Light").renderer.material.color = Color.green;
				
				transform.FindChild ("Right_Light").renderer.material.color = Color.green;
			}
		}


		// Cleans every tracker, then updates it or creates one per live touch. Any tracker whose
		// isDirty is false afterwards is ended.
		foreach (TouchTracker tracker in trackers)
		{
			tracker.Clean();
		}
		
		foreach (var touch in Input.touches)
		{
			// The Hashtable indexer returns null for an unknown finger and for one nulled by
			// EndTracking; either case starts a new tracker.
			TouchTracker tracker = (TouchTracker)trackerLookup[touch.fingerId];
			
			if (tracker != null)
			{
				tracker.Update(touch);
			}
			else
			{
				tracker = BeginTracking(touch);
			}
		}
		
		// Trackers to end are collected first, because removing from an ArrayList while a foreach
		// enumerates it throws.
		ArrayList trackersToEnd = new ArrayList();
		
		foreach (TouchTracker tracker in trackers)
		{
			if (!tracker.isDirty)
			{
				trackersToEnd.Add(tracker);
			}
		}
		
		foreach (TouchTracker tracker in trackersToEnd)
		{
			EndTracking(tracker);
		}

		// Escape toggles pause; the pause dialog itself is drawn from showgui, and leaving it
		// this way resumes play as its Resume button does.
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			if (isPaused) {
				isPaused = false;
				gmstate = egamestate.play;
				Time.timeScale = 1;
			} else {
				isPaused = true;
			}
		}
	}
	
	// Collision detection between Trailer and Parkarea
	
	public void OnCollisionEnter(Collision other)
	{
		// Terrain, wood_block and Path contacts are ignored. A collider named Target completes the
		// level, and any other contact is a crash.
		if(!other.collider.name.Equals("Terrain") && !other.collider.tag.Equals("wood_block") && !other.collider.tag.Equals("Path"))
		{
			if( other.gameObject.name.Equals("Target"))
			{
				levelCompleted = true;
			}
			else
			{
				// Stops the looping engine sound so the crash clip plays alone at full volume.
				audio.Stop();

				audio.volume = 1f;

				audio.loop = false;

				audio.PlayOneShot(crashSound);

				isCrashed = true;
			}
		}
	}
	
	/// <summary>
	/// Registers the new tracker in both the list and the fingerId lookup.
	/// </summary>
	public TouchTracker BeginTracking(Touch touch)
	{

		TouchTracker tracker = new TouchTracker(touch);

		trackers.Add(tracker);

		trackerLookup[touch.fingerId] = tracker;
		
		return tracker;

	}
	
	/// <summary>
	/// Ends the tracker and nulls its lookup entry, keyed by the tracker's own fingerId.
	/// </summary>
	public void EndTracking(TouchTracker tracker)
	{

		tracker.End();

		trackers.Remove(tracker);

		trackerLookup[tracker.fingerId] = null;

	}
	
	/// <summary>
	/// Unity may call OnGUI several times per frame, once per GUI event, so the once-only ad flags
	/// in showgui matter.
	/// </summary>
	public void OnGUI ()
	{		
		showgui();
	}

	/// <summary>
	/// Created in RequestInterstitial during Start; showAds dereferences it.
	/// </summary>
	InterstitialAd AdmobInterstitial;

	private int rand;

	/// <summary>
	/// Draws the HUD while in play, then checks outcomes. Success requires no crash, crash wins
	/// over the others, time over requires neither crash nor success, and pause requires none of
	/// them.
	/// </summary>
	public void showgui ()
	{
		if (gmstate == egamestate.play) {

			ParkTimer ();
			playstate ();

			GUI.Box (new Rect (w*0.016f,h*0.14f,w*0.14f,h*0.1f), "Level : "+SmoothFollow.level, mParkTimerStyle);

		}																														
		
		if (!levelCompleted && !isCrashed && !isPaused) {

			// Refreshed on every pass while nothing has happened, so it holds the time at which
			// the outcome or pause began.
			startTime = Time.timeSinceLevelLoad + 1f;

			if (!MainMenu.Sound_Active)
				transform.audio.mute = true;
			else
				transform.audio.mute = false;

		}
		
		if (levelCompleted && !isCrashed) {
			

			if (!level_completed_ad_shown) {

				// Shows the ad only on every fifth level: level 10 gives 10 % 5 == 0.
				if(SmoothFollow.level%5==0)
				showAds ();

				level_completed_ad_shown = true;
			}

			score = (int)(timeDuration - startTime);

			// Progress is the next level's number, stored per CarTag and only ever raised; an
			// unsaved key counts as level 1.
			if (SmoothFollow.level + 1 > PlayerPrefs.GetInt (SmoothFollow.CarTag + "_Level", 1)) {
				
				PlayerPrefs.SetInt (SmoothFollow.CarTag + "_Level", SmoothFollow.level + 1);

				PlayerPrefs.Save ();

			}

			((TouchSteering)GetComponent (typeof(TouchSteering))).enabled = false;

			// Steering input has just been disabled and the state leaves play, so the HUD stops
			// drawing.
			gmstate = egamestate.nonplay;

			ShowDialog (eDialogs.Success);	
			
			transform.audio.mute = true;
		}
		
		if (isCrashed) {
			

			// Shared by the crash and time-over branches, so only one of them shows an ad per
			// scene load.
			if (!is_death_ad_shown) {

				showAds ();

				is_death_ad_shown = true;
			}

			gmstate = egamestate.nonplay;

			((TouchSteering)GetComponent (typeof(TouchSteering))).enabled = false;

			ShowDialog (eDialogs.Crashed);
			
			transform.audio.mute = true;
		}
		
		if (timeOver && !isCrashed && !levelCompleted) {
			

			if (!is_death_ad_shown) {

				showAds ();

				is_death_ad_shown = true;
			}

			gmstate = egamestate.nonplay;

			((TouchSteering)GetComponent (typeof(TouchSteering))).enabled = false;

			ShowDialog (eDialogs.TimeOver);
			
			transform.audio.mute = true;
		}
		
		if (isPaused && !timeOver && !levelCompleted && !isCrashed) {
			
			// The flag is only set here, and the pause branch shows no ad.
			if (!is_pause_ad_shown) {

				is_pause_ad_shown = true;
			}

			gmstate = egamestate.nonplay;

			ShowDialog (eDialogs.Paused);
			
			transform.audio.mute = true;
		}
	}

	/// <summary>
	/// Builds the interstitial from the unit id and starts a load with a default request.
	/// </summary>
	private void RequestInterstitial()
	{
		string AdmobInterstitialId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		AdmobInterstitial = new InterstitialAd (AdmobInterstitialId);
		AdRequest request = new AdRequest.Builder ().Build ();
		AdmobInterstitial.LoadAd (request);
	}

	/// <summary>
	/// Shows the interstitial only if it has finished loading; otherwise it does nothing and
	/// requests no other ad.
	/// </summary>
	public void showAds()
	{
		if (AdmobInterstitial.IsLoaded()) {
			AdmobInterstitial.Show ();
		}


	}
	
	
	/// <summary>
	/// Draws the forward, gear and brake textures by the state of the static flags. The camera
	/// button advances the view, and the pause button sets isPaused, which showgui checks after
	/// playstate returns.
	/// </summary>
	public void playstate()
	{
		if(ForwardButtonPressed)
		{
			GUI.DrawTexture(btnForwardRect, ForwardButtonActiveText);	
		}
		else
		{
			GUI.DrawTexture(btnForwardRect, ForwardButtonNormalText);
		}
		
		if(isParkingGear)
		{
			GUI.DrawTexture(tglbtnParkingRect, ParkingToggleBtn);
		}
		else
		{
			GUI.DrawTexture(tglbtnParkingRect, ReverseToggleBtn);
		}
		
		if(BrakeButtonPressed)
		{
			GUI.DrawTexture(btnBrakeRect, BrakeButtonActiveText);
		}
		else
		{
			GUI.DrawTexture(btnBrakeRect, BrakeButtonNormalText);
		}
		
		if(GUI.Button(CameraRect,CameraButtonStyle))
		{			
			setCameraView();
		}

		if(GUI.Button(pauseRect,"",PausedButtonStyle))
		{
			isPaused = true;
		}

		GUI.skin = mainskin;
	}
	
	int timeLeft;
	int minutes;
	int  seconds;
	float timer;
	int Etimer;
	ParticleSystem PS;
	/// <summary>
	/// Counts down whole seconds. For example, timer 125 at Time.time 40.3 gives timeLeft 84,
	/// minutes 1 and seconds 24, shown as 1:24; 65 seconds shows as 1:05. At 0:00 or below,
	/// timeOver is set.
	/// </summary>
	public void ParkTimer ()
	{
		timeLeft = ((int)(timer - Time.time));

		minutes = (int)Mathf.Floor (timeLeft / 60);

		seconds = Mathf.RoundToInt (timeLeft % 60);

		if (seconds < 10)
			GUI.Box (new Rect (w * 0.9f, h * 0.12f, w * 0.14f, h * 0.1f), "" + minutes + ":0" + seconds, mParkTimerStyle);
		else
			GUI.Box (new Rect (w * 0.9f, h * 0.12f, w * 0.14f, h * 0.1f), "" + minutes + ":" + seconds, mParkTimerStyle);

		if (seconds <= 0 && minutes <= 0) 
		{
			timeOver = true;
		}
	}
	
	/// <summary>
	/// Runs on every GUI pass while its outcome holds. It draws a frame and buttons, then sets
	/// timeScale to 0 for as long as the matching flag stays true.
	/// </summary>
	public void ShowDialog(eDialogs dialog)
	{
		if(dialog == eDialogs.Success)
		{
			GUI.DrawTexture (new Rect(Screen.width*0.25f,Screen.height*0.2f,Screen.width*0.5f,Screen.height*0.7f),TitleTexture);
			
			// Show the success dialog panel
			
			if(GUI.Button (new Rect(Screen.width*0.39f,Screen.height*0.38f,Screen.width*0.23f,Screen.height*0.1f),"",LevelsButtonStyle))
			{
				Application.LoadLevel("LevelsMenu");	
			}
			
			if(GUI.Button(new Rect(Screen.width*0.39f,Screen.height*0.54f,Screen.width*0.23f,Screen.height*0.1f),"",RestartButtonStyle))
			{
				Application.LoadLevel(Application.loadedLevelName);	
			}
			
			if(GUI.Button (new Rect(Screen.width*0.39f,Screen.height*0.70f,Screen.width*0.23f,Screen.height*0.1f),"",NextButtonStyle))
			{
				// Restores time before the load; level is static, so the incremented value
				// survives the reload.
				Time.timeScale = 1;

				SmoothFollow.level++;

				// OnGUI runs again before the load; this stops it saving progress past the level just started.
				levelCompleted = false;

				Application.LoadLevel(Application.loadedLevel);
			}

			if(levelCompleted)
			{
				Time.timeScale = 0;
			}
		}
		else if(dialog == eDialogs.Crashed)
		{
			GUI.DrawTexture (new Rect(Screen.width*0.25f,Screen.height*0.2f,Screen.width*0.5f,Screen.height*0.7f),levelfailedtxture);
			
			if(GUI.Button(new Rect(Screen.width*0.39f,Screen.height*0.45f,Screen.width*0.23f,Screen.height*0.1f),"",RestartButtonStyle))
			{
				// This load does not reset timeScale; Start sets it back to 1.
				Application.LoadLevel(Application.loadedLevelName);	
			}
			
			if(GUI.Button (new Rect(Screen.width*0.39f,Screen.height*0.63f,Screen.width*0.23f,Screen.height*0.1f),"",LevelsButtonStyle))
			{
				Time.timeScale = 1;
				Application.LoadLevel("LevelsMenu");
			}
			
			if(isCrashed)
			{
				Time.timeScale = 0;
			}
		}
		else if(dialog == eDialogs.TimeOver)
		{
			GUI.DrawTexture (new Rect(Screen.width*0.25f,Screen.height*0.2f,Screen.width*0.5f,Screen.height*0.7f),levelfailedtxture);
			
			if(GUI.Button(new Rect(Screen.width*0.39f,Screen.height*0.45f,Screen.width*0.23f,Screen.height*0.1f),"",RestartButtonStyle))
			{
				Time.timeScale = 1;

				Application.LoadLevel(Application.loadedLevelName);	
			}
			
			if(GUI.Button (new Rect(Screen.width*0.39f,Screen.height*0.63f,Screen.width*0.23f,Screen.height*0.1f),"",LevelsButtonStyle))
			{
				Time.timeScale = 1;
				
				Application.LoadLevel("LevelsMenu");
			}
			
			if(timeOver)
			{
				Time.timeScale = 0;
			}
		}
		else if(dialog == eDialogs.Paused)
		{
			GUI.DrawTexture (new Rect(Screen.width*0.25f,Screen.height*0.2f,Screen.width*0.5f,Screen.height*0.7f),LevelPausedTexture);
			
			// Clearing isPaused here makes the check below set timeScale back to 1 in the same
			// pass.
			if(GUI.Button(new Rect(Screen.width*0.39f,Screen.height*0.38f,Screen.width*0.23f,Screen.height*0.1f),"",ResumeButtonStyle))
			{
				isPaused = false;
				
				gmstate = egamestate.play;
			}
			if(GUI.Button(new Rect(Screen.width*0.39f,Screen.height*0.54f,Screen.width*0.23f,Screen.height*0.1f),"",RestartButtonStyle))
			{
				Application.LoadLevel(Application.loadedLevelName);	
			}
			
			if(GUI.Button (new Rect(Screen.width*0.39f,Screen.height*0.7f,Screen.width*0.23f,Screen.height*0.1f),"",LevelsButtonStyle))
			{
				Time.timeScale = 1;

				// This pause button loads MainMenu, while the other dialogs' menu buttons load
				// LevelsMenu.
				Application.LoadLevel("MainMenu");
			}
			if(isPaused)
			{
				Time.timeScale = 0;
			}
			else
			{
				Time.timeScale = 1;
			}
		}
	}
	
	/// <summary>
	/// Draws inside GroupRect, so the rectangles inside it are relative to the group's corner.
	/// </summary>
	public void dialog()
	{
		if(levelCompleted)
		{
			GUI.BeginGroup(GroupRect);
			
			GUI.DrawTexture (new Rect(Screen.width/2-380,Screen.height/2-230,280,300),TitleTexture);
			
			if(GUI.Button(new Rect(Screen.width/2-300,Screen.height/2-150,100,30), "",RestartButtonStyle))
			{
				Application.LoadLevel(Application.loadedLevelName);	
			}
			
			GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Disables SmoothFollow first so it cannot overwrite the placement. Offsets depend on whether
	/// the scene is Cars, Bus or another scene, and only the FrontView branch turns SmoothFollow
	/// back on.
	/// </summary>
	public void setCameraView()
	{
		(transform.FindChild ("Camera").GetComponent (typeof(SmoothFollow)) as SmoothFollow).enabled = false;
		
		if (cameraCurrentView == eCameraAngles.SmoothFollow)
		{
			CameraViewChanged = true;
			
			cemratuch = true;
			
			transform.FindChild ("Camera").transform.position = transform.position;

			transform.FindChild ("Camera").transform.rotation = Quaternion.identity;

			transform.FindChild ("Camera").transform.rotation = transform.rotation;
			if(Application.loadedLevelName.Equals("Cars"))
			{
				// Places the camera behind and above the vehicle: 8 back, 8 up and pitched 30
				// degrees for Cars.
				transform.FindChild("Camera").transform.position = transform.position + transform.forward * -8f + transform.up * 8f;
				
				transform.FindChild ("Camera").eulerAngles = new Vector3 (30, transform.FindChild("Camera").eulerAngles.y, 0);
			}
			else if(Application.loadedLevelName.Equals("Bus"))
			{
				transform.FindChild("Camera").transform.position = transform.position + transform.forward * -15f + transform.up * 17f;
				
				transform.FindChild ("Camera").eulerAngles = new Vector3 (40, transform.FindChild("Camera").eulerAngles.y, 0);
			}
			else
			{
				transform.FindChild ("Camera").transform.position = transform.position + transform.forward * -12f + transform.up * 10f;
				
				transform.FindChild ("Camera").eulerAngles = new Vector3 (30, transform.FindChild("Camera").eulerAngles.y, 0);
				
				
			}
			
			cameraCurrentView = eCameraAngles.Normal;
		}
		else if (cameraCurrentView == eCameraAngles.Normal)
		{
			cemratuch = false;
			
			transform.FindChild ("Camera").transform.position = transform.position;

			transform.FindChild ("Camera").transform.rotation = transform.rotation;
			
			if(Application.loadedLevelName.Equals("Cars"))
			{
				// Moves the camera to a close spot just behind and above the vehicle's origin,
				// using the same per-scene offsets as above.
				transform.FindChild ("Camera").transform.position = transform.FindChild ("Camera").transform.position + transform.forward * -2f + transform.up * 3f;
			}
			else if(Application.loadedLevelName.Equals("Bus"))
			{
				transform.FindChild ("Camera").transform.position = transform.FindChild ("Camera").transform.position + transform.forward * -1f + transform.up * 8f;
			}
			else
			{
				transform.FindChild ("Camera").transform.position = transform.FindChild ("Camera").transform.position + transform.forward * -2.3f + transform.up * 5.6f;
			}
			
			cameraCurrentView = eCameraAngles.steeringview;
		}
		else if (cameraCurrentView == eCameraAngles.steeringview)
		{
			cemratuch = false;
			
			if(Application.loadedLevelName.Equals("Cars"))
			{
				transform.FindChild ("Camera").transform.position = transform.position + transform.forward * 2f + transform.up * 16f;
			}
			else if(Application.loadedLevelName.Equals("Bus"))
			{
				transform.FindChild ("Camera").transform.position = transform.position + transform.forward * 3f + transform.up * 37f;
			}
			else
			{
				transform.FindChild ("Camera").transform.position = transform.position + transform.forward * -3f + transform.up * 37f;
			}
			
			// A 90-degree pitch looks straight down for the top view.
			transform.FindChild ("Camera").eulerAngles = new Vector3(90, transform.FindChild("Camera").eulerAngles.y, 0);
			
			cameraCurrentView = eCameraAngles.topview;
		}
		else if (cameraCurrentView == eCameraAngles.topview)
		{
			cemratuch = false;
			
			if(Application.loadedLevelName.Equals("Bus"))
			{
				transform.FindChild ("Camera").transform.position = transform.position + transform.forward * 20f + transform.up * 9f;
				
				// Places the camera ahead of the vehicle and turns it 180 degrees to face back
				// toward it.
				transform.FindChild ("Camera").eulerAngles = new Vector3 (28, transform.FindChild("Camera").eulerAngles.y + 180, 0);
			}
			else
			{
				transform.FindChild ("Camera").transform.position = transform.position + transform.forward * 16f + transform.up * 13f;
				
				transform.FindChild ("Camera").eulerAngles = new Vector3 (30, transform.FindChild("Camera").eulerAngles.y + 180, 0);
			}
			
			CameraViewChanged = false;
			
			cameraCurrentView = eCameraAngles.FrontView;
		}
		else if (cameraCurrentView == eCameraAngles.FrontView)
		{	
			cemratuch = false;

			(transform.FindChild ("Camera").GetComponent (typeof(SmoothFollow)) as SmoothFollow).enabled = true;

			cameraCurrentView = eCameraAngles.SmoothFollow;
		}
	}
	
	int AppropriateGear;
	
	/// <summary>
	/// When RPM reaches the maximum, scans up from index 0 and takes the first ratio that keeps the
	/// left wheel below the maximum. When RPM drops to the minimum, scans down from the last index
	/// for one above the minimum. If no ratio fits, the gear is kept. For example, with ratios
	/// [4,3,2], max 300 and wheel rpm 80, gear 0 gives 320, so gear 1 (240) is chosen.
	/// </summary>
	public void ShiftGears()
	{
		if (EngineRPM >= MaxEngineRPM)
		{
			AppropriateGear = CurrentGear;
			
			for (int i = 0; i < GearRatio.Length; i ++)
			{
				if(FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM )
				{
					AppropriateGear = i;
					
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
		
		// With wheel rpm 30, gear 1 gives 90, so the scan checks 60 and then 90 and picks gear 0
		// (120). Negative wheel rpm in reverse makes every product negative, so the gear stays.
		if (EngineRPM <= MinEngineRPM)
		{
			AppropriateGear = CurrentGear;
			
			for (int j = GearRatio.Length-1; j >= 0; j--)
			{
				if(FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM )
				{
					AppropriateGear = j;
					
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
	}
}
