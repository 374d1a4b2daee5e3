/*
 * Drives a four-wheeled vehicle from on-screen pads and reports failures to the level's Game
 * script. Start finds the pads by object name. FixedUpdate turns brake and gas presses into brake
 * and motor torque on all four WheelColliders and sets the front steer angle, from a StreelWheel
 * on this object if there is one, else from the joystick. Update links or unlinks the trailer
 * guide on each new press of the connect pad. The crashed, lost-cargo and out-of-time flags cut
 * the gas and the cleared flag forces the brakes on; Game, Cargo and Trailer reach the public
 * methods that set them by SendMessage.
 */
using UnityEngine;

public class Car : MonoBehaviour {
	
	//Wheels
	public WheelCollider frontRight;
	public WheelCollider frontLeft;
	public WheelCollider backRight;
	public WheelCollider backLeft;
	
	public float maxAngle;
	public float maxTorque;
	public int brakeTorque;
	private float wheelAngle;
	public float turnSpeed;
	
	private bool lostObj = false;
	private bool crashed = false;
	private bool outOfTime = false;
	private bool clear = false;
	
	
	private Game gameScript;
	private Joystick joySteer;
	private Joystick joyGas;
	private Joystick joyBrake;
	private Joystick joyConnect;
	private int carSpeed;
	private bool connectPhase = false;
	private StreelWheel streelWheel;
	void Start () {
		//lower center of mass
		rigidbody.centerOfMass = new Vector3(0, -0.05f, 0);
		
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<Game>();
		joySteer = GameObject.Find("Single Joystick").GetComponent<Joystick>();
		joyBrake = GameObject.Find("Brake Pad").GetComponent<Joystick>();
		joyGas = GameObject.Find("Gas Pad").GetComponent<Joystick>();
		joyConnect = GameObject.Find("Connect Pad").GetComponent<Joystick>();
		
		// The on-screen wheel, if any, must sit on this same object.
		streelWheel = GetComponent<StreelWheel>();
	}
	
