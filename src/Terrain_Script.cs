using UnityEngine;
using System.Collections;
using System;

public class Terrain_Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Hitting a wood_block marks the player car as crashed.
	/// </summary>
	public void OnCollisionEnter(Collision other)
	{
		if(other.collider.tag.Equals("wood_block"))
		{
			StartCoroutine(Wait(3));
			PlayerCar_Script.isCrashed = true;
		}
	}
	public IEnumerator Wait(float seconds)
	{
		yield return new  WaitForSeconds(seconds);
	}
}
