/*
 * Runs a confirm box for quitting: it registers a static instance, hides itself at once, and waits
 * for Show. OK hides the box and quits the application, and Cancel only hides it. Button clicks
 * arrive by name through OnChildEventEntry.
 */
using UnityEngine;

public class MessageBoxPanelScript : MonoBehaviour {
    static public MessageBoxPanelScript instanceObj=null;
	// Use this for initialization
	void Awake () {
        instanceObj = this;
        // Hiding in Awake makes the box start invisible even if it is active in the scene.
        Hide();
	}
	
    public void OnChildEventEntry(GameObject obj)
    {
        if (obj.name == "OKButton")
        {
            Hide();
            Application.Quit();
        }
        if (obj.name == "CancelButton")
        {
            Hide();
        }
    }
    
    static public void Hide()
    {
        NGUITools.SetActive(instanceObj.gameObject, false);
    }

    static public void Show()
    {
        NGUITools.SetActive(instanceObj.gameObject, true);

    }
    
}
