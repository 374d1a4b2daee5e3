using UnityEngine;

public class FPS : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//create a gui for FPS at top screenword
	void OnGUI(){
		
		// This is an instant reading from the last frame's time, not an average.
		float my_fps = ( 1.0f / Time.deltaTime);
		GUILayout.Label( "FPS = " + my_fps );
	}
}
