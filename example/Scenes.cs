// Plays the engine's part: builds the scenes and the prefab that the scripts name, as the project's
// scene files would hold them: objects carrying the scripts, with the field values a scene gives.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// This only stores the builders, and each runs when its scene or prefab is first loaded;
	/// registering a name again replaces its builder.
	/// </summary>
	public static void Register() {
		Engine.AddScene("Boot", Boot);
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("GameLoop", GameLoop);
		Engine.AddScene("SelectLevel", SelectLevel);
		Engine.AddPrefab("myprefab/SelectLevelButton", SelectLevelButton);
	}

	/// <summary>
	/// The object is parented first and its localPosition set after, so x and y are relative to the
	/// parent; setting them before parenting would let the parent setter, which keeps the world
	/// position, convert them. With scales of one, a child at x 10 under a parent at x 100 ends at
	/// world x 110.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static GameObject Panel(string name) {
		GameObject go = Obj(name);
		go.AddComponent<UIPanel>();
		return go;
	}

	public static UILabel Label(GameObject parent, string name, string text, float x = 0, float y = 0) {
		UILabel label = Obj(name, parent, x, y).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	public static UISprite Sprite(GameObject parent, string name, string spriteName, float x = 0, float y = 0, int width = 100, int height = 100) {
		UISprite sprite = Obj(name, parent, x, y).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		sprite.width = width;
		sprite.height = height;
		return sprite;
	}

	/// <summary>A button under the panel whose script handles its clicks.</summary>
	public static GameObject Button(GameObject panel, string name, string spriteName, float x, float y) {
		// The button script shares the sprite's object, so GetComponent<UISprite> on the returned
		// object finds its sprite, which the main menu's sound button relies on.
		GameObject go = Sprite(panel, name, spriteName, x, y).gameObject;
		go.AddComponent<MyButtonMessageScript>();
		return go;
	}

	/// <summary>The managers that keep themselves across scenes, and the alert panel.</summary>
	static void Boot() {
		// Builders run inside Engine.Load, which holds back every Awake until the whole scene is
		// built, so the fields set below after AddComponent are in place before the scripts wake.
		Obj("InitGameData").AddComponent<InitGameDataScript>();

		GameObject music = Obj("MusicListManager");
		music.AddComponent<AudioSource>().loop = true;
		music.AddComponent<MusicListManager>().musicDataList = new[] { new MusicListManager.MusicData { name = "bgm_menu", volume = 0.6f } };

		SoundClipList clips = new SoundClipList { name = "SoundClipList" };
		// If the load yields no AudioClip, the as cast leaves _clip null, and SoundManager then
		// treats the name as having no clip and plays nothing.
		clips._soundList = new[] {
			new SoundClip { _name = "multimedia-button-click-37", _clip = Resources.Load("Sound/multimedia-button-click-37", typeof(AudioClip)) as AudioClip }
		};
		Obj("SoundManager").AddComponent<SoundManager>().soundClipList = clips;

		Obj("MyLanguageManager").AddComponent<MyLanguageManager>();
		Obj("GameCenterLogicManager").AddComponent<GameCenterLogicManager>();
		Obj("MyFacebookManager").AddComponent<MyFacebookManager>();
		Obj("PlayerRecord").AddComponent<PlayerRecord>();

		GameObject alert = Panel("AlertPanel");
		AlertController controller = alert.AddComponent<AlertController>();
		controller.textLabel = Label(alert, "AlertLabel", string.Empty, 0, 100);
		// OK at x -120 and Cancel at x 120 sit 200 below the label, all as children of the alert
		// panel.
		Button(alert, "OKButton", "button_ok", -120, -100);
		Button(alert, "CancelButton", "button_cancel", 120, -100);
		// AlertManager gets the controller by reference, so the two can live on separate root
		// objects.
		Obj("AlertManager").AddComponent<AlertManager>().alertController = controller;
	}

	static void MainMenu() {
		GameObject background = Obj("MainMenuBackground");
		// The Renderer goes on before the scrolling script, so the script's renderer property, a
		// GetComponent lookup, finds it from its first message on.
		background.AddComponent<Renderer>();
		background.AddComponent<MainMenuBgTexScript>().scrollVect = 0.05f;
		Obj("GameLogic").AddComponent<GameLogicScript>();

		GameObject panel = Panel("MainMenuPanel");
		MainMenuPanelScript menu = panel.AddComponent<MainMenuPanelScript>();
		menu.starParticleSystem = Obj("StarParticle", panel).AddComponent<ParticleSystem>();
		// The label is a child at the button's centre with no text, and LanguageScript is given
		// the key IDS_PLAY rather than fixed text.
		Label(Button(panel, "StartGameButton", "button_menu_start", 0, 150), "StartGameLabel", string.Empty).gameObject.AddComponent<LanguageScript>().key = "IDS_PLAY";
		Button(panel, "ExitButton", "button_menu_exit", 0, 0);
		menu.mSounduttonSprite = Button(panel, "SoundButton", "button_menu_sound", -150, -200).GetComponent<UISprite>();
		// The language button's label starts as EN and is handed to the menu script.
		menu.mChangLanguageLabel = Label(Button(panel, "ChangeLanguageButton", "button_menu_language", 150, -200), "ChangeLanguageLabel", "EN");
		Button(panel, "RateButton", "button_menu_rate", -150, -350);
		Button(panel, "FacebookButton", "button_menu_facebook", 0, -350);
		Button(panel, "GameCenterButton", "button_menu_gamecenter", 150, -350);
	}

	static void GameLoop() {
		Obj("GameLogic").AddComponent<GameLogicScript>();
		Obj("GameLoopBackGroundLayer").AddComponent<GameLoopBackGroundLayerScript>();

		GameObject foreground = Obj("ForeGroundTexPanel", null, 0, -500);
		Texture2D day = new Texture2D { name = "foreground_day" }, night = new Texture2D { name = "foreground_night" };
		// The day texture is shown first and is also kept, with the night one, in the script's
		// fields, so the script can swap between them.
		foreground.AddComponent<Renderer>().material.mainTexture = day;
		ForeGroundTexPanelScript foregroundScript = foreground.AddComponent<ForeGroundTexPanelScript>();
		foregroundScript.day2DTex = day;
		foregroundScript.night2DTex = night;

		GameObject wallPanel = Obj("WallPanel");
		WallPanelScript walls = wallPanel.AddComponent<WallPanelScript>();
		walls.panelInitPos = new Vector3(640, 0, 0);
		walls.wallCellRootArray = new WallCellRootScript[5];
		// Five cells named WallCell1 to WallCell5, all at the panel's origin; each holds an upper
		// and a lower wall, a moving sprite and a trigger box.
		for (int i = 0; i < walls.wallCellRootArray.Length; i++) {
			WallCellRootScript cell = Obj("WallCell" + (i + 1), wallPanel).AddComponent<WallCellRootScript>();
			cell.upWallSprite = Wall(cell, "UpWall", true);
			cell.downWallSprite = Wall(cell, "DownWall", false);
			cell.moveSprite = Sprite(cell.gameObject, "MoveSprite", "wall_move");
			// The trigger sits 100 to the right of the cell's centre and spans 20 by 1136, so the
			// engine's overlap check sends OnTriggerEnter2D when the bird's box reaches it.
			GameObject succeed = Obj("SucceedCollider", cell.gameObject, 100, 0);
			succeed.AddComponent<SucceedWallColliderScript>().parentObj = cell;
			succeed.AddComponent<BoxCollider2D>().size = new Vector2(20, 1136);
			walls.wallCellRootArray[i] = cell;
		}

		UISprite bird = Sprite(null, "Bird", "bird", -150, 0, 60, 50);
		bird.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(60, 50);
		bird.gameObject.AddComponent<BirdController>();
		Obj("ScreenCollider").AddComponent<ScreenColliderScript>();

		GameObject uiLayer = Panel("GameLoopUILayer");
		uiLayer.AddComponent<GameLoopUILayerScript>();
		Button(uiLayer, "BackToMainMenuButton", "button_back", -250, 500);

		GameObject effect = Panel("GameLoopUIEffectPanel");
		effect.AddComponent<GameLoopUIEffectPanelScript>().ScoreLableObj = Label(effect, "ScoreLabel", "0", 0, 400).gameObject;

		GameObject retry = Panel("FailedLevelRetryPanel");
		retry.AddComponent<FailedLevelRetryPanelScript>().bestScoreLabel = Label(retry, "BestScoreLabel", string.Empty, 0, 150);
		Button(retry, "RetryButton", "button_retry", 0, 0);
		Button(retry, "GameCenterButton", "button_gamecenter", -150, -150);
		Button(retry, "FacebookButton", "button_facebook", 0, -150);
		Button(retry, "RateButton", "button_rate", 150, -150);
	}

	static UISprite Wall(WallCellRootScript cell, string name, bool isUp) {
		// Each wall is 100 wide and 1136 tall and starts at its cell's origin; isUp tells the
		// upper wall from the lower, and cellRootObj links back to the cell.
		UISprite sprite = Sprite(cell.gameObject, name, "wall", 0, 0, 100, 1136);
		WallCellScript wall = sprite.gameObject.AddComponent<WallCellScript>();
		wall.isUpSprite = isUp;
		wall.cellRootObj = cell;
		sprite.gameObject.AddComponent<BoxCollider2D>();
		return sprite;
	}

	static void SelectLevel() {
		Obj("GameLogic").AddComponent<GameLogicScript>();
		Obj("SelectLevelBackGroundPanel").AddComponent<SelectLevelBackGroundPanelScript>();

		GameObject levels = Panel("SelectLevelPanel");
		levels.AddComponent<UIScrollView>();
		SelectLevelPanelScript levelScript = levels.AddComponent<SelectLevelPanelScript>();
		levelScript.scrollAnchor0 = Obj("ScrollAnchor0", levels);
		levelScript.scrollAnchor1 = Obj("ScrollAnchor1", levels);
		levelScript.scrollAnchor2 = Obj("ScrollAnchor2", levels);
		levelScript.scrollAnchor3 = Obj("ScrollAnchor3", levels);
		levelScript.scrollAnchor4 = Obj("ScrollAnchor4", levels);

		GameObject ui = Panel("SelectLevelUIPanel");
		SelectLevelUIPanelScript uiScript = ui.AddComponent<SelectLevelUIPanelScript>();
		uiScript.selectLevelPanelObj = levels;
		// Five 40 by 40 page dots, 50 apart: i from 0 to 4 gives x -100, -50, 0, 50 and 100, all
		// at y -500.
		uiScript.mSpriteList = Enumerable.Range(0, 5).Select(i => Sprite(ui, "PagePoint" + i, "button_select_point_diasable", -100 + 50 * i, -500, 40, 40)).ToArray();
		Button(ui, "BackToMainMenuButton", "button_back", -250, 500);
	}

	/// <summary>
	/// Built once, when the prefab is first asked for; the engine caches it and keeps it out of the
	/// live scene, so it runs no scripts until it is copied.
	/// </summary>
	static GameObject SelectLevelButton() {
		GameObject button = Obj("SelectLevelButton");
		Sprite(button, "Background", "button_normal_0star", 0, 0, 104, 116);
		Label(button, "Label", string.Empty);
		button.AddComponent<UIDragScrollView>();
		button.AddComponent<MyButtonMessageScript>();
		return button;
	}
}
