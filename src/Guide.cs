/*
 * Joins the trailer's guide to the car's hook. MakeConnection makes the guide kinematic and starts
 * a move, FixedUpdate slides it to the hook and then parents it to the hook. DisconnectTrailer
 * unparents it and hands it back to physics, and Update reports the kinematic state to Game as
 * connected.
 */
using UnityEngine;

public class Guide : MonoBehaviour {
	
	public float connectSpeed;
	private Vector3 cPos;
	private Vector3 hookPos;
	private float timer;
	private bool connect = false;
	private GameObject hookObj;
	private Game gameScript;
	
	void Start () {
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<Game>();
	}
	
	void Update () {
		if (gameObject.rigidbody.isKinematic)
		{ gameScript.connected = true; }
		else
		{ gameScript.connected = false; }
	}
	
	void FixedUpdate () {
		ConnectTrailer();
	}
	public void MakeConnection () {
		rigidbody.isKinematic = true;
		cPos = transform.position;
		hookObj = GameObject.FindGameObjectWithTag("hook");
		hookPos = hookObj.transform.position;
		connect = true;
	}
	
	public void DisconnectTrailer(){
		gameObject.transform.parent = null;
		rigidbody.isKinematic = false;
		
	}
	
	public void ConnectTrailer(){
		if (connect)
		{
			if (timer < 1)
			{
				// The slide lasts 1/connectSpeed seconds: connectSpeed 2 with a 0.02 s step adds
				// 0.04, finishing after 25 steps. The target follows the hook as it moves.
				timer += connectSpeed * Time.deltaTime;
				//move Guide to Hook
				hookPos = hookObj.transform.position;
				transform.position = Vector3.Lerp(cPos, hookPos, timer);
				
			} else
			{
				transform.position = hookPos;
				connect = false;
				timer = 0;
				gameObject.transform.parent = hookObj.transform;
			}
		}
	}
}
