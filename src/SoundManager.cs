/*
 * Keeps one audio player alive across level loads. The first instance becomes the shared one and
 * adds two audio sources to its object: one for one-shot effects and one that loops for music. It
 * plays clips looked up by name in the list the scene hands in. Effects obey a switch stored in
 * player preferences, while music always plays.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	static SoundManager _instance;
	
	// Clips are found by name in this list, which the scene hands in.
	public SoundClipList soundClipList;
	
	AudioSource sfxAudioSource;
	AudioSource bgmAudioSource;
	
	bool mLoaded;
	bool _enableSFX = true;
	
	public static SoundManager Instance{
		get{
			return _instance;
		}
	}
	
	void Awake () {
		// A destroyed earlier instance tests false, so a new one takes over; a later copy never
		// replaces a live one.
		if (_instance == null || !_instance) {
			_instance = this;
		}
		
		sfxAudioSource = gameObject.AddComponent<AudioSource>();
		bgmAudioSource = gameObject.AddComponent<AudioSource>();
		bgmAudioSource.loop = true;
		
		DontDestroyOnLoad (gameObject);
	}
	
	// Saved like MusicListManager's "BGM", so the setting outlasts a restart.
	public bool EnableSFX{
		set{
			mLoaded = true;
			_enableSFX = value;
			PlayerPrefs.SetInt("SFX" , value? 1: 0);
			PlayerPrefs.Save();
		}
		
		get{
			if (!mLoaded) {
				mLoaded = true;
				_enableSFX = (PlayerPrefs.GetInt("SFX" , 1)==1);
			}
			
			return _enableSFX;
		}
	}
	
	AudioClip GetSoundClip(string name){
		foreach (SoundClip sc in soundClipList._soundList) {
			if(sc._name == name){
				return sc._clip;
			}
		}
		
		return null;
	}
	
	public void PlaySoundEffect(string name){
		if (!EnableSFX) {
			return;
		}
		
		AudioClip clip = GetSoundClip(name);
		if (clip == null) {
			return;
		}
		
		sfxAudioSource.clip = clip;
		sfxAudioSource.Play();
	}
	
	public void PlayBGM(string name, float volume){
		AudioClip clip = GetSoundClip(name);
		if (clip == null) {
			return;
		}
		
		bgmAudioSource.Stop();
		bgmAudioSource.clip = clip;
		bgmAudioSource.volume = volume;
		bgmAudioSource.Play();
	}
}
