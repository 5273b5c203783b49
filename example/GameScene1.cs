/*
 * Builds scene GameScene1 in code. It creates the controller objects, the cameras, the light and
 * the music, the two player lanes, the pooled falling objects and a canvas of UI panels, then
 * assigns the references between their components. Small helpers build the tree: Obj makes a
 * positioned object, Label and Button add a Text or a clickable Button with a Text child, and
 * Panel also records its object in panels. Build must run before any part of the scene is used,
 * and it fills panels and pieces, which Host reads to print the screen. Buttons get their handlers
 * as delegates bound to components made earlier in Build, so the controllers are created before
 * the canvas.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene GameScene1 as the editor would hold it: every script on its object with its fields
/// wired, the panels, the button prefabs, the pools, the players, the cameras, the light and the
/// music. Each button calls the handler that the editor would wire.
/// </summary>
public static class GameScene1
{
	/// <summary>
	/// Count of enemy pieces in the pool. Colour switches and coins are made only in the first 8 of
	/// these iterations, so Build makes 24 pieces, 8 switches and 8 coins, which gives 40 entries
	/// in pieces.
	/// </summary>
	public const int PoolSize = 24;
	/// <summary>The panels that the screen lists when they are active.</summary>
	public static List<GameObject> panels = new List<GameObject>();
	/// <summary>
	/// Every EnemyAi that Falling creates, in creation order: enemy pieces, colour switches and
	/// coins alike. Host.Screen lists the active ones while the game panel is shown.
	/// </summary>
	public static List<EnemyAi> pieces = new List<EnemyAi>();

	/// <summary>
	/// Creates a named object, parented when a parent is given. The position is set after SetParent
	/// so that x and y count from the parent, and with no parent they are world coordinates. The
	/// scale is reset to one.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localScale = Vector3.one;
		return go;
	}

	/// <summary>
	/// Puts the Text on a child object of its own and returns the Text, so callers can keep it and
	/// change the words later.
	/// </summary>
	static Text Label(string name, Transform parent, string text)
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// The label falls back to the upper-cased name only when label is null: "Play" shows "PLAY",
	/// but passing "" gives an empty label. The Text sits on a child named Label, which is where
	/// LabelOf looks for it.
	/// </summary>
	static GameObject Button(string name, Transform parent, Action onClick, string label = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Button>().onClick.AddListener(onClick);
		Label("Label", go.transform, label ?? name.ToUpper());
		return go;
	}

	/// <summary>
	/// Only objects made through here end up in panels, so child objects such as the rate prompts
	/// are never listed as panels.
	/// </summary>
	static GameObject Panel(string name, Transform parent)
	{
		GameObject go = Obj(name, parent);
		panels.Add(go);
		return go;
	}

	public static void Build()
	{
		// Clearing both lists first keeps a second Build from listing the previous scene's panels
		// and pieces alongside the new ones.
		panels.Clear();
		pieces.Clear();

		// Controllers that others find with FindObjectOfType: on objects that stay active.
		GameSettings settings = Obj("GameSettings").AddComponent<GameSettings>();
		settings.isMainMenu = true;
		// The chained assignment gives a colour and its emission colour the same value. For
		// example, red and redEmissionColor are both (1, 0, 0). redOrange and bluePurple get no
		// emission twin.
		settings.red = settings.redEmissionColor = new Color(1, 0, 0);
		settings.blue = settings.blueEmissionColor = new Color(0, 0, 1);
		settings.cyan = settings.CyanEmissionColor = new Color(0, 1, 1);
		settings.yellow = settings.YellowEmissionColor = new Color(1, 1, 0);
		settings.black = settings.BlackEmissionColor = new Color(0, 0, 0);
		settings.redOrange = new Color(1, 0.3f, 0);
		settings.bluePurple = new Color(0.4f, 0, 1);
		settings.gameObject.AddComponent<Difficulty>();
		settings.gameObject.AddComponent<AchievementRequirements>();
		settings.gameObject.AddComponent<Property>();
		settings.gameObject.AddComponent<TeamController>();
		settings.gameObject.AddComponent<SpriteManager>();

		LevelSelectionController levels = Obj("LevelSelectionController").AddComponent<LevelSelectionController>();
		Obj("Highscores").AddComponent<Highscores>();
		StoreController store = Obj("StoreController").AddComponent<StoreController>();
		Obj("ItemGenerator").AddComponent<ItemGenerator>();
		Obj("Inventory").AddComponent<Inventory>();
		NotificationController notification = Obj("NotificationController").AddComponent<NotificationController>();
		SoundController sound = Obj("SoundController").AddComponent<SoundController>();
		PlayGameServiceController games = Obj("PlayGameServiceController").AddComponent<PlayGameServiceController>();
		games.hasBeenUnlocked = new bool[10];
		AdController ads = Obj("AdController").AddComponent<AdController>();
		Spawner spawner = Obj("Spawner").AddComponent<Spawner>();
		PlayerController players = Obj("PlayerController").AddComponent<PlayerController>();
		JuiceEffects juice = Obj("JuiceEffects").AddComponent<JuiceEffects>();
		GameGUI gui = Obj("GameGUI").AddComponent<GameGUI>();

		// Cameras, light and sound.
		GameObject cam2D = Obj("Camera2D", null, 0, 5);
		cam2D.tag = "MainCamera";
		cam2D.AddComponent<Camera>().orthographicSize = 8;
		cam2D.AddComponent<MainCamera>();
		// Both cameras carry the MainCamera tag and start at (0, 5), but Camera3D is deactivated
		// below, so at the start only Camera2D is active.
		GameObject cam3D = Obj("Camera3D", null, 0, 5);
		cam3D.tag = "MainCamera";
		cam3D.AddComponent<Camera>().orthographicSize = 8;
		cam3D.SetActive(false);
		// juice.cam starts out as the 2D camera's transform, the same one stored in cam2D.
		juice.cam = juice.cam2D = cam2D.transform;
		juice.cam3D = cam3D.transform;
		juice.directionalLight = Obj("Light").AddComponent<Light>();
		juice.colorA = new Color(1, 1, 1);
		juice.colorB = new Color(0.5f, 0.2f, 0.8f);

		sound.inGameMusic = Obj("Music").AddComponent<AudioSource>();
		sound.inGameMusic.volume = 0.5f;
		sound.inGameMusic.gameObject.AddComponent<PitchChange>();
		sound.audios = new AudioClip[10];
		// Ten empty clips named by index plus one, so audios[0] is "level1" and audios[9] is
		// "level10".
		for (int i = 0; i < 10; i++) sound.audios[i] = new AudioClip { name = "level" + (i + 1) };
		sound.energySound = Obj("EnergySound");
		sound.energySound.AddComponent<AudioSource>();
		sound.energySound.AddComponent<TimedOff>().timeOff = 1;
		sound.energySound.SetActive(false);

		// The two lanes: backgrounds and players.
		players.backgroundLeft = Obj("BackgroundLeft", null, -1.6f, 5);
		players.backgroundLeft.AddComponent<Renderer>();
		players.backgroundRight = Obj("BackgroundRight", null, 1.6f, 5);
		players.backgroundRight.AddComponent<Renderer>();
		// Player writes the particle system, sprite renderer and rigidbody straight into the
		// controller's fields through its out parameters.
		players.playerLeft = Player("PlayerLeft", out players.leftParticle, out players.playerLeftSpriteRend, out players.playerLeftRb);
		players.playerRight = Player("PlayerRight", out players.rightParticle, out players.playerRightSpriteRend, out players.playerRightRb);
		// The Renderer getter creates a material on first access. Each player has its own
		// Renderer, so the left and right materials are separate objects.
		players.playerLeftMat = players.playerLeft.GetComponent<Renderer>().material;
		players.playerRightMat = players.playerRight.GetComponent<Renderer>().material;
		gui.boundaries = Obj("Boundaries");
		gui.boundaries.AddComponent<Renderer>();

		// Pools of pieces, colour switches and coins.
		spawner.positions.AddRange(new[] { 0.9f, 2.1f });
		spawner.enemyPool = Obj("EnemyPool").transform;
		spawner.colorPool = Obj("ColorPool").transform;
		spawner.currencyPool = Obj("CurrencyPool").transform;
		// Within each of the first 8 iterations a piece, a switch and a coin are added to pieces,
		// in that order. Iterations 8 to 23 add pieces only, so the list runs Piece, Switch, Coin
		// eight times, then has 16 Pieces.
		for (int i = 0; i < PoolSize; i++)
		{
			EnemyAi piece = Falling("Piece", spawner.enemyPool, "enemy", AiType.enemy, new Vector3(0.5f, 1, 1));
			// The highlighter is a child of the piece and starts inactive.
			GameObject highlighter = Obj("Highlighter", piece.transform);
			highlighter.AddComponent<Renderer>();
			highlighter.AddComponent<PulseScript>().turnOffAfterOne = true;
			highlighter.SetActive(false);
			piece.highlighter = highlighter;
			// HitBox gets no collider here. It holds an EnemyHitBox that points back to the
			// piece's transform, and the piece keeps it as colObject.
			GameObject hitBox = Obj("HitBox", piece.transform);
			hitBox.AddComponent<EnemyHitBox>().parent = piece.transform;
			piece.colObject = hitBox;
			if (i < 8) Falling("Switch", spawner.colorPool, "colorSwitch", AiType.colorSwitch, new Vector3(0.5f, 0.2f, 1));
			// Falling returns the EnemyAi, so GetComponent reaches the Renderer that Falling
			// added. The coin's material colour is set to the settings' yellow.
			if (i < 8) Falling("Coin", spawner.currencyPool, "coin", AiType.currency, new Vector3(0.5f, 0.25f, 1)).GetComponent<Renderer>().material.color = settings.yellow;
		}

		// The canvas and its panels.
		GameObject canvas = Obj("Canvas");
		CanvasScaler scaler = canvas.AddComponent<CanvasScaler>();
		scaler.referenceResolution = new Vector2(1415, 2000);
		canvas.AddComponent<Resolutions>().mainCanvas = scaler;
		MenuScript menu = canvas.AddComponent<MenuScript>();
		Transform c = canvas.transform;

		// Of the panels, Build deactivates Difficulty, Store, Options and Notification. MainMenu,
		// LevelList, Game and Death are left active here.
		menu.displayMainMenu = Panel("MainMenu", c);
		Transform m = menu.displayMainMenu.transform;
		Label("Title", m, "COLOUR LANES");
		Button("Play", m, menu.StartDifficultySelection);
		Button("Store", m, menu.StartStore);
		Button("Options", m, menu.ToggleOption);
		// LabelOf hands the sign-in button's Text to the games controller, so the controller can
		// rewrite the button's label.
		games.textSignInButton = Button("SignIn", m, games.SignButtonPressed, "SIGN IN / OUT").LabelOf();
		Button("SignOut", m, games.SignOut);
		Button("Leaderboards", m, games.ShowAllLeaderboard);
		Button("Achievements", m, games.ShowAchievements);
		Button("SubmitScores", m, games.SubmitAllScores);
		// The lambda fixes the argument to true. The label is given explicitly because the name
		// alone would show "FREECOINS".
		Button("FreeCoins", m, () => ads.ShowUnityVideoAd(true), "WATCH A VIDEO: +50");
		Button("Rate", m, menu.RateMe);
		Button("Like", m, menu.LikeMe);
		Button("Quit", m, menu.Quit);
		// The prompts are plain children of MainMenu, not panels, and they start hidden.
		menu.promptRate = Obj("PromptRate", m);
		menu.promptRate.SetActive(false);
		menu.promptFbLike = Obj("PromptLike", m);
		menu.promptFbLike.SetActive(false);

		menu.displayDifficulty = Panel("Difficulty", c);
		Transform d = menu.displayDifficulty.transform;
		// The three difficulty buttons pass 0, 1 and 2, in the order Newbie, Normal, Lunatic.
		Button("Newbie", d, () => menu.SetDifficulty(0));
		Button("Normal", d, () => menu.SetDifficulty(1));
		Button("Lunatic", d, () => menu.SetDifficulty(2));
		Button("Menu", d, () => menu.SetMenu("MainMenu"));
		menu.displayDifficulty.SetActive(false);

		menu.displaySelection = Panel("LevelList", c);
		Transform l = menu.displaySelection.transform;
		// LevelScroll holds the ScrollRect, the ScrollConstraint and a 1000 by 1200 RectTransform.
		// Its child Levels holds the grid of 300 by 120 cells spaced 20 apart. The constraint is
		// wired to all four.
		GameObject scroll = Obj("LevelScroll", l);
		levels.scrollRect = scroll.AddComponent<ScrollRect>();
		GameObject container = Obj("Levels", scroll.transform);
		GridLayoutGroup grid = container.AddComponent<GridLayoutGroup>();
		grid.cellSize = new Vector2(300, 120);
		grid.spacing = new Vector2(20, 20);
		ScrollConstraint constraint = scroll.AddComponent<ScrollConstraint>();
		constraint.myScrollRect = levels.scrollRect;
		constraint.myScrollArea = container.transform;
		constraint.scrollPanel = scroll.AddComponent<RectTransform>();
		constraint.scrollPanel.sizeDelta = new Vector2(1000, 1200);
		constraint.myScrollGridLayout = grid;
		levels.buttonContainer = container.transform;
		// The level button template lives inside the grid container it serves and stays active, so
		// it has a place in the grid itself.
		GameObject prefab = Obj("LevelButton", container.transform);
		prefab.AddComponent<Button>();
		ButtonInfo info = prefab.AddComponent<ButtonInfo>();
		info.text = Label("Label", prefab.transform, "LEVEL");
		info.textPercent = Label("Percent", prefab.transform, "0%");
		info.buttonLeaderboard = Obj("LevelLeaderboard", prefab.transform);
		info.buttonLeaderboard.AddComponent<Button>();
		// The inner leaderboard button is marked isInsideButton and gets no click listener here.
		info.buttonLeaderboard.AddComponent<ButtonInfo>().isInsideButton = true;
		levels.prefabButton = prefab;
		menu.displayLeaderboardButton = Button("Leaderboard", l, games.ShowAllLeaderboard, "WORLD RANKING");
		menu.displayLeaderboardButton.AddComponent<OnOffBasedOnMode>();
		// Several panels have a button named Menu. Host.Press clicks the first active object with
		// a given name, so which one it hits depends on which panels are active.
		Button("Menu", l, () => menu.SetMenu("MainMenu"));

		menu.displayStoreMenu = Panel("Store", c);
		Transform s = menu.displayStoreMenu.transform;
		GameObject storeScroll = Obj("StoreScroll", s);
		store.scrollRectController = storeScroll.AddComponent<ScrollRect>();
		store.myScroll = storeScroll.transform;
		GameObject items = Obj("Items", storeScroll.transform);
		// myScrollRect gets the Items object's RectTransform, while the ScrollRect itself goes
		// into scrollRectController.
		store.myScrollRect = items.AddComponent<RectTransform>();
		GridLayoutGroup itemGrid = items.AddComponent<GridLayoutGroup>();
		itemGrid.cellSize = new Vector2(650, 650);
		itemGrid.spacing = new Vector2(25, 0);
		store.buttonContainer = items.transform;
		GameObject storeButton = Obj("StoreButton", items.transform);
		// The store button template has an Image on a child object. Like the level template, it
		// sits inside its own container.
		storeButton.AddComponent<ButtonStoreInfo>().image = Obj("Image", storeButton.transform).AddComponent<Image>();
		store.buttonPrefab = storeButton;
		store.textName = Label("ItemName", s, "");
		store.costObject = Obj("CostIcon", s);
		store.textCost = Label("ItemCost", s, "");
		store.textMoney = Label("Money", s, "");
		// Prev and Next share one handler and differ only in the step, -1 or +1.
		Button("Prev", s, () => store.PrevOrNext(-1));
		Button("Next", s, () => store.PrevOrNext(1));
		store.textBuyButton = Button("Buy", s, store.Buy).LabelOf();
		Button("Menu", s, () => menu.SetMenu("MainMenu"));
		menu.displayStoreMenu.SetActive(false);

		menu.displayInGameMenu = Panel("Game", c);
		Transform g = menu.displayInGameMenu.transform;
		gui.textScore = Label("Score", g, "");
		gui.textCurrency = Label("Coins", g, "");
		// The coin icon gets a SizeToText linked to the coin count's Text.
		Obj("CoinIcon", g).AddComponent<SizeToText>().text = gui.textCurrency;
		menu.textLevelUnlockedInGame = Label("UnlockedInGame", g, "");
		// The in-game unlock message starts hidden and carries a TimedOff with timeOff 2.
		menu.textLevelUnlockedInGame.gameObject.AddComponent<TimedOff>().timeOff = 2;
		menu.textLevelUnlockedInGame.gameObject.SetActive(false);

		menu.displayDeathMenu = Panel("Death", c);
		Transform x = menu.displayDeathMenu.transform;
		menu.textGameOver = Label("GameOver", x, "");
		menu.textLevelUnlocked = Label("LevelUnlocked", x, "");
		menu.textLevelUnlocked.gameObject.SetActive(false);
		// The empty label means Host.Screen, which skips empty texts, does not list this button's
		// Text until its text is set.
		menu.textLeaderboardButton = Button("LevelLeaderboard", x, games.ShowALeaderboard, "").LabelOf();
		// SetMenu takes state names: Restart passes "InGame" and Levels passes "InSelection", not
		// panel names.
		Button("Restart", x, () => menu.SetMenu("InGame"));
		Button("Levels", x, () => menu.SetMenu("InSelection"));
		Button("Menu", x, () => menu.SetMenu("MainMenu"));
		// Next is the one death-menu button kept in a field.
		menu.buttonNext = Button("Next", x, menu.NextLevel);
		Button("Options", x, menu.ToggleOption);

		menu.optionMenus = Panel("Options", c);
		Transform o = menu.optionMenus.transform;
		// Only the Sound button's Text goes to the sound controller, so that it can rewrite the
		// label.
		sound.textMute = Button("Sound", o, sound.ToggleSound).LabelOf();
		menu.textVolume = Label("Volume", o, "MUSIC VOLUME");
		Button("VolumeUp", o, menu.VolumeUp, "+");
		Button("VolumeDown", o, menu.VolumeDown, "-");
		Button("2D", o, juice.Use2DCam);
		Button("3D", o, juice.Use3DCam);
		menu.textInfo = Label("Info", o, "CUSTOM GAME");
		Button("Easy", o, menu.SetEasy);
		Button("Normal", o, menu.SetNormal);
		Button("Hard", o, menu.SetHard);
		Button("Insane", o, menu.SetInsane);
		menu.textMixedCharacter = Button("Mixed", o, menu.ToggleMixedCharacter, "MIXED CHARACTER").LabelOf();
		Button("Faster", o, menu.Faster);
		Button("Slower", o, menu.Slower);
		Button("MoreSpawn", o, menu.MoreSpawn);
		Button("LessSpawn", o, menu.LessSpawn);
		Button("Close", o, menu.ToggleOption);
		menu.optionMenus.SetActive(false);

		// Notification is registered as a panel, carries a TimedOff with timeOff 2, and starts
		// inactive.
		notification.gameObjectNotification = Panel("Notification", c);
		notification.textNotification = Label("Message", notification.gameObjectNotification.transform, "");
		notification.gameObjectNotification.AddComponent<TimedOff>().timeOff = 2;
		notification.gameObjectNotification.SetActive(false);
	}

	/// <summary>
	/// The side comes from the name's ending: "PlayerLeft" goes to x = -1 and anything else to x =
	/// 1, both at y = -0.5, with a scale of (0.6, 1, 1). The player's BoxCollider is not a trigger,
	/// so it can only pair with the pieces' trigger boxes. All three out parameters are assigned
	/// before the return, as C# requires.
	/// </summary>
	static Transform Player(string name, out ParticleSystem particle, out SpriteRenderer sprite, out Rigidbody body)
	{
		bool left = name.EndsWith("Left");
		GameObject p = Obj(name, null, left ? -1 : 1, -0.5f);
		p.tag = "Player";
		p.transform.localScale = new Vector3(0.6f, 1, 1);
		p.AddComponent<Renderer>();
		p.AddComponent<BoxCollider>();
		body = p.AddComponent<Rigidbody>();
		PlayerInfo info = p.AddComponent<PlayerInfo>();
		GameObject s = Obj("Sprite", p.transform);
		sprite = info.mySprite = s.AddComponent<SpriteRenderer>();
		// A 128 by 128 texture at 128 pixels per unit makes a sprite one unit wide, centred on its
		// pivot.
		sprite.sprite = Sprite.Create(new Texture2D(128, 128), new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f), 128);
		// This 2D collider is checked only against other 2D colliders, because Physics.Triggers
		// pairs colliders of one kind.
		s.AddComponent<PolygonCollider2D>().isTrigger = true;
		GameObject parts = Obj("Particles", p.transform);
		particle = parts.AddComponent<ParticleSystem>();
		parts.AddComponent<ParticleController>();
		GameObject trail = Obj("Trail", parts.transform);
		// The trail's copyColor is linked to its own particle system and to the player's main one,
		// which it copies the colour from.
		copyColor copy = trail.AddComponent<copyColor>();
		copy.myPart = trail.AddComponent<ParticleSystem>();
		copy.copyParticleColor = particle;
		GameObject splash = Obj("Splash", p.transform, 0, 0.5f);
		AnimationSplash anim = splash.AddComponent<AnimationSplash>();
		anim.spriteColorToCopy = sprite;
		// The splash gets 3 bits, each with a SpriteRenderer and a Rigidbody2D. It sits 0.5 above
		// the player, starts inactive and is stored as hitParticle.
		for (int i = 0; i < 3; i++)
		{
			GameObject bit = Obj("Bit", splash.transform);
			bit.AddComponent<SpriteRenderer>();
			bit.AddComponent<Rigidbody2D>();
		}
		splash.SetActive(false);
		info.hitParticle = splash;
		return p.transform;
	}

	/// <summary>
	/// Every falling object starts at local (0, 15) inside its pool, is inactive, and is added to
	/// pieces. Its trigger box measures scale times (1, 2, 1): a piece is 0.5 by 2, a switch 0.5 by
	/// 0.4, a coin 0.5 by 0.5.
	/// </summary>
	static EnemyAi Falling(string name, Transform pool, string tag, AiType type, Vector3 scale)
	{
		GameObject go = Obj(name, pool, 0, 15);
		go.tag = tag;
		go.transform.localScale = scale;
		go.AddComponent<Renderer>();
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(1, 2, 1);
		EnemyAi ai = go.AddComponent<EnemyAi>();
		ai.aiType = type;
		go.SetActive(false);
		pieces.Add(ai);
		return ai;
	}
}

static class Extensions
{
	/// <summary>The button's label.</summary>
	public static Text LabelOf(this GameObject button)
	{
		// Looks only at direct children and returns the first Text found, or null if there is
		// none. Button gives its object a single Label child, so that child's Text is what comes
		// back.
		foreach (Transform t in button.transform)
			if (t.GetComponent<Text>() != null) return t.GetComponent<Text>();
		return null;
	}
}
