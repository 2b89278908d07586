/*
 * Registers itself in Awake so the static Show and Hide can toggle the game UI layer, and sends
 * its back button to the main menu.
 */
using UnityEngine;

public class GameLoopUILayerScript : MonoBehaviour {
	
	
	
	// Use this for initialization
	void Awake ()
	{
		instanceObj=this;

	}

	public static GameLoopUILayerScript instanceObj=null;
	/////////////////////////////////////////
	
	public static void Hide()
	{
		NGUITools.SetActive(instanceObj.gameObject, false);
	}
	
	public static void Show()
	{
		NGUITools.SetActive(instanceObj.gameObject, true);
	}

	public void OnChildEventEntry(GameObject obj)
	{
		// Matches on the object name, so the scene button must keep this name.
		if(obj.name=="BackToMainMenuButton")
		{
			Application.LoadLevel("MainMenu");
		}
	}
	
	//////////////////////////////////
}
