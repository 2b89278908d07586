/*
 * Registers itself in Awake and exposes the score label object for other scripts to use.
 */
using UnityEngine;

public class GameLoopUIEffectPanelScript : MonoBehaviour {
	
	public GameObject ScoreLableObj;
	
	
	// Use this for initialization
	void Awake ()
	{
		instanceObj=this;

	}

	public static GameLoopUIEffectPanelScript instanceObj=null;
	
	void OnDestroy()
	{
	}
	
}
