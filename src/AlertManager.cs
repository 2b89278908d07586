using UnityEngine;

public class AlertManager : MonoBehaviour {
	
	public enum ALERT_TYPE
	{
		ALERT_OKCANCEL
	}
	
	static AlertManager _instance;
	
	public AlertController alertController;
	
	public static AlertManager Instance{
		get{
			return _instance;
		}
	}
	
	void Awake () {
		if (_instance == null || !_instance) {
			_instance = this;
		}
		
		DontDestroyOnLoad (gameObject);
	}
	
	// ALERT_OKCANCEL is the only type: the panel always has both buttons.
	public void OpenAlert(string text, ALERT_TYPE alertType, AlertController.OnClickHandler handler){
		alertController.Show(text, handler);
	}
}
