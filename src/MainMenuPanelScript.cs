/*
 * Drives the main menu: it starts the star particles and scene music, routes button clicks by
 * button name, and keeps the sound and language buttons in step with the managers. Clicks arrive
 * through OnChildEventEntry with the clicked button's GameObject as the argument. A static
 * instanceObj lets other code Hide or Show the panel, so Awake must have run before either static
 * call. GP.mEnterMainMenuSceneCount counts menu entries so that ads are skipped on the first one.
 */
using UnityEngine;

public class MainMenuPanelScript : MonoBehaviour {
	public ParticleSystem starParticleSystem;
    public GameObject mContinueGameButton;

    public UISprite mMusicButtonSprite;
    public UISprite mSounduttonSprite;
    public UILabel mChangLanguageLabel;
    static public MainMenuPanelScript instanceObj = null;
    void Awake()
    {
        // Registers this panel for the static Hide and Show calls. Until Awake runs, instanceObj
        // is null and those calls throw.
        instanceObj = this;
        NGUITools.SetActive(starParticleSystem.gameObject, true);
        starParticleSystem.Play();
        MusicListManager.Instance.PlayCurSceneMusic();

        // Awake increments this counter before Start reads it, so the first menu entry sees 1 and
        // shows no ads, and the second sees 2 and does.
        ++GP.mEnterMainMenuSceneCount;
    }
	// Use this for initialization
	void Start () {
        // Syncs both buttons with the saved manager state, because the panel does not store its
        // own copy.
        UpdateSoundButtonSprite();
        UpdateChangeLanguageButtonSprite();
        if (GP.mEnterMainMenuSceneCount > 1)
            AdManager.ShowAds();
	}

    /// <summary>
    /// Buttons are told apart only by their GameObject name, so renaming one in the scene silently
    /// disconnects it. Unknown names are ignored.
    /// </summary>
    public void OnChildEventEntry(GameObject obj)
    {
        if (obj.name == "StartGameButton")
        {
            // Stops and hides the particles before the level load.
            OnLeaveScene();
            Application.LoadLevel("GameLoop");

        }
            

        else if (obj.name == "ExitButton")
        {
            GameLogicScript.Instance.OnWantQuit();
        }
        else if (obj.name == "ChangeLanguageButton")
        {
            OnChangeLanguageButtonClicked();
        }
        else if (obj.name == "SoundButton")
        {
            OnSoundButtonClicked();
        }
           
        else if (obj.name == "RateButton")
        {
            OnRateButtonClicked();
        }
        else if (obj.name == "FacebookButton")
        {
            OnFacebookButtonClicked();
        }
        else if (obj.name == "GameCenterButton")
        {
            OnGameCenterButtonClicked();
        }

    }

    void OnFacebookButtonClicked()
    {
        MyFacebookManager.Instance.FacebookFeedMessage();
        
    }
    void OnGameCenterButtonClicked()
    {
        GameCenterLogicManager.Instance.ShowLeaderBoard(GP.mLeaderBoardName);
        
    }
    void OnRateButtonClicked()
    {
        AdManager.OpenRatePage();
    }
    void OnSoundButtonClicked()
    {
        // One toggle drives both the effects and the music: BGM is set to the new SFX value. If
        // SFX was on, both turn off.
        bool enableSFX = SoundManager.Instance.EnableSFX;
        enableSFX = !enableSFX;
        SoundManager.Instance.EnableSFX = enableSFX;
        MusicListManager.Instance.EnableBGM = enableSFX;
        UpdateSoundButtonSprite();
    }
    void OnChangeLanguageButtonClicked()
    {
        // Only "en" switches to "cn"; any other value, including "cn", switches to "en".
        if (MyLanguageManager.Instance.currentLanguage == "en")
            MyLanguageManager.Instance.currentLanguage = "cn";
        else
            MyLanguageManager.Instance.currentLanguage = "en";

        UpdateChangeLanguageButtonSprite();
    }
    /// <summary>
    /// Besides choosing the sprite, this also forces BGM to match SFX. Calling it from Start
    /// therefore realigns music with the effects setting on every menu entry.
    /// </summary>
    void UpdateSoundButtonSprite()
    { 
        if (SoundManager.Instance.EnableSFX == true)
        {
            MusicListManager.Instance.EnableBGM = true;
            mSounduttonSprite.spriteName = "button_menu_sound";
        }
        else
        {
            MusicListManager.Instance.EnableBGM = false;
             mSounduttonSprite.spriteName = "button_menu_sound_disable";
        }
    }
    
    void UpdateChangeLanguageButtonSprite()
    {
        // The label shows the language the button will switch to, not the current one, so "en"
        // shows "CN".
        if (MyLanguageManager.Instance.currentLanguage == "en")
        {
            mChangLanguageLabel.text = "CN";
        }
        else
        {
            mChangLanguageLabel.text = "EN";
        }
    }
    void OnLeaveScene()
    {        
        starParticleSystem.Stop();
        starParticleSystem.Clear();
        NGUITools.SetActive(starParticleSystem.gameObject, false);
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
