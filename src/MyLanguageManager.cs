using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class MyLanguageManager : MonoBehaviour {
	static MyLanguageManager _instance;
	
	// key=value lines of the current language, from Resources/Language/<language>.
	Dictionary<string,string> mDictionary = new Dictionary<string,string>();
	string mLanguage;
	
	public static MyLanguageManager Instance{
		get{
			return _instance;
		}
	}
	
	void Awake () {
		if (_instance == null || !_instance) {
			_instance = this;
		}
		
		DontDestroyOnLoad (gameObject);
		
		currentLanguage = GP.mCurLanguage;
	}
	
	/// <summary>
	/// Setting it loads that language's table and tells every LanguageScript to localize again.
	/// </summary>
	public string currentLanguage{
		get{
			return mLanguage;
		}
		
		set{
			TextAsset asset = Resources.Load("Language/" + value) as TextAsset;
			if (asset == null) {
				return;
			}
			
			mLanguage = value;
			mDictionary.Clear();
			
			StringReader sr = new StringReader(asset.text);
			string s;
			while ((s = sr.ReadLine()) != null) {
				int index = s.IndexOf('=');
				if (index > 0) {
					mDictionary[s.Substring(0, index).Trim()] = s.Substring(index + 1).Trim();
				}
			}
			
			foreach (Object obj in FindObjectsOfType(typeof(LanguageScript))) {
				(obj as LanguageScript).gameObject.SendMessage("OnMyLocalize", this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	// A missing key shows as itself.
	public string Get(string key){
		string val;
		if (key != null && mDictionary.TryGetValue(key, out val)) {
			return val;
		}
		
		return key;
	}
	
	// Sprite names are kept in the same table as the texts.
	public string GetMulitLanguageSpriteName(string key){
		return Get(key);
	}
}
