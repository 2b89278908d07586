/*
 * Checks the game's scripts against the stub engine by building small scenes and running frames.
 * It covers widget layout by screen width, texture scrolling and the day and night swap, effects
 * that hide themselves, and sound triggers. It also covers panels shown and hidden through their
 * static Show and Hide calls and button clicks.
 */
using UnityEngine;
using Xunit;

public class ComponentTests
{
	[Fact]
	public void WidgetsPlaceAndSizeThemselvesByTheScreen() {
		// Engine keeps its objects, scenes and preferences in static fields, so each test starts
		// from Reset to keep earlier tests' objects out of its lookups.
		Engine.Reset();
		// This is set before the load, because the asserts come straight after Play.Load with no
		// frame run, so the layout is already done against a 640-wide screen when the load
		// returns.
		GP.mTk2dScreenWidth = 640;
		UISprite relative = null, buttonSprite = null, between = null;
		PositonWidgetInParent inParent = null;
		GameObject platform = null;
		UIPanel panel = null;
		Play.Load(() => {
			relative = Scenes.Sprite(null, "Relative", "s");
			PositionWidgetRelative r = relative.gameObject.AddComponent<PositionWidgetRelative>();
			r.relativePosition = 1;
			r.positionOffset = -50;
			r.mulitScreenWidth = 0.5f;
			r.widthOffset = 0.3f;
			GameObject button = Scenes.Obj("RelativeButton");
			buttonSprite = Scenes.Sprite(button, "ButtonSprite", "s");
			PositionWidgetRelative b = button.AddComponent<PositionWidgetRelative>();
			b.type = PositionWidgetRelative.WidgetType.UIButton;
			b.relativePosition = 0;
			between = Scenes.Sprite(null, "Between", "s");
			PositionWidgetRelativeType2 t = between.gameObject.AddComponent<PositionWidgetRelativeType2>();
			t.relativePositionLeft = 0.1f;
			t.relativePositionRight = 0.2f;
			inParent = Scenes.Obj("InParent").AddComponent<PositonWidgetInParent>();
			inParent.target = Scenes.Sprite(null, "Target", "s", 0, 0, 200, 50).gameObject;
			inParent.relativePosition = 0.5f;
			inParent.positionOffset = 10;
			platform = Scenes.Obj("Platform", null, 10, 20);
			PlatformLayoutScript layout = platform.AddComponent<PlatformLayoutScript>();
			layout.mAndroidDeltaX = 5;
			layout.mAndroidDeltaY = -5;
			layout.mAndroidScale = 2;
			panel = Scenes.Panel("Clip").GetComponent<UIPanel>();
			panel.gameObject.AddComponent<ScrechPanelClip>();
		});
		Assert.Equal(270, relative.transform.localPosition.x);
		Assert.Equal(321, relative.width);
		Assert.Equal(-320, buttonSprite.transform.parent.localPosition.x);
		Assert.Equal(640, buttonSprite.width);
		Assert.Equal(-32, between.transform.localPosition.x);
		Assert.Equal(448, between.width);
		Assert.Equal(110, inParent.transform.localPosition.x);
		// SetPosition re-places the widget at once, without waiting for a frame.
		inParent.SetPosition(1, -20);
		Assert.Equal(180, inParent.transform.localPosition.x);
		Assert.Equal(new Vector3(15, 15, 0), platform.transform.localPosition);
		Assert.Equal(new Vector3(2, 2, 1), platform.transform.localScale);
		Assert.Equal(new Vector4(0, 0, 640, 1136), panel.clipRange);
	}

	[Fact]
	public void TexturesScrollWithTimeAndSwapDayAndNightAndEffectsHide() {
		Engine.Reset();
		Texture2D day = new Texture2D { name = "day" }, night = new Texture2D { name = "night" };
		Renderer menu = null;
		ForeGroundTexPanelScript foreground = null;
		GameObject effect = null;
		Play.Load(() => {
			GameObject background = Scenes.Obj("MenuBackground");
			menu = background.AddComponent<Renderer>();
			background.AddComponent<MainMenuBgTexScript>().scrollVect = 2;
			GameObject fore = Scenes.Obj("ForeGround");
			fore.AddComponent<Renderer>().material.mainTexture = day;
			foreground = fore.AddComponent<ForeGroundTexPanelScript>();
			foreground.day2DTex = day;
			foreground.night2DTex = night;
			effect = Scenes.Obj("Effect");
			effect.AddComponent<SucceedLKEffectGameObjectScript>();
			SucceedLKEffectGameObjectScript.PrepareForShow();
		});
		// The material is taken before any frame runs, so the later checks read the same object
		// the script keeps changing.
		Material material = foreground.renderer.material;
		// At 1/60 s a frame, 24 frames is 0.4 s, when the effect is still shown, and 59 frames is
		// about 0.98 s, by which time it has hidden itself.
		Engine.Frames(24);
		Assert.True(effect.activeSelf);
		Engine.Frames(35);
		Assert.Equal(2f, menu.material.GetFloat("_tlipSharpness"), 3);
		Assert.Equal(0f, material.GetFloat("_tlipSharpness"));
		Assert.False(effect.activeSelf);

		foreground.ScrollBgTex();
		Engine.Frames(60);
		Assert.Equal(0.14f, material.GetFloat("_tlipSharpness"), 3);
		foreground.StopScrollBgTex();
		Engine.Frames(30);
		Assert.Equal(0.14f, material.GetFloat("_tlipSharpness"), 3);
		// Sixty frames of scrolling reached 0.14 and the value held through the stop; scrolling
		// again starts over from 0, so 30 frames give 0.07 rather than 0.21.
		foreground.ScrollBgTex();
		Engine.Frames(30);
		Assert.Equal(0.07f, material.GetFloat("_tlipSharpness"), 3);

		foreground.UseNightTex();
		Assert.Same(night, material.mainTexture);
		foreground.UseDayTex();
		Assert.Same(day, material.mainTexture);
	}

