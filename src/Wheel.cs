using UnityEngine;

public class Wheel : MonoBehaviour {
	
	public WheelCollider wCollider;
	
	private float wheelRotation;
	
	void Awake() {
		wheelRotation = 0; //set the initial wheel rotation to 0
	}
	
	void Update () {
		RaycastHit hitInfo;
		Vector3 predictedPos; //predicted wheel position
		//if the wheel hit something, the wheel will be placed at the bottom of the collider shpere
		//otherwise the wheel will stay at the bottom
		if ( Physics.Raycast(
			wCollider.transform.position, -wCollider.transform.up, out hitInfo,wCollider.radius + wCollider.suspensionDistance)) 
		{predictedPos = hitInfo.point + wCollider.transform.up * wCollider.radius;}
		else
		{ predictedPos = wCollider.transform.position - wCollider.transform.up * wCollider.suspensionDistance; }
		
		//set the wheel position
		transform.position = predictedPos;
		//set the wheel rotation
		transform.rotation = wCollider.transform.rotation * Quaternion.Euler(wheelRotation,wCollider.steerAngle,0);
		//Add to the wheel's current rotation by its current rpm * 6 degrees/second * time
		wheelRotation = wheelRotation + wCollider.rpm * 6 * Time.deltaTime;
	}		
}
