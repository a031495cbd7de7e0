/*
 * Tracks one finger and turns it into presses on the on-screen driving buttons by writing
 * PlayerCar_Script's static throttle, brake and gear fields. The constructor runs Begin and then
 * Update for the first touch. Callers feed later touches to Update and call End on release, which
 * zeroes whatever this finger had set. Each Update sets isDirty, and Clean clears it.
 */
using UnityEngine;

public class TouchTracker {

	public int fingerId;

	Touch touch;
	Touch firstTouch;
	Transform cube;
	Camera cameraC;

	public bool isDirty;
	bool gearChanged;
	float totalTime;
	Transform target;
	/// <summary>
	/// moveForward, moveBackward and brake record which button this finger started on, so End knows
	/// what to release.
	/// </summary>
	private bool m = true, 
	moveForward, moveBackward, brake, Accelerate, isSteering, steer, cs;

	enum eDirections {
		Right,
		Left,
		Down,
		Up
	};

	public TouchTracker(Touch firstTouch)
	{
		this.fingerId = firstTouch.fingerId;
		this.firstTouch = firstTouch;
		this.Begin(firstTouch);
		this.Update(firstTouch);
	}
	
	public void Begin(Touch touch)
	{
		// Touch positions start at the bottom-left while GUI rects start at the top-left, so y is
		// flipped before the hit tests.
		Vector2 p1 = new Vector2(touch.position.x, Screen.height - touch.position.y);
		if (PlayerCar_Script.btnForwardRect.Contains(p1)) {
			PlayerCar_Script.ForwardButtonPressed = true;
			// With parking gear on, the forward button gives negative throttle (moveForward);
			// otherwise it gives positive throttle (moveBackward).
			if (PlayerCar_Script.isParkingGear && PlayerCar_Script.ForwardButtonPressed) {
				this.moveForward = true;
			} else if (!PlayerCar_Script.isParkingGear && PlayerCar_Script.ForwardButtonPressed) {
				this.moveBackward = true;
			}
		}
		if (PlayerCar_Script.btnBrakeRect.Contains (p1)) {
			PlayerCar_Script.BrakeButtonPressed = true;
			this.brake = true;
		}
		if(PlayerCar_Script.tglbtnParkingRect.Contains(p1))
		{
			// Each new touch on the toggle flips the gear once; holding the finger does nothing
			// more, since only Begin checks this rect.
			this.isSteering = true;
			if(PlayerCar_Script.isParkingGear==false)
			{
				PlayerCar_Script.isParkingGear = true;
			}
			else{	
				PlayerCar_Script.isParkingGear = false;
			}			
		}
	}
	
	public void Update(Touch touch)
	{
		this.touch = touch;
		Vector2 p1 = new Vector2 (touch.position.x, Screen.height - touch.position.y);
		isDirty = true;
		// If the gear is switched while the finger is held, the flags swap to moveBackward here,
		// and the next block then sets throttle to 1 in the same call.
		if (this.moveForward) {
			if(PlayerCar_Script.isParkingGear)
			{
				PlayerCar_Script.throttleValue = -0.5f;
			}
			else
			{
				PlayerCar_Script.isParkingGear = false;
				this.moveForward = false;
				this.moveBackward = true;

			}
		}
		if (this.moveBackward) {
			if(PlayerCar_Script.isParkingGear==false)
			{
				if(Application.loadedLevelName.Equals("Plaza"))
				{
					PlayerCar_Script.throttleValue = 1f;
				}
				else
				{
					PlayerCar_Script.throttleValue = 1f;
				}				
			}
			else
			{
				PlayerCar_Script.isParkingGear = true;
				// For the opposite switch, the -0.5 throttle is applied on the next Update,
				// because the forward block has already run in this call.
				this.moveForward = true;
				this.moveBackward = false;
			}
		} 
		if (this.brake) {
			// The brake stays at 50 until End clears it.
			PlayerCar_Script.brakeValue=50;
		}
	}
	
	public void Clean()
	{
		isDirty = false;
	}
	
	public void End()
	{
		if(this.moveForward)
		{
			this.moveForward = false;
			PlayerCar_Script.ForwardButtonPressed = false;
			PlayerCar_Script.throttleValue=0;
		}
		if(this.moveBackward)
		{
			this.moveBackward = false;
			PlayerCar_Script.ForwardButtonPressed = false;
			PlayerCar_Script.throttleValue=0;
		}
		if(this.brake)
		{
			this.brake = false;
			PlayerCar_Script.BrakeButtonPressed = false;
			PlayerCar_Script.brakeValue=0;
		}
		Vector2 beforeDirection = (touch.position - firstTouch.position);	
		beforeDirection /= totalTime;
	}
}
