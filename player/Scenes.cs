/*
 * Builds each of the game's scenes in code, on demand, for the engine's scene loader. Register
 * binds every scene name to a builder method, and each builder creates named GameObjects, attaches
 * the game's scripts and fills their public fields with cameras, buttons, textures, materials and
 * templates. Buttons are wired by a target script and a method name, which UIButton.Tap looks up
 * and invokes only when tapped. Templates go through Engine.MakePrefab, which takes them out of
 * the live scene so they exist only to be cloned. Register must run before any LoadScene of these
 * names, because the loader looks each builder up by name and an unregistered name throws.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's scenes, built in code with the objects the scripts read, named and wired as they
/// read them. Art is blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The scene Program loads at start; its builder is Loading.
	/// </summary>
	public const string First = "zLoadingScene";

	public static void Register()
	{
		Engine.RegisterScene(First, Loading);
		Engine.RegisterScene("zMainMenuScene", MainMenu);
		Engine.RegisterScene("zBigLevelScene", BigLevel);
		Engine.RegisterScene("zLevelScene", LevelMap);
		// The movie scene holds only an object named PlayMovie, the name GameVO.PlayMovie passes
		// so the movie service can find it and send its callback.
		Engine.RegisterScene("zPlayMovieScene", () => Obj("PlayMovie").AddComponent<PlayMovieSceneInit>());
		Engine.RegisterScene("zGameScene", Game);
		// Loading this scene destroys every object that is not kept and creates nothing.
		Engine.RegisterScene("zEmptyScene", () => { });
	}

	/// <summary>
	/// Without a parent the object is a root, so its own kept flag decides whether a later
	/// LoadScene destroys it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// A renderer's fresh material takes the object's name, the only thing that tells one piece of
	/// blank art from another.
	/// </summary>
	static GameObject Art(string name, GameObject parent = null)
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<Renderer>().material.name = name;
		return g;
	}

	/// <summary>
	/// Deactivates the object and its children, so Frame neither starts nor updates their scripts
	/// until something activates them again.
	/// </summary>
	static GameObject Hidden(GameObject g)
	{
		g.SetActiveRecursively(false);
		return g;
	}

	/// <summary>
	/// One-pixel textures that carry only a name.
	/// </summary>
	static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }
	static Material Mat(string name) { return new Material { name = name }; }
	static T Text<T>(string name, GameObject parent) where T : Component { return Obj(name, parent).AddComponent<T>(); }

	/// <summary>
	/// The method is resolved by name only at tap time, and must take no arguments; an empty name
	/// makes Tap return without calling anything.
	/// </summary>
	static T Button<T>(string name, MonoBehaviour script, string method, GameObject parent) where T : UIButton
	{
		T b = Obj(name, parent).AddComponent<T>();
		b.scriptWithMethodToInvoke = script;
		b.methodToInvoke = method;
		return b;
	}

	static UIButton Button(string name, MonoBehaviour script, string method, GameObject parent = null)
	{
		return Button<UIButton>(name, script, method, parent);
	}

	// A template with a renderer, and an animation holding the named clips, each a second long.
	static GameObject Prefab(string name, params string[] clips)
	{
		// Built in the live scene first, then pulled out of it, with any children, by MakePrefab.
		return Animate(Engine.MakePrefab(Art(name)), clips);
	}

	static GameObject Animate(GameObject g, params string[] clips)
	{
		// No clip names means no Animation component at all; with clips, the first added becomes
		// the default that Play() uses.
		if (clips.Length > 0)
		{
			Animation a = g.AddComponent<Animation>();
			foreach (string clip in clips) a.AddClip(new AnimationClip { name = clip, length = 1 }, clip);
		}
		return g;
	}

	static void Loading()
	{
		GameObject root = Obj("Loading");
		root.AddComponent<Camera>();
		LoadingInit loading = root.AddComponent<LoadingInit>();
		loading.loadings = new[] { Tex("loading1"), Tex("loading2"), Tex("loading3") };
		loading.texts = new[] { Tex("text1"), Tex("text2") };
		loading.bg = Art("bg", root);
		loading.t = Art("t", root);
		root.AddComponent<SceneManager>();
		SoundManager sound = root.AddComponent<SoundManager>();
		// Every public AudioSource field of SoundManager gets its own child object named after the
		// field, so each sound can be told apart by that name.
		foreach (FieldInfo f in typeof(SoundManager).GetFields())
		{
			if (f.FieldType == typeof(AudioSource)) f.SetValue(sound, Obj(f.Name, root).AddComponent<AudioSource>());
		}
		// An array is not an AudioSource, so the loop above skips moveSounds; it is filled here
		// with four sources named moveSound1 to moveSound4.
		sound.moveSounds = new AudioSource[4];
		for (int i = 0; i < 4; i++) sound.moveSounds[i] = Obj("moveSound" + (i + 1), root).AddComponent<AudioSource>();
		Art("spinner", root).AddComponent<RotateSelf>().speed = 1;
	}

	static void MainMenu()
	{
		MainMenuInit menu = Obj("MainMenu").AddComponent<MainMenuInit>();
		// All six menu buttons are children of this panel, whose transform the menu script holds.
		GameObject panel = Obj("btnsPannel");
		menu.btnsPannel = panel.transform;
		menu.setOnButton = Button("setOnBtn", menu, "setOnClick", panel).gameObject;
		menu.setOffButton = Button("setOffBtn", menu, "setOffClick", panel).gameObject;
		menu.playButton = Button("playBtn", menu, "playBtnClick", panel).gameObject;
		menu.faceBookButton = Button("facebookBtn", menu, "facebookBtnClick", panel).gameObject;
		menu.twitterButton = Button("twitterBtn", menu, "twitterBtnClick", panel).gameObject;
		menu.infoButton = Button("infoBtn", menu, "infoBtnClick", panel).gameObject;
		Art("menuBg").AddComponent<MainMenuBgCartoon>();
		GameObject anubis = Art("anubis");
		anubis.AddComponent<SimpleSprite>();
		anubis.AddComponent<AnubisiCartoon>();
	}

	static void BigLevel()
	{
		BigLevelSceneInit big = Obj("BigLevel").AddComponent<BigLevelSceneInit>();
		big.outCamera = Obj("outCamera");
		big.outCamera.AddComponent<Camera>();
		// Camera.main picks the camera named Main Camera, so scripts asking for it get this inner
		// camera, not outCamera.
		big.mainCamera = Obj("Main Camera", big.outCamera);
		big.mainCamera.AddComponent<Camera>();
		big.fire1_1 = Prefab("fire1_1", "fire");
		big.fire1_2 = Prefab("fire1_2", "fire");
		big.sand1 = Prefab("sand1", "sand");
		big.fire2_1 = Prefab("fire2_1", "fire");
		big.fire2_2 = Prefab("fire2_2", "fire");
		big.sand2 = Prefab("sand2", "sand");
		// Both materials of each chapter picture go to the script, and each picture starts with
		// its locked one.
		big.p2_lock = Mat("p2_lock");
		big.p2_unlock = Mat("p2_unlock");
		big.p3_lock = Mat("p3_lock");
		big.p3_unlock = Mat("p3_unlock");
		big.p2 = Art("p2");
		big.p2.renderer.material = big.p2_lock;
		big.p3 = Art("p3");
		big.p3.renderer.material = big.p3_lock;
		// These buttons have no parent, so each is a root of its own.
		big.p1Btn = Button("p1Btn", big, "bigLevel1Click");
		big.p2Btn = Button("p2Btn", big, "bigLevel2Click");
		big.p3Btn = Button("p3Btn", big, "bigLevel3Click");
		big.level1Txt = Text<SpriteText>("level1Txt", null);
		big.level2Txt = Text<SpriteText>("level2Txt", null);
		big.level3Txt = Text<SpriteText>("level3Txt", null);
		Button("homeBtn", big, "returnHomeBtnClick");
	}

	static void LevelMap()
	{
		GameObject root = Obj("LevelMap");
		LevelSceneInit map = root.AddComponent<LevelSceneInit>();
		ButtonHandler handler = root.AddComponent<ButtonHandler>();
		// Named List because Program's drag command finds the scroll list by that name.
		map.list = Obj("List").AddComponent<UIScrollList>();
		// CreateItem puts its clones under mover, and ScrollListTo and Drag move only mover, so
		// the items scroll with it.
		map.list.mover = Obj("mover", map.list.gameObject).transform;
		// Chapter sizes come from GameVO, so chapter 1 gets buttons L1 to L33, chapter 2 L1 to L26
		// and chapter 3 L1 to L50.
		int[] counts = { GameVO.level1TotalNum, GameVO.level2TotalNum, GameVO.level3TotalNum };
		GameObject[] containers = new GameObject[3];
		for (int c = 0; c < 3; c++)
		{
			containers[c] = Obj("container" + (c + 1));
			// The level buttons get an empty method name, so a tap on one calls nothing unless a
			// script sets a method on it.
			for (int l = 1; l <= counts[c]; l++) Button("L" + l, handler, "", containers[c]);
			Button("replayBtn", handler, "replay" + (c + 1), containers[c]);
			// The whole container, with its level and replay buttons, leaves the scene as a
			// template, since MakePrefab recurses over children.
			Engine.MakePrefab(containers[c]);
		}
		map.container1 = containers[0];
		map.container2 = containers[1];
		map.container3 = containers[2];
		map.sky1 = Tex("sky1");
		map.sky2 = Tex("sky2");
		map.sky3 = Tex("sky3");
		map.sky = Art("sky");
		map.knock = Prefab("knock");
		map.star1 = Prefab("star1");
		map.star2 = Prefab("star2");
		map.star3 = Prefab("star3");
		map.coffin = Prefab("coffin");
		map.t_knock = Mat("t_knock");
		map.t_starLight = Mat("t_starLight");
		map.t_starDark = Mat("t_starDark");
		map.t_starBg = Mat("t_starBg");
		Button("backBtn", map, "backToMenuClick");
	}

	static void Game()
	{
		GameObject root = Obj("GameControl");
		GameControl game = root.AddComponent<GameControl>();
		// Every public GameObject field of GameControl whose name ends in Prefab gets a blank
		// template named after the field; the Animate calls below rely on coffinFlashMove1Prefab
		// and the others being among them, or they get null.
		foreach (FieldInfo f in typeof(GameControl).GetFields())
		{
			if (f.FieldType == typeof(GameObject) && f.Name.EndsWith("Prefab")) f.SetValue(game, Prefab(f.Name));
		}
		Animate(game.coffinFlashMove1Prefab, "s1");
		Animate(game.coffinFlashMove2Prefab, "s2");
		Animate(game.coffinFlashMoveHolePrefab, "s3");
		// brittlePrefabAnimation ends in Animation, not Prefab, so the loop skipped it and it is
		// made here with its Take 001 clip; the brittlePrefabs array is skipped as it is not a
		// GameObject.
		game.brittlePrefabAnimation = Prefab("brittlePrefabAnimation", "Take 001");
		Animate(game.coffinAnimationPrefab, "idle");
		// Only the split template gets a collider.
		game.coffinSplitPrefab.AddComponent<Collider>();
		game.brittlePrefabs = new[] { Prefab("brittle1"), Prefab("brittle2"), Prefab("brittle3"), Prefab("brittle4") };
		game.brittleSand = Prefab("brittleSand");
		game.moveSand = Prefab("moveSand");
		game.coffinSplitTextureSelected = Tex("splitSelected");
		game.coffinSplitTextureUnselected = Tex("splitUnselected");
		game.outCamera = Obj("outCamera");
		game.outCamera.AddComponent<Camera>();
		game.mainCamera = Obj("Main Camera", game.outCamera);
		game.mainCamera.AddComponent<Camera>();
		game.bg = Art("bg");

		GameSceneInit scene = Obj("GameScene").AddComponent<GameSceneInit>();
		scene.starPaticle = Prefab("starPaticle");
		scene.topPanel = Obj("topPanel");
		scene.pauseBtn = Button("pauseBtn", scene, "pauseBtnClick", scene.topPanel).gameObject;
		scene.levelTxt = Text<SpriteText>("levelTxt", scene.topPanel).gameObject;
		scene.stepTxt = Text<SpriteText>("stepTxt", scene.topPanel).gameObject;
		scene.blackPanel = Hidden(Art("blackPanel"));
		scene.pausePanel = Obj("pausePanel");
		scene.replayBtn = Button("replayBtn", scene, "rePlayBtnClick", scene.pausePanel).gameObject;
		scene.resumeBtn = Button("resumeBtn", scene, "resumeBtnClick", scene.pausePanel).gameObject;
		scene.returnLevelBtn = Button("returnLevelBtn", scene, "backToLevelClick", scene.pausePanel).gameObject;
		// Hidden only after its buttons are added, so they are deactivated along with it.
		Hidden(scene.pausePanel);
		GameObject win = scene.winPanel = Obj("winPanel");
		scene.winNextLevelBtn = Button("winNextLevelBtn", scene, "nextLevelClick", win).gameObject;
		scene.winReplayBtn = Button("winReplayBtn", scene, "winReplayClick", win).gameObject;
		scene.winReturnLevelBtn = Button("winReturnLevelBtn", scene, "backToLevelClick", win).gameObject;
		scene.star1 = Art("star1", win);
		scene.star2 = Art("star2", win);
		scene.star3 = Art("star3", win);
		scene.winStepTxt = Text<SpriteText>("winStepTxt", win).gameObject;
		scene.highScore = Art("highScore", win);
		scene.txBtn = Button("txBtn", scene, "txBtnClick", win).gameObject;
		scene.xlBtn = Button("xlBtn", scene, "xlBtnClick", win).gameObject;
		scene.selectPanelXY = Art("selectPanelXY", win);
		scene.selectPanelZS = Art("selectPanelZS", win);
		// Toggle buttons flip StateName between selected and unselected before invoking their
		// method.
		scene.xyBtn = Button<UIStateToggleBtn>("xyBtn", scene, "wxyBtnClick", win).gameObject;
		scene.zsBtn = Button<UIStateToggleBtn>("zsBtn", scene, "xzsBtnClick", win).gameObject;
		Hidden(win);
		scene.fadePanel = Hidden(Art("fadePanel"));
		// GameControl gets the same SpriteText objects as GameSceneInit, so both scripts write to
		// one text each.
		game.levelTxt = scene.levelTxt;
		game.stepTxt = scene.stepTxt;
		game.winStepTxt = scene.winStepTxt;
		Obj("fps").AddComponent<FPS>();
	}
}
