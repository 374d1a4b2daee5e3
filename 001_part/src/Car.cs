using UnityEngine;

/// <summary>
/// Four-wheel variant, steered by the on-screen wheel instead of the joystick.
/// </summary>
public class Car : MonoBehaviour {
	
	public WheelCollider frontRight;
	public WheelCollider frontLeft;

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
	public game gameScript;
	
	public Joystick joySteer;
	public Joystick joyGas;
	public Joystick joyBrake;
	public Joystick joyConnect;
	
	public StreelWheel streelWheel;
	
	public int carSpeed;
	
	private bool connectPhase;
	
	// Use this for initialization
	public void Start () {
		// Same lowered center of mass as the six-wheel truck.
		rigidbody.centerOfMass = new Vector3(0f,-0.05f,0f);
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game> ();
		joySteer =	GameObject.Find("Single Joystick").GetComponent<Joystick>();
		joyBrake =	GameObject.Find("Brake Pad").GetComponent<Joystick>();
		joyGas =	GameObject.Find("Gas Pad").GetComponent<Joystick>();
		joyConnect = GameObject.Find("Connect Pad").GetComponent<Joystick>();
		
		// Overwrites the Inspector value, so StreelWheel must sit on this same object.
		streelWheel = this.gameObject.GetComponent<StreelWheel>();
	}
	
		public void FixedUpdate () {
			
		bool alwaysTrue=true;
		// Same braking rules as TruckController: speed is frozen while braking, and reverse starts
		// only if the press began at carSpeed 0.
		if(joyBrake.tapCount == 0)
			carSpeed = (int)(rigidbody.velocity.magnitude * 5);
		
		if(joyBrake.tapCount >0	|| clear==alwaysTrue){
			if(carSpeed > 0.01f || carSpeed < -0.01f){
					backLeft.brakeTorque = brakeTorque;
					backRight.brakeTorque = brakeTorque;
					frontLeft.brakeTorque = brakeTorque;
					frontRight.brakeTorque = brakeTorque;
					
					backLeft.motorTorque = 0;
					backRight.motorTorque = 0;
					frontLeft.motorTorque = 0;
					frontRight.motorTorque = 0;
			}else{
					backRight.brakeTorque = 0;
					backLeft.brakeTorque = 0;
					frontRight.brakeTorque = 0;
					frontLeft.brakeTorque = 0;
					
					backRight.motorTorque = maxTorque * -1 * Time.deltaTime;
					backLeft.motorTorque = maxTorque * -1 * Time.deltaTime;
					frontRight.motorTorque = maxTorque * -1 * Time.deltaTime;
					frontLeft.motorTorque = maxTorque * -1 * Time.deltaTime;
			}
		}else{
					backRight.brakeTorque = 0;
					backLeft.brakeTorque = 0;
					frontRight.brakeTorque = 0;
					frontLeft.brakeTorque = 0;
					
				// Gas is ignored once any end-state flag is set.
				if(joyGas.tapCount >0 && !crashed && !lostObj && !outOfTime && !clear){
					backRight.motorTorque = maxTorque * 1f * Time.deltaTime;
					backLeft.motorTorque = maxTorque * 1f * Time.deltaTime;
					frontRight.motorTorque = maxTorque * 1 * Time.deltaTime;
					frontLeft.motorTorque = maxTorque * 1 * Time.deltaTime;
				}else{
					backRight.motorTorque = 0;
					backLeft.motorTorque = 0;
					frontLeft.motorTorque = 0;
					frontRight.motorTorque = 0;
				}
		}
		
		// Keeps writing until both front wheels read 0, so a recentred wheel also straightens the
		// colliders.
		if(streelWheel.GetAngle()!=0 || frontRight.steerAngle!=0 || frontLeft.steerAngle !=0){
			float steerAngle = streelWheel.GetAngle();
			// GetAngle stays within -1..1, so 0.5 with maxAngle 30 gives 15 degrees.
			wheelAngle = steerAngle * maxAngle;
			
			frontRight.steerAngle = wheelAngle;
			frontLeft.steerAngle = wheelAngle;
		}
	}
	
	// Update is called once per frame
	public void Update () {
		// One hitch action per press, and only when guide and hook are within 0.3 units.
		if(joyConnect.tapCount > 0){
			if(!connectPhase){
                GameObject guide = GameObject.FindGameObjectWithTag("guide");
                GameObject hook = GameObject.FindGameObjectWithTag("hook");
				
				float dis; 
                dis = Vector3.Distance(guide.transform.position, hook.transform.position);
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
		string tag = null;
				
		tag = col.gameObject.tag;
		
		// Tags must match exactly; repeated hits call gameScript.Crashed repeatedly.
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
	public void OutOfTime() {outOfTime =true;}
	public void Clear() {clear =true;}
}
