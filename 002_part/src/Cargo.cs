using UnityEngine;

public class Cargo : MonoBehaviour {
	
	private Car carScript;
	void Awake()
	{
		// A low center of mass helps the cargo stay upright on the trailer.
		gameObject.rigidbody.centerOfMass = new Vector3 (0,-0.35f,0);
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
		
	}
	
	void OnCollisionEnter(Collision col)
	{
		string tagName = col.gameObject.tag;
		// Cargo touching anything but the trailer or other crates, such as the ground, counts as
		// lost.
		if (tagName != "trailer" && tagName != "crate")
		{
			carScript.LostObject();
		}
	}
}
