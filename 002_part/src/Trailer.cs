using UnityEngine;

public class Trailer : MonoBehaviour {
	
	private Car carScript;
	void Awake()
	{
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
		
	}
	
	void OnCollisionEnter(Collision col)
	{
		string tagName = col.gameObject.tag;
		// The trailer ignores crates but crashes on these tags, including the garage; any match
		// counts as a car crash.
		if (tagName == "cone" || tagName == "baricade" || tagName == "fence" || tagName == "pole" || tagName == "garadge" || tagName == "block" || tagName == "pipe")
		{
				carScript.Crashed();
		}
	}
}
