/*
 * Reports a crash to the car when the trailer hits one of the obstacle tags listed below; unlike
 * the car's list, crates and walls do not count.
 */
using UnityEngine;

public class Trailer : MonoBehaviour {
	
	private GameObject carObject;
	void Awake()
	{
		carObject = GameObject.FindGameObjectWithTag("car");
		
	}
	
	void OnCollisionEnter(Collision col)
	{
		string tagName = col.gameObject.tag;
		if (tagName == "cone" || tagName == "baricade" || tagName == "fence" || tagName == "pole" || tagName == "garadge" || tagName == "block" || tagName == "pipe")
		{
				carObject.SendMessage("Crashed");
		}
	}
}
