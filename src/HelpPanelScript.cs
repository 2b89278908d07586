/*
 * Registers and hides itself in Awake, and its back button hides the help panel and shows the main
 * menu panel; the static Show and Hide need that registration first.
 */
using UnityEngine;

public class HelpPanelScript : MonoBehaviour {
	
	public HelpPanelScript ()
	{
	}
	
	public static HelpPanelScript instanceObj=null;
	// Use this for initialization
	void Awake ()
	{
		instanceObj=this;
		
		Hide();
	}
	
	public void OnChildEventEntry(GameObject obj)
	{
		if(obj.name=="BackButton")
		{
			Hide();
			MainMenuPanelScript.Show();
		}
		
	}
	
	
	public static void Hide()
	{
		NGUITools.SetActive(instanceObj.gameObject, false);
	}
	
	public static void Show()
	{
		NGUITools.SetActive(instanceObj.gameObject, true);
	}
	////////////////////////////////////////////////////////
	
	
	
}
