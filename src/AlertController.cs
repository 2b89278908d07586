using UnityEngine;

/// <summary>
/// The alert panel: a label with OKButton and CancelButton. A click hides it and hands the handler
/// the button.
/// </summary>
public class AlertController : MonoBehaviour {
	
	public enum ID_BUTTON
	{
		ID_OK,
		ID_CANCEL
	}
	
	public delegate void OnClickHandler(ID_BUTTON buttonID);
	
	public UILabel textLabel;
	
	OnClickHandler mHandler;
	
	void Awake () {
		DontDestroyOnLoad (gameObject);
		
		Hide();
	}
	
	public void Show(string text, OnClickHandler handler)
	{
		textLabel.text = text;
		mHandler = handler;
		
		NGUITools.SetActive(gameObject, true);
	}
	
	public void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
	
	public void OnChildEventEntry(GameObject obj)
	{
		ID_BUTTON buttonID;
		if (obj.name == "OKButton")
		{
			buttonID = ID_BUTTON.ID_OK;
		}
		else if (obj.name == "CancelButton")
		{
			buttonID = ID_BUTTON.ID_CANCEL;
		}
		else
		{
			return;
		}
		
		Hide();
		
		if (mHandler != null)
		{
			mHandler(buttonID);
		}
	}
}
