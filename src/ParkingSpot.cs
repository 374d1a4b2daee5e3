/*
 * Marks the trailer as parked in the Game script while at least five sensor-tagged objects lie
 * inside this object's collider bounds and the trailer moves slower than 0.5 km/h. It is rechecked
 * every frame, and the flag is left alone when no trailer is found.
 */
using UnityEngine;

public class ParkingSpot : MonoBehaviour {
	
	private bool parked = false;
	private Game gameScript;
	
	void Start () {
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<Game>();
	}
	
	void Update () {
		int sensorCount = 0;
		GameObject theTrailer = GameObject.FindGameObjectWithTag("trailer");
		if (theTrailer){
			Bounds parkingSpot = gameObject.collider.bounds;
			GameObject[] sensors = GameObject.FindGameObjectsWithTag("sensor");
			foreach (GameObject sensor in sensors)
			{
				if (parkingSpot.Contains (sensor.transform.position)) { sensorCount ++; }
			}
			
			if (sensorCount >= 5)
			{
				float speed = theTrailer.rigidbody.velocity.magnitude;
				speed *= 3.6f; //convert speed
				if (speed < 0.5f)
				{
					gameScript.trailerParked = true;
				}
				else
				{
					gameScript.trailerParked = false;
				}
			}
			else
			{
				gameScript.trailerParked = false;
			}
		}
	}
}
