using UnityEngine;

public class PlatformLayoutScript : MonoBehaviour {
	
	public float mAndroidDeltaX;
	public float mAndroidDeltaY;
	public float mAndroidScale=1.0f;
	
	/// <summary>
	/// Adjust the button position and scale
	/// </summary>
	void Awake(){
	
		DoLayout();
	}
	
	/// <summary>
	/// Adjust the button position and scale
	/// </summary>
	public void DoLayout(){
		Vector3 pos=gameObject.transform.localPosition;
		// Offsets add to the position set in the scene, so calling DoLayout again shifts and
		// scales the object a second time.
		pos.x+=mAndroidDeltaX;
		pos.y+=mAndroidDeltaY;
		gameObject.transform.localPosition=pos;
		Vector3 scale=gameObject.transform.localScale;
		// Only x and y are scaled; z keeps its value.
		scale.x*=mAndroidScale;
		scale.y*=mAndroidScale;
		gameObject.transform.localScale=scale;
	}
}
