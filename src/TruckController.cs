/*
 * Drives a six-wheel rigidbody truck from on-screen pads that Start finds by name. FixedUpdate
 * sets brake or motor torque on all six wheel colliders and steers the front pair. Update uses the
 * connect pad to link or release the object tagged guide. Collisions and calls from other scripts
 * set the crashed, lostObj, outOfTime and clear flags, which cut the gas; clear also forces
 * braking.
 */
using UnityEngine;

public class TruckController : MonoBehaviour {
	
	public WheelCollider frontRight;
	public WheelCollider frontLeft;
	public WheelCollider middleRight;
	public WheelCollider middleLeft;

	public WheelCollider backRight;
	public WheelCollider backLeft;

	public float maxAngle;
	public float maxTorque;
	public int brakeTorque;

	[HideInInspector]
	public float wheelAngle;
	public float turnSpeed;

	[HideInInspector]
	public bool lostObj=false;
	[HideInInspector]
	public bool crashed=false;
	[HideInInspector]
	public bool outOfTime=false;
	[HideInInspector]
	public bool clear=false;
	
	[HideInInspector]
	public Game gameScript;
	
	public Joystick joySteer;
	public Joystick joyGas;
	public Joystick joyBrake;
	public Joystick joyConnect;
	
	public int carSpeed;
	
	private bool connectPhase;
	
	// Use this for initialization
	public void Start () {
		rigidbody.centerOfMass = new Vector3(0f,-0.05f,0f);
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<Game> ();
		// These lookups replace any joysticks assigned in the inspector. A missing object or
		// component makes Start throw.
		joySteer =	GameObject.Find("Single Joystick").GetComponent<Joystick>();
		joyBrake =	GameObject.Find("Brake Pad").GetComponent<Joystick>();
		joyGas =	GameObject.Find("Gas Pad").GetComponent<Joystick>();
		joyConnect = GameObject.Find("Connect Pad").GetComponent<Joystick>();
	}
	
		public void FixedUpdate () {
		// Speed is multiplied by 5 and truncated to an int, so 0.15 m/s gives 0 and a brake press
		// reverses.
		if(joyBrake.tapCount == 0)
			carSpeed = (int)(rigidbody.velocity.magnitude * 5);
		
		if(joyBrake.tapCount >0	|| clear){
			// A brake pressed while moving brakes for the whole press; pressed at carSpeed 0, it
			// reverses instead. A cleared truck only brakes.
			if(carSpeed > 0.01f || carSpeed < -0.01f || clear){
					backLeft.brakeTorque = brakeTorque;
					backRight.brakeTorque = brakeTorque;
					middleLeft.brakeTorque = brakeTorque;
					middleRight.brakeTorque = brakeTorque;
					frontLeft.brakeTorque = brakeTorque;
					frontRight.brakeTorque = brakeTorque;
					
					backLeft.motorTorque = 0;
					backRight.motorTorque = 0;
					middleLeft.motorTorque = 0;
					middleRight.motorTorque = 0;
					frontLeft.motorTorque = 0;
					frontRight.motorTorque = 0;
			}else{
					backRight.brakeTorque = 0;
					backLeft.brakeTorque = 0;
					middleLeft.brakeTorque = 0;
					middleRight.brakeTorque = 0;
					frontRight.brakeTorque = 0;
					frontLeft.brakeTorque = 0;
					
					// Negative torque drives backward: maxTorque 1000 with a 0.02 s fixed step
					// gives -20 on each wheel.
					backRight.motorTorque = maxTorque * -1 * Time.deltaTime;
					backLeft.motorTorque = maxTorque * -1 * Time.deltaTime;
					middleLeft.motorTorque = maxTorque * -1 *Time.deltaTime;
					middleRight.motorTorque = maxTorque * -1 *Time.deltaTime;
					frontRight.motorTorque = maxTorque * -1 * Time.deltaTime;
					frontLeft.motorTorque = maxTorque * -1 * Time.deltaTime;
			}
		}else{
					backRight.brakeTorque = 0;
					backLeft.brakeTorque = 0;
					middleLeft.brakeTorque = 0;
					middleRight.brakeTorque = 0;
					frontRight.brakeTorque = 0;
					frontLeft.brakeTorque = 0;
					
				// Gas is ignored once any end-of-run flag is set, so the truck only coasts.
				if(joyGas.tapCount >0 && !crashed && !lostObj && !outOfTime && !clear){
					backRight.motorTorque = maxTorque * 1f * Time.deltaTime;
					backLeft.motorTorque = maxTorque * 1f * Time.deltaTime;
					middleLeft.motorTorque = maxTorque * 1 *Time.deltaTime;
					middleRight.motorTorque = maxTorque * 1 *Time.deltaTime;
					frontRight.motorTorque = maxTorque * 1 * Time.deltaTime;
					frontLeft.motorTorque = maxTorque * 1 * Time.deltaTime;
				}else{
					backRight.motorTorque = 0;
					backLeft.motorTorque = 0;
					middleRight.motorTorque = 0;
					middleLeft.motorTorque = 0;
					frontLeft.motorTorque = 0;
					frontRight.motorTorque = 0;
				}
		}
		
		// Only the sign of the stick's x matters, and steering moves at turnSpeed per second. With
		// the stick centered, the front wheels keep their last angle.
		if(joySteer.position.x != 0){
			float steerAngle = joySteer.position.x;
			
				if(steerAngle < 0){
					// The limit is tested before stepping, so wheelAngle can pass maxAngle by one
					// step and is pinned on the next frame.
					if(wheelAngle <= -maxAngle){
						wheelAngle = -maxAngle;
					}else{
						wheelAngle -= turnSpeed * Time.deltaTime;
					}
				}
				
				if(steerAngle > 0){
					if(wheelAngle >= maxAngle){
						wheelAngle =maxAngle;
					}else{
						wheelAngle+= turnSpeed * Time.deltaTime;
					}
				}
				
				frontRight.steerAngle = wheelAngle;
				frontLeft.steerAngle = wheelAngle;
		}
	}
	
	// Update is called once per frame
	public void Update () {
		if(joyConnect.tapCount > 0){
			// connectPhase limits each press to one action. It is set on the first held frame and
			// cleared only when tapCount returns to 0.
			if(!connectPhase){
                GameObject guide = GameObject.FindGameObjectWithTag("guide");
                GameObject hook = GameObject.FindGameObjectWithTag("hook");
				
				float dis = Vector3.Distance(guide.transform.position, hook.transform.position);
                // The action runs only within 0.3 units, and the guide's kinematic state chooses
                // between connecting and disconnecting, so repeated presses toggle.
                if(dis < 0.3f){
                	if(!guide.rigidbody.isKinematic){
						guide.GetComponent<Guide>().MakeConnection();
					
					}else{					
						guide.GetComponent<Guide>().DisconnectTrailer();}
				}
				
				connectPhase = true;
			}
		}else
			connectPhase = false;
	}
	
	public void OnCollisionEnter(Collision col){
		string tag = col.gameObject.tag;
		
		if(tag=="cone" || tag=="baricade" || tag == "crate" || tag=="fence" || tag=="pole" || tag=="wall" || tag=="block" || tag =="pipe"){
			Crashed();
		}
	}
	
	public void Crashed(){
			crashed =true;
			gameScript.Crashed();
	}
	
	public void LostObject(){
		lostObj = true;
		gameScript.CargoLost(); 
	
	}
	/// <summary>
	/// These two only set flags and do not notify the Game script.
	/// </summary>
	public void OutOfTime() {outOfTime =true;}
	public void Clear() {clear =true;}
}
