using UnityEngine;

public class MouseFreeFly : MonoBehaviour {
	
	private float moveFactor = 5.0f;
	private float rotFactor = 20.0f;
	private Vector3 lookAngle = Vector3.zero;
	
	void Start () {
	
	}
	
	
	void Update () {
		float mFactorTemp = 1;
		
		if (Input.GetKey(KeyCode.LeftShift))
		{
			// Holding Left Shift makes both moving and turning ten times faster.
			mFactorTemp = 10; //speed up camera movement if user wants
		}
		
		float moveX = Input.GetAxis("Horizontal") * Time.deltaTime * moveFactor * mFactorTemp; //get A and D key inputs
		float moveZ = Input.GetAxis("Vertical") * Time.deltaTime * moveFactor * mFactorTemp; //get W and S key inputs
		
		float rotY = -Input.GetAxis("Mouse Y") * Time.deltaTime * rotFactor * mFactorTemp; //get up and down mouse movements
		float rotX = Input.GetAxis("Mouse X") * Time.deltaTime * rotFactor * mFactorTemp; //get left and right mouse movements
		// Scroll wheel deltas are small, so roll gets an extra factor of 100 to turn at a usable
		// rate.
		float rotZ = Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * rotFactor * 100 * mFactorTemp; //roll with scroll wheel
		
		lookAngle.y = rotX;
		lookAngle.x = rotY;
		lookAngle.z = rotZ;
		
		// Rotation is applied in local space, so pitch and roll follow the camera's own axes.
		transform.Rotate(lookAngle,Space.Self); //rotate the camera with mouse based on rotation values
		
		transform.Translate(moveX,0,moveZ); //this move camera with keyboard, with two axis supplied
		
	}
}
