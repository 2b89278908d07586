/*
 * Keeps one background-music player that survives scene loads, picks a MusicData entry by the
 * loaded scene's name, loads clips on demand from the Music resources folder into a cache, and
 * keeps the on/off setting in PlayerPrefs under "BGM". Awake registers the first instance as
 * Instance. Start takes the AudioSource that every later call uses and schedules a repeating check
 * that restarts a stopped clip. Each scene load runs PlayCurSceneMusic, which maps the scene to an
 * entry and hands it to PlayMusic.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicListManager : MonoBehaviour {
	public static bool _enableBGM = true;

	
	static MusicListManager _instance;
	/// <summary>
	/// Cache of clips loaded by PlayMusic, searched linearly by clip name.
	/// </summary>
	List<AudioClip> musicClipList = new List<AudioClip>();
	AudioSource curPlayingAudioSource;
	
	/// <summary>
	/// Only index 0 is read by GetMusicDataByScene, so the array needs at least one entry before a
	/// music scene loads.
	/// </summary>
	public MusicData[] musicDataList;
	
	/// <summary>
	/// Set once the preference has been read or changed, so the getter reads PlayerPrefs only until
	/// then for this instance.
	/// </summary>
	bool mLoaded;
	
	
	// bgm音乐大小
	public float bgmVolume = 1.0f;


	
	#region MonoBehaviour
	public static MusicListManager Instance{
		get{
			return _instance;
		}
	}
	// Use this for initialization
	void Awake () {
		
		if (_instance == null || !_instance) {
			_instance = this;
		}

		// Runs for every instance, including ones that did not become Instance.
		DontDestroyOnLoad (gameObject);
	}
	#endregion

	#region Public
	void Start(){
		curPlayingAudioSource = GetComponent<AudioSource>();
		// The first check runs 10 seconds after Start, then one every 7 seconds; the string must
		// match the method name.
		InvokeRepeating("CheckMusicStoped" , 10 ,7);
	}
	public AudioClip GetMusicAudioClip(string name){
		foreach (AudioClip clip in musicClipList) {
			if(clip.name == name){
				return clip;
			}
		}
		
		return null;
	}

	
	public bool EnableBGM{
		set{
			// The preference is written only on a real change, and the flag stops a later get from
			// overwriting the new value with the stored one.
			if(_enableBGM != value){
				mLoaded = true;
				PlayerPrefs.SetInt("BGM" , value? 1: 0);
			}
			
			// These checks compare against the old value; turning music on stores the new value
			// first, since PlayMusic reads it.
			if(_enableBGM && !value){
				if(curPlayingAudioSource.isPlaying){
					curPlayingAudioSource.Stop();
				}
			}
			else if(!_enableBGM && value){
				_enableBGM = value;
				PlayCurSceneMusic();
			}
			
			_enableBGM = value;
		}
		
		get{
			if (!mLoaded) {
				mLoaded = true;
				// A missing key defaults to 1, so music is on until the player turns it off.
				int num = PlayerPrefs.GetInt("BGM" , 1);
				_enableBGM = (num==1? true: false);
			} 
			
			return _enableBGM;
		}
	}
	
	
	/// <summary>
	/// GameLoop and any unlisted scene give null, which makes PlayMusic stop the music; for example
	/// "Spin" gives musicDataList[0].
	/// </summary>
	MusicData GetMusicDataByScene(){
		if (Application.loadedLevelName == "MainMenu") {
			return musicDataList[0];
		}
		
		if (Application.loadedLevelName == "SelectLevel") {
			return musicDataList[0];
		}
		
		if (Application.loadedLevelName == "GameLoop") {
			return null;
		}

		if (Application.loadedLevelName == "Spin") {
			return musicDataList[0];
		}
		
		return null;
	}
	
	
	// Each scene plays its own music, or none.
	void OnLevelWasLoaded(int level){
		PlayCurSceneMusic();
	}
	
	public void PlayCurSceneMusic(){
		
		
		MusicData md = GetMusicDataByScene();
		PlayMusic(md);
		
	}
	
	//播放MusicData指定的背景音乐，如果为null则停止播放
	public void PlayMusic(MusicData md){
		// When music is off this returns early, so even a null entry does not stop playback here;
		// the setter does the stopping.
		if (!EnableBGM) {
			return;
		}
		
		//md==null时，停止播放背景音乐
		if(md == null){
			curPlayingAudioSource.Stop();	
			curPlayingAudioSource.clip = null;
			return;
		}
		
		// A clip not yet cached is loaded from "Music/" plus the entry name and cached only if
		// found; the branches below look it up again.
		AudioClip clip = GetMusicAudioClip(md.name);
		if(clip == null){
			AudioClip clipNew = Resources.Load("Music/" + md.name, typeof(AudioClip)) as AudioClip;
			if(clipNew != null){
				musicClipList.Add(clipNew);
			}
		}
		
		// Three cases: no clip assigned, the same clip (resumed without restarting, old volume
		// kept), or a different clip (swapped, volume set).
		if(curPlayingAudioSource.clip == null)
		{
			AudioClip clip1 = GetMusicAudioClip(md.name);
			if(clip1 == null){
				return;
			}
			
			curPlayingAudioSource.Stop();	
			curPlayingAudioSource.clip = clip1;
			curPlayingAudioSource.volume = md.volume;
			
			curPlayingAudioSource.Play();
		}
		else if(curPlayingAudioSource.clip.name == md.name)
		{
			if(!curPlayingAudioSource.isPlaying){
				curPlayingAudioSource.Play();
			}
			return;			
		}
		else
		{
			AudioClip clip2 = GetMusicAudioClip(md.name);
			if(clip2 == null){
				// If the new clip cannot be found, the current clip keeps playing.
				return;
			}
			
			curPlayingAudioSource.Stop();	
			curPlayingAudioSource.clip = clip2;
			curPlayingAudioSource.volume = md.volume;
			
			curPlayingAudioSource.Play();

		}
	}
	
	#endregion
	
	#region Private
	
	// check curPlayingMusicData playing if stoped
	void CheckMusicStoped(){
		// Restarting any stopped clip makes tracks repeat, except in the Boot scene or when music
		// is off.
		if (!EnableBGM)
			return;
		
		if (Application.loadedLevelName == "Boot")
			return;
		
		if (curPlayingAudioSource.clip == null)
			return;
		
		if (!curPlayingAudioSource.isPlaying)
			curPlayingAudioSource.Play();
	}
	#endregion

	#region class MusicData

	/// <summary>
	/// name is both the cache key and the file name under Music; volume is applied only when the
	/// clip is switched.
	/// </summary>
	[System.Serializable]
	public class MusicData{
		public string name ;
		public float volume;
	}
	#endregion

}
