// The scenes that the game loads, built from the real scripts in src/ as the scenes' inspectors would
// set them, and the prefabs that Resources.Load and the scripts' fields name. Art is a blank sprite
// with a name.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public static class Scenes
{
	/// <summary>
	/// Sound prefabs made in Register and then set into scripts' fields by the scene builders
	/// below. Register must run before any scene is built, or these fields are still null.
	/// </summary>
	static GameObject lidOpen, lidClose, candyHit, tick, panelIn, winSound, starHit;
	static GameObject titleCandy, stageCandy;

	public static void Register()
	{
		// A prefab registered with a path is one the scripts reach through Resources.Load by that
		// path. Each lambda builds a fresh object.
		Host.Prefab("Prefabs/LoadingScreen", () => Obj("LoadingScreen", 0, 0, sprite: "loading").With<LoadingScreen>().gameObject);
		Host.Prefab("Prefabs/AdManager", () => Obj("AdManager", 0, 0).With<AdManager>().gameObject.With<RequestInterstitial>().gameObject);
		Host.Prefab("Prefabs/Sounds/MainMusic", () =>
		{
			GameObject music = Obj("MainMusic", 0, 0);
			music.With<AudioSource>(a => a.loop = true);
			return music.With<MusicScript>().gameObject;
		});
		// A sound with no path is reachable only through the field that keeps the returned object.
		lidOpen = Host.Prefab("Prefabs/Sounds/LidOpen", () => Sound("LidOpen"));
		lidClose = Host.Prefab("Prefabs/Sounds/LidClose", () => Sound("LidClose"));
		candyHit = Host.Prefab(() => Sound("CandyHit", particle: true));
		tick = Host.Prefab(() => Sound("Tick"));
		panelIn = Host.Prefab(() => Sound("PanelIn"));
		winSound = Host.Prefab(() => Sound("Win"));
		starHit = Host.Prefab(() => Sound("StarHit"));
		Host.Prefab("Prefabs/DoneTimer", () => Obj("DoneTimer", 0, 0, sprite: "count").With<DoneTimer>(d =>
		{
			// The sprites run down from count5 to count1: i = 0 gives "count5" and i = 4 gives
			// "count1". Each step gets one tick sound.
			d.sprites = Enumerable.Range(0, 5).Select(i => Art("count" + (5 - i))).ToArray();
			d.sounds = Enumerable.Repeat(tick, 5).ToArray();
		}).gameObject);
		Host.Prefab("Prefabs/HitZone", () => Obj("HitZone", 0, 0, sprite: "hitZone").With<BoxCollider2D>(c => c.size = new Vector2(0.2f, 0.2f)).gameObject);
		Host.Prefab("Prefabs/CandiesPart", () => Obj("CandiesPart", 0, 0, sprite: "candiesPart"));
		titleCandy = Host.Prefab(() => Candy(true));
		stageCandy = Host.Prefab(() => Candy(false));

		// The two stages share one builder and differ only by n.
		Host.AddScene("TitleScreen", Title);
		Host.AddScene("LevelSelect", Map);
		Host.AddScene("Level1", () => Stage(1));
		Host.AddScene("Level2", () => Stage(2));
	}

	static void Title()
	{
		Camera();
		Sound("ButtonClick", replay: true);
		// Declared as null first so the Yes and No lambdas can capture it. They read it only when
		// pressed, after the TitleScreen component is assigned below.
		TitleScreen title = null;
		GameObject spawner = Obj("Spawner", 0, 9);
		spawner.With<SugarSpawner1>(s => { s.spawnObj = titleCandy; s.spawnPoint = spawner.transform; s.areaEffector = Obj("Wind", 0, 0, spawner); });
		// The camera's orthographicSize is 8, so it sees y from -8 to 8. The floor at -10 catches
		// the falling candies below the screen, and the spawner at y 9 starts them above it.
		Obj("Floor", 0, -10, tag: "collecter").With<BoxCollider2D>(c => { c.size = new Vector2(30, 2); c.isTrigger = true; });
		GameObject lid = Obj("Lid", 0, -4, sprite: "lid");
		lid.With<CapacTitle>(c => { c.closed = Obj("LidClosed", 0, -4); c.opened = Obj("LidOpened", 0, -4, rotation: 120); c.openSound = lidOpen; c.closeSound = lidClose; });
		// The button starts at y -12, below the visible area.
		GameObject play = Obj("PlayButton", 0, -12, tag: "playButton", sprite: "play");
		play.With<BoxCollider>(b => b.size = new Vector3(3, 1.5f, 1));
		play.With<PlayButton>(p => p.endPos = new Vector3(0, -1, 0));
		play.With<ButtonPulse1>();
		GameObject sound = SoundButton(null, 3.5f, 7);
		// No PanelButtons is added, since its Yes and No are plain Buttons with their own
		// callbacks.
		GameObject exit = Panel("ExitPanel", buttons: false);
		Obj("ExitText", 0, 1, exit).With<TextMesh>(t => t.text = "Quit the game?");
		GameObject yes = Button("YesButton", "yesButton", -1.5f, -1, exit, () => title.QuitGame());
		GameObject no = Button("NoButton", "noButton", 1.5f, -1, exit, () => title.HideExitScreen());
		GameObject titlu = Obj("Title", 0, 4.5f, sprite: "title");
		titlu.With<Titlu>(t => { t.rotL = Obj("TitleLeft", 0, 0, rotation: 10); t.rotR = Obj("TitleRight", 0, 0, rotation: -10); t.hasInput = true; t.radius = 0.3f; });
		title = Obj("TitleScreen", 0, 0).With<TitleScreen>(t =>
		{
			t.spawner = spawner; t.playButton = play; t.capac = lid; t.soundButton = sound;
			t.exitPanel = exit; t.yesButton = yes; t.noButton = no; t.titlu = titlu;
		});
		GameObject log = Obj("ShopLog", 0, -7);
		log.With<TextMesh>();
		Obj("ShopDemo", 0, 0).With<ShopDemo>(s => { s.hasLogs = true; s.logText = log; s.titleScreen = title.gameObject; });
	}

	static void Map()
	{
		Camera();
		Sound("ButtonClick", replay: true);
		LevelSelect map = null;
		// The swiper sits at z 1, behind the buttons at z 0. Raycast from the camera at z -10
		// picks the nearest box: a level candy at distance 10 wins over the swiper at 11. Its
		// 60-unit box centred on x 4 covers x from -26 to 34.
		Obj("Swiper", 4, 0, z: 1, tag: "swiper").With<BoxCollider>(b => b.size = new Vector3(60, 20, 1));
		GameObject levels = Obj("Levels", 0, 0);
		for (int n = 1; n <= 2; n++)
		{
			// Levels stand 8 units apart: Level1 at x 0 and Level2 at x 8, the same span as the
			// minX 0 and maxX 8 given to LevelSelect.
			GameObject level = Obj("Level" + n, (n - 1) * 8, 0, levels);
			GameObject candy = Button("Level" + n + "Candy", "levelButton", 0, 0, level, () => map.GetNextScene());
			// This replaces the 1.5-unit box that Button gives with a larger 2.5-unit one.
			candy.GetComponent<BoxCollider>().size = new Vector3(2.5f, 2.5f, 1);
			candy.With<CandyLevel>(c =>
			{
				c.inPos = new Vector3(0, 0, 0);
				c.outPos = new Vector3(0, -2, 0);
				// The stars stand at x -1, 0 and 1, with the middle one raised to y 2.3. They are
				// named Star1 to Star3 from x + 2.
				c.stars = new[] { -1, 0, 1 }.Select(x => Obj("Level" + n + "Star" + (x + 2), x, 2 + (x == 0 ? 0.3f : 0), level, sprite: "star")).ToArray();
			});
			GameObject lid = Obj("Level" + n + "Lid", 0, 1.5f, level, rotation: 100, sprite: "lid");
			lid.With<CapacLevel>(c => { c.closed = Obj("LidClosed", 0, 0, level); c.opened = Obj("LidOpened", 0, 0, level, rotation: 100); c.candy = candy; c.openSound = lidOpen; c.closeSound = lidClose; });
			level.With<LevelButton>(b => { b.candy = candy; b.capac = lid; });
		}
		// Created with no parent at the origin. PlaceButtonOnScreen is set to the left and top.
		GameObject back = Button("BackButton", "backButton", 0, 0, null, () => map.GetTitleScreen());
		back.With<PlaceButtonOnScreen>(p => { p.positioningX = PlaceButtonOnScreen.OrientationX.Left; p.positioningY = PlaceButtonOnScreen.OrientationY.Top; });
		map = Obj("LevelSelect", 0, 0).With<LevelSelect>(l => { l.levelContainer = levels; l.backButton = back; l.minX = 0; l.maxX = 8; });
	}

	static void Stage(int n)
	{
		Camera();
		Sound("ButtonClick", replay: true);
		Sound("PingSound", replay: true).With<PitchPing>();
		Obj("Share", 0, 0).With<Share>();
		GameManager game = Obj("GameManager", 0, 0).With<GameManager>();
		game.gameObject.With<GameEvents>();
		Obj("TapToStart", 0, 2).With<TextMesh>(t => t.text = "Tap to start").gameObject.With<PulseText>();
		// The camera sees 16 units of height over 800 pixels, which is 50 pixels a unit. A
		// 480-pixel width is then 9.6 units, so this box covers the whole screen. At z 1 it lies
		// behind the interface buttons, so a ray hits a button first.
		Obj("PlayArea", 0, 0, z: 1, tag: "hitZone").With<BoxCollider>(b => b.size = new Vector3(9.6f, 16, 1));

		GameObject ui = Obj("Interface", 0, 0);
		// Its BoxCollider keeps the default 1 by 1 by 1 size.
		Obj("PauseButton", 0, 0, ui, tag: "pauseButton", sprite: "pause").With<BoxCollider>().gameObject.With<PlaceButtonOnScreen>(p =>
		{
			p.positioningX = PlaceButtonOnScreen.OrientationX.Right;
			p.positioningY = PlaceButtonOnScreen.OrientationY.Top;
		});
		GameObject restart = Button("RestartButton", "restartButton", 2, 7, ui, () => game.RestartButtonHit());
		GameObject sound = SoundButton(ui, 0.5f, 7);
		GameObject progress = Obj("ProgressBar", -4, 6.5f, ui, sprite: "progressBar");
		GameObject starBar = Obj("ProgressStars", -4, 6.5f, ui);
		starBar.With<ProgressBarStars>(p => p.stars = Enumerable.Range(1, 3).Select(i =>
		{
			GameObject slot = Obj("ProgressStar" + i, 0, 0, starBar, sprite: "starSlot");
			// Each slot gets a lit-star child that is passed to its Star.
			slot.With<Star>(s => s.star = Obj("ProgressStar" + i + "Lit", 0, 0, slot, sprite: "star"));
			return slot;
		}).ToArray());
		GameObject spawnBar = Obj("SpawnBar", -4, 5.8f, ui, sprite: "spawnBar");

		// unscaled reaches only PanelMove here. PanelButton sets every panel button's ButtonPulse
		// to unscaled, on the win and lose panels too.
		GameObject pause = Panel("PauseScreen", unscaled: true, buttonsAnim: true);
		pause.GetComponent<PanelMove>().hasSound = true;
		pause.GetComponent<PanelMove>().inSound = panelIn;
		PanelButtons buttons = pause.GetComponent<PanelButtons>();
		// The buttons are stored into the fields of the PanelButtons that Panel added.
		buttons.closeButton = PanelButton("PauseClose", "closeButton", 0, 1.5f, pause, () => game.ResumeGame());
		buttons.menuButton = PanelButton("PauseMenu", "menuButton", -1.5f, -1, pause, () => game.MenuButtonHit());
		buttons.restartButton = PanelButton("PauseRestart", "restartButton", 1.5f, -1, pause, () => game.RestartButtonHit());
		GameObject win = Panel("WinScreen");
		win.GetComponent<PanelMove>().hasEndAnimation = true;
		buttons = win.GetComponent<PanelButtons>();
		buttons.menuButton = PanelButton("WinMenu", "menuButton", -2.4f, -2, win, () => game.MenuButtonHit());
		buttons.restartButton = PanelButton("WinRestart", "restartButton", -0.8f, -2, win, () => game.RestartButtonHit());
		buttons.shareButton = PanelButton("WinShare", "shareButton", 0.8f, -2, win, () => game.ShareGame());
		buttons.rateButton = PanelButton("WinRate", "rateButton", 2.4f, -2, win, () => game.RateGame());
		win.With<WinPanel>(w =>
		{
			// The win stars stand at x -1.5, 0 and 1.5, with the middle one raised to y 2.5. Each
			// one plays the StarHit prefab.
			w.stars = new[] { -1, 0, 1 }.Select(x => Obj("WinStar" + (x + 2), x * 1.5f, 2 + (x == 0 ? 0.5f : 0), win, sprite: "winStar").With<WinStarAnim>(s => s.soundToPlay = starHit).gameObject).ToArray();
			w.winSound = winSound;
			// These are in order for one, two and three stars.
			w.messageSprite = new[] { Art("message1star"), Art("message2stars"), Art("message3stars") };
			w.mess = Obj("WinMessage", 0, 0.5f, win, sprite: "message");
		});
		GameObject lose = Panel("LoseScreen", buttonsAnim: true);
		buttons = lose.GetComponent<PanelButtons>();
		buttons.menuButton = PanelButton("LoseMenu", "menuButton", -1.5f, -1, lose, () => game.MenuButtonHit());
		buttons.restartButton = PanelButton("LoseRestart", "restartButton", 1.5f, -1, lose, () => game.RestartButtonHit());

		// The spawner and, under it, the collecter stand left of the middle, where the start touch lands,
		// so the candies fall into the collecter.
		GameObject collecter = Obj("Collecter", -1, -5, tag: "collect", sprite: "collecter");
		// The collecter and its mouth child are two 3 by 1 triggers at the same spot, tagged
		// collect and collecter.
		collecter.With<BoxCollider2D>(c => { c.size = new Vector2(3, 1); c.isTrigger = true; });
		Obj("CollecterMouth", 0, 0, collecter, tag: "collecter").With<BoxCollider2D>(c => { c.size = new Vector2(3, 1); c.isTrigger = true; });
		GameObject collecterLid = Obj("CollecterLid", 0, 0.8f, collecter, rotation: 100, sprite: "lid");
		collecterLid.With<Capac>(c => { c.closed = Obj("LidClosed", 0, 0, collecter); c.opened = Obj("LidOpened", 0, 0, collecter, rotation: 100); });
		// Level1 needs 10 parts and every other n needs 15.
		collecter.With<Collecter>(c => { c.bar = Obj("CollecterBar", 0, -1, collecter, sprite: "collecterBar"); c.partsToColl = n == 1 ? 10 : 15; c.capac = collecterLid; });
		Obj("Glow", 0, -5, z: 0.5f, sprite: "glow").With<PulseSprite>();
		// The spawner at (-1, 5) stands straight above the collecter at (-1, -5).
		GameObject spawner = Obj("Spawner", -1, 5, sprite: "spawner");
		spawner.With<SugarSpawner>(s => { s.spawnObj = stageCandy; s.spawnPoint = spawner.transform; s.areaEffector = Obj("Wind", 0, 0, spawner); s.bar = spawnBar; });

		// The stage's moving parts, off the candies' path.
		Obj("Tile", -3, 2, sprite: "tile").With<TileScript>();
		GameObject pushed = Obj("PushedTile", 3, 2, sprite: "tile");
		// Zero gravity keeps the tile, fan and spring from falling with the candies.
		pushed.With<Rigidbody2D>(r => r.gravityScale = 0);
		pushed.With<BoxCollider2D>();
		pushed.With<TileForce>();
		GameObject fan = Obj("Fan", -3, -2, sprite: "fan");
		fan.With<Rigidbody2D>(r => r.gravityScale = 0);
		fan.With<BoxCollider2D>(c => { c.size = new Vector2(2, 2); c.isTrigger = true; });
		fan.With<AreaEffector2D>(e => e.forceMagnitude = 10);
		fan.With<Morisca>(m => { m.hasEffector = true; m.sign = Morisca.side.positive; });
		Obj("Magnet", 3, -2, sprite: "magnet").With<MagnetRotation>();
		Obj("SecondMagnet", 4, -4, sprite: "magnet").With<MagnetRotation>(m => m.sign = MagnetRotation.side.positive);
		GameObject springBase = Obj("SpringBase", 3.5f, -6.5f);
		Obj("SpringPad", 0, 0, springBase, tag: "spring").With<BoxCollider2D>(c => c.isTrigger = true);
		GameObject spring = Obj("Spring", 0, 0, springBase, sprite: "spring");
		spring.With<Rigidbody2D>(r => r.gravityScale = 0);
		spring.With<BoxCollider2D>();
		spring.With<SpringJoint2D>();
		spring.With<SpringScript>();
		Obj("Teleport", -3, -4, sprite: "teleport").With<TeleScript>();
		Obj("Cloud", 0, 6.5f, z: 2, sprite: "cloud").With<CloudScript>();

		// This stays null for every stage but the first, and that null is what GameManager
		// receives.
		GameObject tutorial = null;
		if (n == 1)
		{
			tutorial = Obj("Tutorial", 0, 0);
			GameObject hand = Obj("Hand", -2, -1, tutorial, sprite: "hand");
			hand.With<HandMove>(h => { h.endPos = new Vector3(2, -1, 0); h.spawnPoint = Obj("Fingertip", 0, 0.3f, hand); h.path = tutorial; });
		}

		// This loads the HitZone prefab registered by path in Register.
		game.hitZoneToSpawn = (GameObject)Resources.Load("Prefabs/HitZone");
		game.doneScreen = win; game.pauseScreen = pause; game.loseScreen = lose; game.interfata = ui;
		game.progressBar = progress; game.progressBarContainer = starBar;
		// The three percentages at which the progress stars light, one per star.
		game.progressStarProcents = new float[] { 40, 70, 95 };
		game.collecters = new[] { collecter };
		game.maxPartsToSpawn = 12;
		game.soundButton = sound; game.restartButtonMain = restart; game.tutorial = tutorial;
	}

	/// <summary>
	/// At z -10 the camera is in front of everything at z 0 to 2, so ray distances from it are
	/// positive. The MainCamera tag is what Camera.main looks for.
	/// </summary>
	static void Camera() => Obj("Main Camera", 0, 0, z: -10, tag: "MainCamera").With<Camera>(c => c.orthographicSize = 8);

	static GameObject Obj(string name, float x, float y, GameObject parent = null, float z = 0, string tag = "Untagged", float rotation = 0, string sprite = null)
	{
		var o = new GameObject(name) { tag = tag };
		// The parent is set before the local position, so x, y and z are relative to the parent
		// when one is given.
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		o.transform.localEulerAngles = new Vector3(0, 0, rotation);
		if (sprite != null) o.With<SpriteRenderer>(r => r.sprite = Art(sprite));
		return o;
	}

	/// <summary>
	/// Returns the new component, not the object, which is why calls chain through .gameObject.
	/// </summary>
	static T With<T>(this GameObject o, Action<T> set = null) where T : Component
	{
		T c = o.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	static Sprite Art(string name) => new Sprite { name = name };

	/// <summary>
	/// A replayable sound is never marked destroyable, and a one-shot sound always is. Scene button
	/// sounds replay, and the prefab sounds are one-shot.
	/// </summary>
	static GameObject Sound(string name, bool replay = false, bool particle = false)
	{
		GameObject o = Obj(name, 0, 0);
		o.With<AudioSource>();
		o.With<SoundPlayer>(s => { s.canReplay = replay; s.canDestroy = !replay; s.isParticle = particle; });
		return o;
	}

	static GameObject Candy(bool onTitle)
	{
		GameObject candy = Obj("Candy", 0, 0, tag: "candy", sprite: "candy0");
		candy.With<Rigidbody2D>();
		candy.With<BoxCollider2D>(c => c.size = new Vector2(0.4f, 0.4f));
		candy.With<SugarPart>(s => { s.sprites = Enumerable.Range(0, 6).Select(i => Art("candy" + i)).ToArray(); s.sounds = new[] { candyHit }; s.isOnTitle = onTitle; });
		return candy;
	}

	static GameObject Button(string name, string tag, float x, float y, GameObject parent, UnityAction action, bool unscaled = false)
	{
		// The sprite takes the button's own name.
		GameObject button = Obj(name, x, y, parent, tag: tag, sprite: name);
		button.With<BoxCollider>(b => b.size = new Vector3(1.5f, 1.5f, 1));
		button.With<ButtonPulse>(p => p.isTimeScaleIndependent = unscaled);
		button.With<ButtonAction>(a => { a.callback = new UnityEvent(); a.callback.AddListener(action); });
		return button;
	}

	static GameObject SoundButton(GameObject parent, float x, float y)
	{
		// Captured as null so the callback can be built before the state component exists. It is
		// assigned right after and read only on press.
		SoundButtonState state = null;
		GameObject button = Button("SoundButton", "soundButton", x, y, parent, () => state.ChangeState());
		state = button.With<SoundButtonState>(s => { s.soundOn = Art("soundOn"); s.soundOff = Art("soundOff"); });
		return button;
	}

	// A panel waits above the screen and slides in over a turning back.
	static GameObject Panel(string name, bool unscaled = false, bool buttonsAnim = false, bool buttons = true)
	{
		GameObject panel = Obj(name, 0, 20, sprite: name);
		// The rays sit at z 0.5, behind the panel.
		GameObject back = Obj(name + "Back", 0, 0, panel, z: 0.5f, sprite: "rays");
		back.With<RotateScreen>();
		panel.With<PanelMove>(m => { m.outPos = new Vector3(0, 20, 0); m.panelBack = back; m.isTimeScaleIndependent = unscaled; m.hasButtonsAnim = buttonsAnim; });
		if (buttons) panel.With<PanelButtons>();
		return panel;
	}

	static GameObject PanelButton(string name, string tag, float x, float y, GameObject panel, UnityAction action)
	{
		GameObject button = Button(name, tag, x, y, panel, action, unscaled: true);
		button.With<EndPanelButton>();
		// For a button at (-1.5, -1), outPos is (-1.5, -4) and midPos is (-1.5, -0.5).
		button.With<ButtonAnim>(a => { a.outPos = new Vector3(x, y - 3, 0); a.midPos = new Vector3(x, y + 0.5f, 0); });
		return button;
	}
}
