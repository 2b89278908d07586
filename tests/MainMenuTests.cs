/*
 * Checks the main menu scene through named UI objects. It covers menu music across scene loads,
 * the start, exit, escape, language and sound buttons, the rate and share and leaderboard buttons,
 * and the ad counter. Play.Start(false) restarts the game while keeping what was saved, which lets
 * the sound test check that the setting persists.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	/// <summary>
	/// The menu music plays from the MusicListManager object's AudioSource, and button clicks play
	/// from the SoundManager's.
	/// </summary>
	static AudioSource Music { get { return Play.Get<AudioSource>("MusicListManager"); } }

	static AudioSource ClickSound { get { return Play.Get<AudioSource>("SoundManager"); } }

	[Fact]
	public void MenuMusicPlaysInMainMenuAndStopsInGameLoop() {
		Play.Start();
		Assert.True(Music.isPlaying);
		Assert.Equal("bgm_menu", Music.clip.name);
		Play.Do("load GameLoop");
		Assert.False(Music.isPlaying);
		Play.Do("load MainMenu");
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void StartGameButtonLoadsGameLoop() {
		Play.Start();
		Assert.Equal("MainMenu", Play.Scene);
		Play.Do("click StartGameButton");
		Assert.Equal("GameLoop", Play.Scene);
	}

	[Fact]
	public void ExitButtonAndEscapeAskBeforeQuitting() {
		Play.Start();
		Assert.False(Play.Shown("AlertPanel"));
		Play.Do("click ExitButton");
		Assert.Equal("确定要退出游戏吗？", Play.Text("AlertLabel"));
		Play.Do("click CancelButton");
		Assert.False(Play.Shown("AlertPanel"));
		Assert.False(Engine.quit);

		// Escape opens the same confirmation panel as the exit button, and only OK sets the quit
		// flag.
		Play.Do("key Escape");
		Assert.True(Play.Shown("AlertPanel"));
		Play.Do("click OKButton");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void EscapeGoesBackToMainMenuFromGameLoopAndSelectLevel() {
		Play.Start();
		foreach (string scene in new[] { "GameLoop", "SelectLevel" }) {
			Play.Do("load " + scene);
			Assert.Equal(scene, Play.Scene);
			Play.Do("key Escape");
			Assert.Equal("MainMenu", Play.Scene);
			// From these two scenes Escape returns straight to the menu without opening the exit
			// confirmation.
			Assert.False(Play.Shown("AlertPanel"));
		}
	}

	[Fact]
	public void ChangeLanguageButtonSwitchesTheLabels() {
		Play.Start();
		Assert.Equal("开始游戏", Play.Text("StartGameLabel"));
		Play.Do("click ChangeLanguageButton");
		Assert.Equal("CN", Play.Text("ChangeLanguageLabel"));
		Assert.Equal("Play", Play.Text("StartGameLabel"));
		// The chosen language must survive a trip into the game scene and back.
		Play.Do("load GameLoop");
		Play.Do("key Escape");
		Assert.Equal("CN", Play.Text("ChangeLanguageLabel"));
		Play.Do("click ChangeLanguageButton");
		Assert.Equal("EN", Play.Text("ChangeLanguageLabel"));
		Assert.Equal("开始游戏", Play.Text("StartGameLabel"));
	}

	[Fact]
	public void SoundButtonSilencesAllAndTheSettingOutlastsARestart() {
		Play.Start();
		Play.Do("click SoundButton");
		Assert.Equal("button_menu_sound_disable", Play.Get<UISprite>("SoundButton").spriteName);
		Assert.False(Music.isPlaying);
		// Thirty frames pass before the next click so that any earlier click sound has ended and
		// the later isPlaying check sees only the new click.
		Play.Do("frames 30");
		Play.Do("click ChangeLanguageButton");
		Assert.False(ClickSound.isPlaying);

		// After a restart that keeps saved data, the muted setting and sprite must still apply.
		Play.Start(false);
		Assert.Equal("button_menu_sound_disable", Play.Get<UISprite>("SoundButton").spriteName);
		Assert.False(Music.isPlaying);

		Play.Do("click SoundButton");
		Assert.Equal("button_menu_sound", Play.Get<UISprite>("SoundButton").spriteName);
		Assert.True(Music.isPlaying);
		Play.Do("click ChangeLanguageButton");
		Assert.True(ClickSound.isPlaying);
		Assert.Equal("multimedia-button-click-37", ClickSound.clip.name);
	}

	[Fact]
	public void RateFacebookAndGameCenterButtonsReachTheirServices() {
		Play.Start();
		PlayerRecord.Instance.SetBestScore(9000);
		// A restart is needed so the menu reads the best score of 9000 that was just stored.
		Play.Start(false);
		int rated = AdManager.ratePagesOpened;
		Play.Do("click RateButton");
		Assert.Equal(rated + 1, AdManager.ratePagesOpened);
		Assert.Contains("best score : 9000", Play.Output(() => Play.Do("click FacebookButton")));
		Assert.Contains("braveFlyerScoreLeaderboard: best score 9000", Play.Output(() => Play.Do("click GameCenterButton")));
	}

	[Fact]
	public void AdShowsFromTheSecondEntryToMainMenu() {
		int ads = AdManager.adsShown;
		Play.Start();
		// No ad appears on the first entry to the menu. Every later entry, including reloading the
		// menu itself, shows one.
		Assert.Equal(ads, AdManager.adsShown);
		Play.Do("load GameLoop");
		Play.Do("load MainMenu");
		Assert.Equal(ads + 1, AdManager.adsShown);
		Play.Do("load MainMenu");
		Assert.Equal(ads + 2, AdManager.adsShown);
	}
}