	void FixedUpdate () {
		
		// The speed is only refreshed while the brake is up, so braking uses the last speed seen
		// before the press. The cast truncates, so anything under 0.2 m/s gives 0.
		if (joyBrake.tapCount == 0) { carSpeed =(int) (rigidbody.velocity.magnitude * 5); }
		
		//BRAKE CAR & TRUCK
		if (joyBrake.tapCount > 0 || clear)
		{
			// carSpeed is an int, so this is true whenever it is at least 1. Holding the brake at
			// 0 gives reverse torque instead; a cleared car only brakes.
			if(carSpeed > 0.01f || carSpeed < -0.01f || clear)
			{
				backLeft.brakeTorque = brakeTorque;
				backRight.brakeTorque = brakeTorque;
				
				frontLeft.brakeTorque = brakeTorque;
				frontRight.brakeTorque = brakeTorque;
				
				backLeft.motorTorque = 0;
				backRight.motorTorque = 0;
				
				frontLeft.motorTorque = 0;
				frontRight.motorTorque = 0;
				
			}
			else
			{
				backRight.brakeTorque = 0;
				backLeft.brakeTorque = 0;
				
				frontRight.brakeTorque = 0;
				frontLeft.brakeTorque = 0;
				
				// Reverse drive: torque is scaled by the physics step, so maxTorque 1000 with a
				// 0.02 s step gives -20 on each wheel.
				backRight.motorTorque = maxTorque*-1 * Time.deltaTime;
				backLeft.motorTorque = maxTorque*-1 * Time.deltaTime;
				
				frontRight.motorTorque = maxTorque*-1 * Time.deltaTime;
				frontLeft.motorTorque = maxTorque*-1 * Time.deltaTime;
				
			}
			
		}
		else
		{
			backRight.brakeTorque = 0;
			backLeft.brakeTorque = 0;
			
			frontRight.brakeTorque = 0;
			frontLeft.brakeTorque = 0;
			
			// Gas only applies while no failure or clear flag is set; otherwise the motors are
			// zeroed so the car coasts.
			if ( joyGas.tapCount > 0 && !crashed && !lostObj && !outOfTime && !clear)
			{
				
				backRight.motorTorque = maxTorque *1 * Time.deltaTime;
				backLeft.motorTorque = maxTorque *1 * Time.deltaTime;
				
				frontRight.motorTorque = maxTorque *1 * Time.deltaTime;
				frontLeft.motorTorque = maxTorque *1 * Time.deltaTime;
				
			}
			else
			{
				
				backRight.motorTorque = 0;
				backLeft.motorTorque = 0;
				
				frontLeft.motorTorque = 0;
				frontRight.motorTorque = 0;
			}
		}
		
		// With a StreelWheel the car is steered by the on-screen wheel instead of the joystick.
		if (streelWheel)
		{
			// Writes only while the wheel is turned or the front wheels are not yet straight, so a
			// centred wheel sets them back to 0 once. Example: GetAngle 0.5 with maxAngle 30 gives
			// 15 degrees.
			if(streelWheel.GetAngle()!=0 || frontRight.steerAngle!=0 || frontLeft.steerAngle !=0){
				float steerAngle = streelWheel.GetAngle();
				wheelAngle = steerAngle * maxAngle;
				
				frontRight.steerAngle = wheelAngle;
				frontLeft.steerAngle = wheelAngle;
			}
		}
		//STEER
		else if ( joySteer.position.x != 0 ) {
			
            // Only the sign of the stick counts. The angle ramps by turnSpeed per second and is
            // set to exactly plus or minus maxAngle on the frame after it reaches or passes the
            // limit. It keeps its value when the stick is released.
            float h = joySteer.position.x;
			if(h < 0)
			{
				if(wheelAngle > - maxAngle)
				{
					wheelAngle -= turnSpeed * Time.deltaTime;
				} 
				else
				{
					wheelAngle = -maxAngle;
				}
			}
			if(h > 0)
			{
				if(wheelAngle < maxAngle)
				{
					wheelAngle += turnSpeed * Time.deltaTime;
				}
				else
				{
					wheelAngle = maxAngle;
				}
			}
			frontRight.steerAngle = wheelAngle;
			frontLeft.steerAngle = wheelAngle;
		}
	}
	void Update()
	{
		if (joyConnect.tapCount > 0)
		{
			// connectPhase makes a held pad act once per press; it is cleared only when the pad is
			// released.
			if (!connectPhase)
			{
				GameObject guideObj = GameObject.FindGameObjectWithTag("guide");
				GameObject hookObj = GameObject.FindGameObjectWithTag("hook");
				float distance = Vector3.Distance (guideObj.transform.position, hookObj.transform.position);
				// Only acts when the guide and the hook are within 0.3 units. A kinematic guide is
				// taken as already connected, since Guide.MakeConnection makes it kinematic.
				if ( distance < 0.3f )
				{
					//is not connected
					if (!guideObj.rigidbody.isKinematic){
						guideObj.GetComponent<Guide>().MakeConnection();
					}
					else //disconnect
					{
						guideObj.GetComponent<Guide>().DisconnectTrailer();
					}
				}
				connectPhase = true;
			}
		}
		else
		{
			connectPhase = false;
		}
	}
	void OnCollisionEnter(Collision col)
	{
		string tagName = col.gameObject.tag;
		// Any of these obstacle tags counts as a crash, which also starts Game's restart
		// countdown.
		if (tagName == "cone" || tagName == "baricade" || tagName == "crate" || tagName == "fence" || tagName == "pole" || tagName == "wall" || tagName == "block" || tagName == "pipe")
		{
				Crashed ();
		}
	}
	
	public void Crashed()
	{
		crashed = true;
		gameScript.Crashed();
	}
	public void LostObject()
	{
		lostObj = true;
		gameScript.CargoLost();
	}
	public void OutOfTime()
	{
		outOfTime = true;
	}
	public void Clear()
	{
		clear = true;
	}
	
}
