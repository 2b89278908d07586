using UnityEngine;

/// <summary>
/// the script that is attached to the selectLevelBackGroundPanel to hide/show it
/// </summary>
public class SelectLevelBackGroundPanelScript : MonoBehaviour {
	
	public static SelectLevelBackGroundPanelScript instanceObj=null;
	
	void Awake(){
		// Each Awake overwrites the static, so the last panel to wake is the one Hide and Show act
		// on.
		instanceObj=this;
		Debug.Log("get here");
	}
	
	public static void Hide(){
		// Hide and Show throw if no instance has woken yet.
		NGUITools.SetActive(instanceObj.gameObject,false);
	}
	
	public static void Show(){
		NGUITools.SetActive(instanceObj.gameObject,true);
	}
}
