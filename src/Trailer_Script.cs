using UnityEngine;
using System;

public class Trailer_Script : MonoBehaviour {	
	// Use this for initialization
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void OnCollisionEnter(Collision other)
	{
		if(!other.collider.name.Equals("Terrain") && !other.collider.tag.Equals("wood_block") && !other.collider.tag.Equals("Path"))
		{
			PlayerCar_Script.isCrashed = true;
		}
	}
}
