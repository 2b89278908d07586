/*
 * Quit confirmation panel, hidden from Awake until Show is called. OK hides it and quits the
 * application, while Cancel only hides it; the choice is made by the clicked child's name.
 */
using UnityEngine;

public class SelectLevelQuitMsgPanelScript : MonoBehaviour {
	
	public static SelectLevelQuitMsgPanelScript instanceObj=null;
	
	void Awake(){
		instanceObj=this;
		Hide();
	}
	
	/// <summary>
	/// called from child
	/// </summary>
	public void OnChildEventEntry(GameObject obj){
		if(obj.name=="OKButton"){
			Hide();
			Application.Quit();
		}
		
		if(obj.name=="CancelButton"){
			Hide();
		}
	}
	
	public static void Hide(){
		NGUITools.SetActive(instanceObj.gameObject,false);
	}
	
	public static void Show(){
		NGUITools.SetActive(instanceObj.gameObject,true);
	}
	
	
}
