/*
 * Registers itself in Awake so the static Show and Hide can toggle the background layer; they fail
 * if called before that.
 */
using UnityEngine;

public class GameLoopBackGroundLayerScript : MonoBehaviour {
	
	
	
	// Use this for initialization
	void Awake ()
	{
		instanceObj=this;
	}

	public static GameLoopBackGroundLayerScript instanceObj=null;
	/////////////////////////////////////////
	
	public static void Hide()
	{
		NGUITools.SetActive(instanceObj.gameObject, false);
	}
	
	public static void Show()
	{
		NGUITools.SetActive(instanceObj.gameObject, true);
	}
	//////////////////////////////////
}
