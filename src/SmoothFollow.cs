/*
 * Spawns or finds the player vehicle for the current scene, shows one level's scenery, and drives
 * the camera. Start picks the vehicle by scene name and turns its driving scripts off. OnGUI then
 * shows a play button that turns them back on and parents the object named Camera to the vehicle.
 * LateUpdate circles the parking area until that press and afterwards chases the vehicle from
 * behind. The static level, tag and mode fields keep their values across scene loads and are read
 * by the spawn, angle and timer methods.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	
	// The target we are following
	public GameObject target;
	public GameObject[] mLevels;
	public GameObject[] mCars;
	public GameObject mBus;	
	public GUIStyle mPlayBtnStyle;
	public Transform ParkingCenter;	
	// The distance in the x-z plane to the target
	public int distance = 10;
	// the height we want the camera to be above the target
	public int height = 5;
	/// <summary>
	/// Static, so it keeps its value across scene loads; level numbers are 1-based and default to
	/// 16.
	/// </summary>
	public static int level = 16;	
	/// <summary>
	/// Fraction of height above the vehicle that the camera aims at; with height 5 that is 2.5
	/// units up.
	/// </summary>
	private float targetHeightRatio = 0.5f;
	/// <summary>
	/// Multiplied by frame time to give the lerp factor: at 60 fps that is about 0.033, so the
	/// camera closes roughly 3% of its height gap each frame.
	/// </summary>
	private float heightDamping = 2f;
	/// <summary>
	/// At 60 fps, 400 times the frame time is about 6.7, which Mathf.LerpAngle clamps to 1, so the
	/// camera yaw matches the vehicle's yaw every frame.
	/// </summary>
	private float rotationDamping = 400f;
	public static string DrivingVehicle = "Tractor";
	public static string CarTag = "Rory";
	public static string ParkMode = "City";
	/// <summary>
	/// Stays true until the play button is pressed; it switches LateUpdate from the circling shot
	/// to the chase view and hides the button.
	/// </summary>
	private bool IS_Trailer_Playing = true;
	private PlayerCar_Script PlayerScript;
	/// <summary>
	/// Yaw picked by setCarAngle or setBusAngle; it keeps its last value when level has no matching
	/// case.
	/// </summary>
	private Vector3 angle = new Vector3(0, 0, 0);
	
	
	// Use this for initialization
	public void Start () {
		// Restores normal time speed, since the time scale is global and is not reset by a scene
		// load.
		Time.timeScale=1;
		EnableDisableLevel ();		
		// Vehicle choice follows the scene name; in any other scene target keeps whatever was
		// assigned in the Inspector.
		if (Application.loadedLevelName.Equals ("Cars")) {			
			for(int i=0;i<mCars.Length;i++)
			{
				// The first prefab whose tag equals CarTag is spawned at the object named Start,
				// with its driving scripts off until the play button; if none match, target is
				// left unchanged.
				if(mCars[i].tag.Equals(CarTag))
				{
					target = Instantiate(mCars[i],GameObject.Find("Start").transform.position, Quaternion.identity)as GameObject;
					target.transform.GetComponent<PlayerCar_Script>().enabled=false;
					target.transform.GetComponent<TouchSteering>().enabled=false;
					// Must run after Instantiate, because it rotates target.
					setCarAngle();
					break;
				}
			}
		}
		else if (Application.loadedLevelName.Equals ("Bus")) {
			target = Instantiate(mBus,GameObject.Find("Start").transform.position, Quaternion.identity)as GameObject;
			target.transform.GetComponent<PlayerCar_Script>().enabled=false;
			target.transform.GetComponent<TouchSteering>().enabled=false;
			setBusAngle();
		}	
		else if (Application.loadedLevelName.Equals ("Tractor")) {
			// The tractor already exists in the scene, so it is found by tag rather than spawned
			// and keeps its placed rotation.
			target = GameObject.FindGameObjectWithTag("Tractor");
			target.transform.GetComponent<PlayerCar_Script>().enabled=false;
			target.transform.GetComponent<TouchSteering>().enabled=false;
		}							
	}	
	public void EnableDisableLevel()
	{
		// The index is 1-based to match level: level 16 activates mLevels[15] and deactivates
		// every other entry, while a level outside 1..Length leaves all of them inactive.
		for(int i = 1;i<=mLevels.Length;i++)
		{
			if(i==level)
			{
				mLevels[i-1].SetActive(true);
			}
			else
				mLevels[i-1].SetActive(false);
		}
	}  
	public void setCarAngle()
	{
		// Sets only the yaw; for example, level 3 turns the car to -90 degrees.
		switch(level)
		{
		case 1: angle = new Vector3(0,180, 0);break;	
		case 2: angle = new Vector3(0,180, 0);break;	
		case 3: angle = new Vector3(0,-90, 0);break;	
		case 4: angle = new Vector3(0,90, 0);break;		
		case 5: angle = new Vector3(0,180, 0);break;	
		case 6: angle = new Vector3(0,-90, 0);break;	
		case 7: angle = new Vector3(0, 0, 0);break;	
		case 8: angle = new Vector3(0,90, 0);break;	
		case 9: angle = new Vector3(0,180, 0);break;	
		case 10: angle = new Vector3(0, 0, 0);break;	
		case 11: angle = new Vector3(0,90, 0);break;	
		case 12: angle = new Vector3(0, 0, 0);break;	
		case 13: angle = new Vector3(0, 0, 0);break;	
		case 14: angle = new Vector3(0,-90, 0);break;	
		case 15: angle = new Vector3(0, 0, 0);break;	
		case 16: angle = new Vector3(0, 0, 0);break;	
		case 17: angle = new Vector3(0,180, 0);break;	
		case 18: angle = new Vector3(0,180, 0);break;	
		case 19: angle = new Vector3(0,180, 0);break;					
		case 20: angle = new Vector3(0, 0, 0);break;	
		}
		target.transform.eulerAngles = angle;
	}
	public void setBusAngle()
	{
		switch(level)
		{
		case 1: angle = new Vector3(0,-90, 0);break;	
		case 2: angle = new Vector3(0,90, 0);break;	
		case 3: angle = new Vector3(0,90, 0);break;	
		case 4: angle = new Vector3(0,90, 0);break;		
		case 5: angle = new Vector3(0,0, 0);break;	
		case 6: angle = new Vector3(0,180, 0);break;	
		case 7: angle = new Vector3(0, 0, 0);break;	
		case 8: angle = new Vector3(0,90, 0);break;	
		case 9: angle = new Vector3(0,-90, 0);break;	
		case 10: angle = new Vector3(0,-90, 0);break;	
		case 11: angle = new Vector3(0,0, 0);break;	
		case 12: angle = new Vector3(0, 0, 0);break;	
		case 13: angle = new Vector3(0,90, 0);break;	
		case 14: angle = new Vector3(0,0, 0);break;	
		case 15: angle = new Vector3(0,90, 0);break;	
		case 16: angle = new Vector3(0,180, 0);break;	
		case 17: angle = new Vector3(0,0, 0);break;	
		case 18: angle = new Vector3(0,180, 0);break;	
		case 19: angle = new Vector3(0,0, 0);break;					
		case 20: angle = new Vector3(0, 0, 0);break;	
		}
		target.transform.eulerAngles = angle;
	}
	/// <summary>
	/// Returns an absolute deadline, not a duration: level 1 gives Time.time + 200, levels 2 and 3
	/// add 220, level 4 adds 230, and any other level adds 320.
	/// </summary>
	public static float VillageLevelTimer()
	{
		if (SmoothFollow.level == 1) {
			return (Time.time + 200);
		}else if (SmoothFollow.level == 2) {
			return (Time.time + 220);
		} else if (SmoothFollow.level == 3) {
			return (Time.time + 220);
		} else if (SmoothFollow.level == 4) {
			return (Time.time + 230);
		}
		else
			return (Time.time + 320);
	}
	/// <summary>
	/// Uses the same level-to-seconds table as VillageLevelTimer.
	/// </summary>
	public static float CityLevelTimer()
	{
		if (SmoothFollow.level == 1) {
			return (Time.time + 200);
		}else if (SmoothFollow.level == 2) {
			return (Time.time + 220);
		} else if (SmoothFollow.level == 3) {
			return (Time.time + 220);
		} else if (SmoothFollow.level == 4) {
			return (Time.time + 230);
		}
		else
			return (Time.time + 320);
	}	
	/// <summary>
	/// Uses the same level-to-seconds table as VillageLevelTimer.
	/// </summary>
	public static float MountainLevelTimer()
	{
		if (SmoothFollow.level == 1) {
			return (Time.time + 200);
		}else if (SmoothFollow.level == 2) {
			return (Time.time + 220);
		} else if (SmoothFollow.level == 3) {
			return (Time.time + 220);
		} else if (SmoothFollow.level == 4) {
			return (Time.time + 230);
		}
		else
			return (Time.time + 320);
	}
	// Update is called once per frame
	public void Update () 
	{
	}
	public static void setMode(string mode)
	{
		ParkMode = mode;
	}
	public static string getParkMode()
	{
		return ParkMode;
	}
	public static int getCurrentLevel()
	{
		return level;
	}
	public void OnGUI()
	{
		if(IS_Trailer_Playing)
		{
			// The button sits in the lower right, with its left edge at 85% of screen width and
			// its top at 80% of height; it is 10% wide and 18% tall.
			if(GUI.Button(new Rect(Screen.width*0.85f,Screen.height*0.8f,Screen.width*0.1f, Screen.height*0.18f),"",mPlayBtnStyle))
			{
				target.GetComponent<PlayerCar_Script>().enabled = true;
				target.GetComponent<TouchSteering>().enabled = true;
				// Parenting makes the camera move with the vehicle from this point on.
				GameObject.Find("Camera").transform.parent = target.gameObject.transform;
				IS_Trailer_Playing = false;
			}
		}
	}
	public void LateUpdate () 
	{
		if(IS_Trailer_Playing)
		{
			// Translate works in the camera's own space, so moving right while LookAt keeps it
			// facing ParkingCenter makes it circle that point at 4 units per second.
			transform.Translate(Vector3.right * Time.deltaTime*4);
			transform.LookAt(ParkingCenter);
		}
		else
		{
			GameObject.Find("Camera").transform.parent = target.gameObject.transform;
			if (!target)
				return;		
			// Calculate the current rotation angles
			float wantedRotationAngle = target.transform.eulerAngles.y;
			float wantedHeight = target.transform.position.y + height;
			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;
			// Damp the rotation around the y-axis
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			// Damp the height
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			// Convert the angle into a rotation
			var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);		
			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target
			transform.position = target.transform.position;
			// Places the camera distance units behind the vehicle along the damped yaw; with
			// distance 10 and yaw 0 it sits 10 units toward -z.
			transform.position -= currentRotation * Vector3.forward * distance;
			// Set the height of the camera
			transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
			// Always look at the target
			if(target.rigidbody)
				transform.LookAt (target.rigidbody.worldCenterOfMass + Vector3.up * height * targetHeightRatio);
			else
				transform.LookAt (target.transform.position + Vector3.up * height * targetHeightRatio);
		}
	}
}
