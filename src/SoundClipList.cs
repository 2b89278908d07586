/*
 * Asset holding an editable array of SoundClip entries, with no logic.
 */
using UnityEngine;

public class SoundClipList : ScriptableObject {
	
	public SoundClip[] _soundList;
}
