using UnityEngine;

/// <summary>
/// One entry of a SoundClipList: a clip and the name it is played by.
/// </summary>
[System.Serializable]
public class SoundClip {
	
	public string _name;
	public AudioClip _clip;
}
