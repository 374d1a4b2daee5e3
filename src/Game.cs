/*
 * Runs a level. It counts down the clock, waits timerDelay seconds after a failure or a clear
 * before reloading the level or loading the next one, and draws the timer, the parking state and
 * the result banners. Garage and the parking spots write the parked flags and Guide writes
 * connected. Car calls Crashed and CargoLost, while OutOfTime and NextLevel call back into the car
 * object by message. Each result stops the clock and starts the delay; when both a restart and a
 * next level are pending, the restart wins.
 */
using UnityEngine;

public class Game : MonoBehaviour {
	
	//timer & restart timer
	private bool restartLevel = false;
	private bool nextLevel = false;
	private bool setTimer = false;
	private float timer = 0.0f;
	public float timerDelay;

	//the main game timer
	public float timeLeft;
	private bool runTimer = true;
	//the countdown timer
	private int min;
	private int sec;
	
	public  GUISkin skin;
	
	private bool outOfTime = false;
	private bool crashed = false;
	private bool cargoLost = false;
	
	private GameObject trailerObject;
	private GameObject carObject;
	
	public bool carParked = false;
	public bool trailerParked = false;
	
	private bool isTrailer = false;
	public bool connected = false;
	
	private bool help = false;
	
	public Texture2D connectedTex;
	public Texture2D disConnectedTex;
	
	
	void Awake () {
		// Car or TruckController, whichever sits on the car object, gets its calls by message.
		carObject = GameObject.FindGameObjectWithTag("car");
	}
	void Start () {
		//check if there is a trailer attached
		GameObject aTrailer = GameObject.FindGameObjectWithTag("trailer");
		if (aTrailer)
		{
			isTrailer = true;
		}	
	}
	
	
	//Game clock/timer that counts down the time and restarts or loads the next level
	void Update () {
		//run game clock countdown time
		min = (int) timeLeft / 60;
		// Both values come from the truncated time, since the cast applies before the division:
		// 125.7 s gives min 2 and sec 5.
		sec = (int) timeLeft % 60;
		if ( runTimer )
		{
			if (timeLeft > 0)
			{
				timeLeft -= Time.deltaTime;
			}
			else
			{
				timeLeft = 0;
				// OutOfTime stops the clock, so this runs once.
				OutOfTime();
			}
		}
		
		// After timerDelay seconds the pending restart or next level is run; restartLevel is
		// checked first.
		if ( setTimer )
		{
			//wait timerDelay secs
			if (timer < timerDelay)
			{ timer += Time.deltaTime; }
			else
			{ timer = 0;
				if (restartLevel)
					{ RestartLevel(); }
				else if (nextLevel)
					{ LoadNewLevel(); }
			}
		}
		
		
		// A trailer level is cleared only when the car and the trailer are both parked. NextLevel
		// runs again on every frame that this holds, resending Clear each time.
		if (isTrailer){
			if ( carParked && trailerParked )
			{ NextLevel(); }
		}
		else
		{
			if ( carParked ) { NextLevel();}
		}
		
		//Debug Reload Level
		if( Input.GetKeyDown(KeyCode.R) ) { RestartLevel(); }
		
		if(Input.GetKeyUp(KeyCode.F1))
		{ if (help){ help = false; } else {help = true;}}
	}
	
	//START & TIMER
	public void OutOfTime()
	{
		outOfTime = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
		carObject.SendMessage("OutOfTime");
	}
	public void CargoLost(){
		cargoLost = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
	}
	public void Crashed(){
		crashed = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
	}
	
	public void NextLevel(){
		nextLevel = true;
		setTimer = true;
		runTimer = false;
		carObject.SendMessage("Clear");
	}
	public void RestartLevel(){
		Application.LoadLevel(Application.loadedLevel);
	}
	/// <summary>
	/// Loads the next scene in build order and wraps to the first after the last: with 5 levels,
	/// scene 3 loads 4 and scene 4 loads 0.
	/// </summary>
	public void LoadNewLevel(){
		int maxLevelCount = Application.levelCount;
		int currentLevel = Application.loadedLevel;
		maxLevelCount --;
		if ( currentLevel < maxLevelCount)
		{ Application.LoadLevel(currentLevel + 1); }
		else
		{ Application.LoadLevel(0); }
	}
	
	
	void OnGUI(){
		GUI.skin = skin;
		
		string timerFormat = FormatTime();
		GUI.Label (new Rect (-300,0,200,30),timerFormat, "time");
		
		if (!carParked)
		{ GUI.Label (new Rect (500,10,118.666664f,38.666668f),string.Empty, "cnpark"); }
		else
		{ GUI.Label (new Rect (500,10,118.666664f,38.666668f),string.Empty, "cpark"); }
		
		// The trailer label sits further left while the trailer is connected.
		if(isTrailer){
			if (connected)
			{
				if (!trailerParked)
				{ GUI.Label (new Rect (612,30,144.66667f,20),string.Empty, "tnpark"); }
				else
				{ GUI.Label (new Rect (612,30,144.66667f,20),string.Empty, "tpark"); }
			}
			else
			{
				if (!trailerParked)
				{ GUI.Label (new Rect (640,30,144.66667f,20),string.Empty, "tnpark"); }
				else
				{ GUI.Label (new Rect (640,30,144.66667f,20),string.Empty, "tpark"); }
			}
		}
		
		if (connected)
		{ GameObject.Find ("Connect Pad").GetComponent<GUITexture>().texture = connectedTex; }
		else
		{ GameObject.Find ("Connect Pad").GetComponent<GUITexture>().texture = disConnectedTex; }
		
		//CRASH OR OUT OF TIME
		if (crashed)
		{
			// Banners are centred with integer maths: on a 1024-wide screen the crash banner
			// starts at (1024-438)/2 = 293. Only one failure banner is drawn, in the order crash,
			// time, cargo.
			GUI.Label (new Rect ((Screen.width - 438)/2,(Screen.height - 65)/2,438,65),string.Empty, "crashed");
		}
		else if (outOfTime)
		{
			GUI.Label (new Rect ((Screen.width - 624)/2,(Screen.height - 65)/2,624,65),string.Empty, "outoftime");
		}
		else if (cargoLost)
		{
			GUI.Label (new Rect ((Screen.width - 576)/2,(Screen.height - 65)/2,576,65),string.Empty, "cargolost");
		}
		
		if (nextLevel)
		{
			GUI.Label (new Rect ((Screen.width - 454)/2,(Screen.height - 94)/2,454,94),string.Empty, "clear");
		}
	}
	
	
	/// <summary>
	/// Zero-pads both parts to two digits: 3 min 7 s gives 03:07.
	/// </summary>
	private string FormatTime()
	{
		string timerFormat;
		if (min < 10) {
			timerFormat = "0" + min.ToString() + ":";} else {timerFormat = min.ToString() + ":";
		}
		if ( sec < 10 ) {
			timerFormat += "0" + sec.ToString();} else {timerFormat += sec.ToString(); 
		}
		return timerFormat;
	}
}
