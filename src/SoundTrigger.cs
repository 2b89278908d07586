/*
 * Starts background music once through SoundManager.Instance: at half volume on Start when
 * _autoPlay is set, otherwise at full volume when a collider first enters.
 */
using UnityEngine;


[AddComponentMenu("Trigger/SoundTrigger")]
public class SoundTrigger : MonoBehaviour {
	bool enable;
	
	public bool _autoPlay;
	public string _clipName="battle";
	
	void Awake() {
		enable = true;
	}
	
	void Start() {
		if( _autoPlay ) {
			if( SoundManager.Instance != null ) {
				SoundManager.Instance.PlayBGM(_clipName,0.5f);
				}
			enable = false;
			}
		}
	
	public void OnTriggerEnter( Collider other ) {
		if( !enable ) return;
		
		// Disabled before the call, so it fires once even when no SoundManager exists.
		enable = false;
		if( SoundManager.Instance != null ) {
			SoundManager.Instance.PlayBGM(_clipName,1.0f);
			}
		}
	}
