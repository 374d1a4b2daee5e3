/*
 * Turns touch drags on an on-screen steering wheel into a clamped angle, and draws the wheel
 * rotated by that angle. A touch that begins inside the wheel rectangle is followed by its finger
 * id, and Update adds up its change in angle around the center. Once the touch is released, the
 * wheel spins back toward zero.
 */
using UnityEngine;

public class StreelWheel : MonoBehaviour {
	public float maximumAngle = 500f;
	public float wheelSize = 256f;
	public Vector2 deltaPivot = Vector2.zero;
	public float wheelFreeSpeed = 200f;
	public Texture2D wheelTexture;
	
	private float wheelAngle;
	private bool wheelBeingHeld;
	private Rect wheelPosition;
	private Vector2 wheelCenter;
	private float wheelTempAngle;
	
	public int addX = 75;
	public int addY = 75;
	
	private int touchId = -1;


	// Use this for initialization
	public void Start () {
		wheelBeingHeld = false;
		// With addX = addY = 75, wheelSize 256 and a screen 1080 high, the GUI rect spans x
		// 75..331 and y 749..1005, measured from the top.
		wheelPosition = new Rect(addX, Screen.height - wheelSize - addY, wheelSize, wheelSize);
		// The center is converted to bottom-left screen coordinates so it can be compared directly
		// with Touch.position.
		wheelCenter = new Vector2(wheelPosition.x + (wheelPosition.width *0.5f), Screen.height - wheelPosition.y - (wheelPosition.height*0.5f));
		wheelAngle=0;
	}
	
	public float GetAngle(){
		// The angle is normalized and its sign flipped: wheelAngle -250 with maximumAngle 500
		// returns 0.5.
		return -(wheelAngle/maximumAngle);
	}
	
	// Update is called once per frame
	public void Update () {
		print(wheelAngle);
		if (wheelBeingHeld) {
			Vector2 inputPosition = new Vector2();
			foreach (Touch touch in Input.touches) {
				if (touch.fingerId == touchId) {
					inputPosition = touch.position;
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
						
						wheelBeingHeld=false; }
				}
			}
			
			// Vector2.Angle is unsigned (0 to 180), so the side of the center the touch is on sets
			// the sign. Within 20 pixels of the center the drag is ignored, but the reference
			// angle still updates.
			var currentAngle = Vector2.Angle(Vector2.up, inputPosition - wheelCenter);
			if (Vector2.Distance(inputPosition, wheelCenter) > 20) {
				if (inputPosition.x > wheelCenter.x) {
					wheelAngle -= (currentAngle - wheelTempAngle);
				} else {
					wheelAngle += (currentAngle - wheelTempAngle);
				}
			}
			if (wheelAngle > maximumAngle) {
				wheelAngle = maximumAngle;
			} else if (wheelAngle < -maximumAngle) {
				wheelAngle = -maximumAngle;
			}
			wheelTempAngle = currentAngle;
		}else{
			foreach (var touch in Input.touches) {
				if (touch.phase == TouchPhase.Began) {
					if (wheelPosition.Contains(new Vector2(touch.position.x, Screen.height-touch.position.y))) {
						wheelBeingHeld = true;
						wheelTempAngle = Vector2.Angle(Vector2.up, touch.position - wheelCenter);
						touchId = touch.fingerId;
					}
				}
			}
			if (!Mathf.Approximately(0, wheelAngle)) {
				var deltaAngle = wheelFreeSpeed * Time.deltaTime;
				// The angle snaps to zero instead of overshooting: with wheelFreeSpeed 200 and a
				// 0.02 s frame the step is 4, so an angle of 3 becomes 0.
				if (Mathf.Abs(deltaAngle) > Mathf.Abs(wheelAngle)) {
					wheelAngle = 0;
				} else if (wheelAngle > 0) {
					wheelAngle -= deltaAngle;
				} else {
					wheelAngle += deltaAngle;
				}
			}
		}
	}
	
	public void OnGUI () {
		var restoreMatrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(-wheelAngle, wheelPosition.center + deltaPivot);
		GUI.DrawTexture(wheelPosition, wheelTexture);
		GUI.matrix = restoreMatrix;
	}
}