	[Fact]
	public void SoundTriggerPlaysItsMusicOnceByItselfOrOnEntry() {
		Play.Start();
		// The second AudioSource is the music one, since SoundManager's Awake adds the effects
		// source first and then the looping music source.
		AudioSource bgm = SoundManager.Instance.gameObject.GetComponentsInChildren<AudioSource>()[1];
		SoundTrigger onEntry = null;
		Play.Load(() => {
			SoundTrigger auto = Scenes.Obj("AutoSound").AddComponent<SoundTrigger>();
			auto._autoPlay = true;
			auto._clipName = "multimedia-button-click-37";
			onEntry = Scenes.Obj("EntrySound").AddComponent<SoundTrigger>();
			onEntry._clipName = "multimedia-button-click-37";
		});
		// The auto-play trigger has already started the track during the load, at volume 0.5.
		Assert.True(bgm.isPlaying);
		Assert.Equal(0.5f, bgm.volume);
		onEntry.OnTriggerEnter(null);
		Assert.Equal(1f, bgm.volume);
		bgm.Stop();
		// After the track is stopped, a second entry leaves it silent: the trigger plays only
		// once.
		onEntry.OnTriggerEnter(null);
		Assert.False(bgm.isPlaying);
	}

	[Fact]
	public void PanelsThatNoScriptShowsWorkThroughTheirOwnShow() {
		Play.Start();
		// These are built outside Play.Load, so each script's Awake runs as soon as it is added,
		// before the buttons under its panel exist.
		GameObject help = Scenes.Panel("HelpPanel");
		help.AddComponent<HelpPanelScript>();
		Scenes.Button(help, "BackButton", "button_back", 0, 0);
		GameObject box = Scenes.Panel("MessageBoxPanel");
		box.AddComponent<MessageBoxPanelScript>();
		Scenes.Button(box, "OKButton", "button_ok", 0, 0);
		Scenes.Button(box, "CancelButton", "button_cancel", 0, 0);
		GameObject quit = Scenes.Panel("QuitPanel");
		quit.AddComponent<SelectLevelQuitMsgPanelScript>();
		Scenes.Button(quit, "OKButton", "button_ok", 0, 0);
		Scenes.Button(quit, "CancelButton", "button_cancel", 0, 0);
		Assert.False(help.activeSelf || box.activeSelf || quit.activeSelf);

		MainMenuPanelScript.Hide();
		HelpPanelScript.Show();
		Play.Do("click BackButton");
		Assert.False(help.activeSelf);
		Assert.True(Play.Shown("MainMenuPanel"));

		foreach (System.Action show in new System.Action[] { MessageBoxPanelScript.Show, SelectLevelQuitMsgPanelScript.Show }) {
			show();
			Play.Do("click CancelButton");
			Assert.False(box.activeSelf || quit.activeSelf);
			Assert.False(Engine.quit);
			show();
			Play.Do("click OKButton");
			Assert.False(box.activeSelf || quit.activeSelf);
			Assert.True(Engine.quit);
			// Reset by hand, because the next pass first asserts that Cancel leaves it false, and
			// Engine.Frames stops running frames while it is set.
			Engine.quit = false;
		}

		// The scene loads give the static Hide and Show calls the background objects those scenes
		// build.
		Play.Do("load SelectLevel");
		SelectLevelBackGroundPanelScript.Hide();
		Assert.False(Play.Shown("SelectLevelBackGroundPanel"));
		SelectLevelBackGroundPanelScript.Show();
		Assert.True(Play.Shown("SelectLevelBackGroundPanel"));
		Play.Do("load GameLoop");
		GameLoopBackGroundLayerScript.Hide();
		Assert.False(Play.Shown("GameLoopBackGroundLayer"));
		GameLoopBackGroundLayerScript.Show();
		Assert.True(Play.Shown("GameLoopBackGroundLayer"));
	}
}
