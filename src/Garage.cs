/*
 * Checks whether the car or the trailer stands still inside this object's collider bounds and
 * writes the result to the Game script every frame. The car needs four carsensor-tagged points
 * inside and the trailer five sensor-tagged points, and either must move slower than 0.5 km/h.
 */
using UnityEngine;

public class Garage : MonoBehaviour {
	
	public bool parkCar;
	public bool parkTrailer;
	private Game gameScript;
	
	void Start () {
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<Game>();
		// A garage set for the car never checks the trailer.
		if (parkCar) { parkTrailer = false;	}
	}
	
	void Update () {
		if (parkCar)
		{
			int sensorCount = 0;
			GameObject theCar = GameObject.FindGameObjectWithTag("car");
			if (theCar){
				Bounds garage = gameObject.collider.bounds;
				GameObject[] sensors = GameObject.FindGameObjectsWithTag("carsensor");
				foreach (GameObject sensor in sensors)
				{
					if (garage.Contains (sensor.transform.position)) { sensorCount ++; }
				}
				
				if (sensorCount >= 4)
				{
					// Metres per second times 3.6 is km/h, so the limit is about 0.14 m/s.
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
		
		/*
		* TRAILER PARKING CHECK
		*/
		if (parkTrailer)
		{
			int sensorCount = 0;
			GameObject theTrailer = GameObject.FindGameObjectWithTag("trailer");
			// If no trailer is found, trailerParked is left unchanged.
			if (theTrailer){
				Bounds garage = gameObject.collider.bounds;
				GameObject[] sensors = GameObject.FindGameObjectsWithTag("sensor");
				foreach (GameObject sensor in sensors)
				{
					if (garage.Contains (sensor.transform.position)) { sensorCount ++; }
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
}
