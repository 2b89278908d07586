/*
 * Handles the Android back and home keys on every frame, returning to the main menu from the
 * level-select and game scenes and asking for confirmation before quitting from other scenes. The
 * instance is looked up in the scene on demand.
 */
using UnityEngine;

public class GameLogicScript : MonoBehaviour
{
	public GameLogicScript ()
	{
	}
	
	private static GameLogicScript instance=null;
	public static GameLogicScript Instance{
		get
		{
			// The !instance test also catches an object that Unity has destroyed, triggering a
			// fresh search.
			if((instance==null)||(!instance))
			{
				instance=FindObjectOfType(typeof(GameLogicScript)) as GameLogicScript;
			}
			
			return instance;
		}
	}
	
	void Update()
	{
		ProcessHomeKey();
	}
	
	private void ProcessHomeKey()
	{
		if(Application.platform!=RuntimePlatform.Android)
		{
			return;
		}

		// Either key leads to the same scene-dependent handling in OnWantQuit.
		if(Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.Home))
		{
			OnWantQuit();
		}
	}
	
	////////////////
	private void OnClickHandler(AlertController.ID_BUTTON buttonID)
	{
		// Only the OK button quits; any other choice just closes the alert.
		if(buttonID==AlertController.ID_BUTTON.ID_OK)
		{
			Debug.Log("quit");
			
			Application.Quit();
		}
	}
	
	public void OnWantQuit()
	{
		
		// The boot scene ignores the request entirely.
		if(Application.loadedLevelName=="Boot")
		{
			return;
		}
		
		if(Application.loadedLevelName=="SelectLevel")
		{
			Application.LoadLevel("MainMenu");
			return;
		}
		
		
		if(Application.loadedLevelName=="GameLoop")
		{
			Application.LoadLevel("MainMenu");
			
			return;
		}



		
		// Scenes not matched above get an OK/Cancel alert with localized text, and OnClickHandler
		// acts on the choice.
		AlertManager.Instance.OpenAlert(MyLanguageManager.Instance.Get("IDS_QUIT_TIP"),
			AlertManager.ALERT_TYPE.ALERT_OKCANCEL,
			OnClickHandler);
	}
	/////////////////
}
