/*
 * Marks the car as parked in the Game script while at least four carsensor-tagged objects lie
 * inside this object's collider bounds and the car moves slower than 0.5 km/h. It rechecks every
 * frame and leaves the flag alone when no car is found.
 */
using UnityEngine;

public class CarParkingSpot : MonoBehaviour {
	
	private bool parked = false;
	private Game gameScript;
	
	void Start () {
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<Game>();
	}
	
	void Update () {
		int sensorCount = 0;
		GameObject theCar = GameObject.FindGameObjectWithTag("car");
		if (theCar){
			Bounds parkingSpot = gameObject.collider.bounds;
			GameObject[] sensors = GameObject.FindGameObjectsWithTag("carsensor");
			foreach (GameObject sensor in sensors)
			{
				if (parkingSpot.Contains (sensor.transform.position)) { sensorCount ++; }
			}
			
			if (sensorCount >= 4)
			{
				float speed = theCar.rigidbody.velocity.magnitude;
				speed *= 3.6f; //convert speed
				if (speed < 0.5f)
				{
					gameScript.carParked = true;
				}
				else
				{
					gameScript.carParked = false;
				}
			}
			else
			{
				gameScript.carParked = false;
			}
		}
	}
}
