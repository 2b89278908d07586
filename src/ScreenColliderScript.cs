/*
 * Forwards each press-down, not the release, to the bird controller.
 */
using UnityEngine;

public class ScreenColliderScript : MonoBehaviour {

	
	void OnClick(){
	}
	
	void OnPress(bool isPressed){
		
		if(!isPressed){
			return;
		}
		BirdController.instanceObj.OnScreenClicked();
	}
}
