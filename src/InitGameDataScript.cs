using UnityEngine;

public class InitGameDataScript : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		Application.targetFrameRate=60;
		
		// Width follows the aspect ratio: at 640x1136 it is 1136*640/1136 = 640.
		GP.mTk2dScreenWidth=GP.mTk2dScreenHeight*Screen.width/Screen.height;

	}
	
	// Use this for initialization
	void Start () {
	}
	
	private bool hasInited=false;
	// Update is called once per frame
	void Update () {
		// Loads the menu once, on the first frame, after every Awake has run.
		if(hasInited)
			return;

		hasInited=true;
		
		Application.LoadLevel("MainMenu");
	}
}
