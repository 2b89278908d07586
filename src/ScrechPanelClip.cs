/*
 * Sets the panel's clip area to the full screen: height GP.mTk2dScreenHeight, width that height
 * times the aspect ratio.
 */
using UnityEngine;

public class ScrechPanelClip : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
		UIPanel panel=GetComponent<UIPanel>();
		
		Vector4 clipRange=panel.clipRange;
		
		clipRange.w=GP.mTk2dScreenHeight;
		clipRange.z=(float)Screen.width/Screen.height*GP.mTk2dScreenHeight;

		panel.clipRange=clipRange;
	}
}
