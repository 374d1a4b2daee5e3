/*
 * Lowers the cargo's centre of mass and reports lost cargo to the car on any collision with
 * something not tagged trailer or crate.
 */
using UnityEngine;

public class Cargo : MonoBehaviour {
	
	private GameObject carObject;
	void Awake()
	{
		gameObject.rigidbody.centerOfMass = new Vector3 (0,-0.35f,0);
		carObject = GameObject.FindGameObjectWithTag("car");
		
	}
	
	void OnCollisionEnter(Collision col)
	{
		string tagName = col.gameObject.tag;
		if (tagName != "trailer" && tagName != "crate")
		{
			carObject.SendMessage("LostObject");
		}
	}
}
