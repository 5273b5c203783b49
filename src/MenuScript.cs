/*
 * Switches the menu panels and holds the game's current screen in the static currentScene, which
 * the other scripts read to tell menus, play and death apart. Panel methods are button targets;
 * some set currentScene themselves, while SetMenu does it by name and restarts the player.
 * Difficulty presets write static values in GameSettings and Difficulty, then recolour the
 * characters. SetDeathMenu runs once per death and picks the cleared or game-over texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour {

	public static MenuScript _instance;
	
	/// <summary>
	/// Falls back to a scene search when Awake has not run yet; Awake keeps the first instance and
	/// never replaces it.
	/// </summary>
	public static MenuScript singletonInstance {
		get {
			if(_instance == null)
				_instance = FindObjectOfType(typeof(MenuScript)) as MenuScript;
			return _instance;
		}
	}
	
	void Awake(){
		
		if(_instance == null)
			_instance = this;
	}

	public CurrentScene startScene;
	/// <summary>
	/// Static, so every script shares one value, and it outlives this component.
	/// </summary>
	public static CurrentScene currentScene;
	public GameObject displayMainMenu;
	public GameObject displayStoreMenu;
	public GameObject displaySelection;
	public GameObject displayInGameMenu;
	public GameObject displayDeathMenu;
	public GameObject displayDifficulty;
	
	public bool showOptions;
	public GameObject optionMenus;
	
	public Text textInfo;
	public Text textVolume;
	public Text textMixedCharacter;
	public Text textLevelUnlocked;
	public Text textLevelUnlockedInGame;
	public Text textLeaderboardButton;
	public Text textGameOver;
	public GameObject displayLeaderboardButton;
	public GameObject buttonNext;
	public GameObject promptRate;
	public GameObject promptFbLike;
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Opens the panel matching the stored screen, so re-enabling restores it; other screens, such
	/// as difficulty selection, get no panel here. The death panel is always hidden.
	/// </summary>
	void OnEnable () {
		if(currentScene == CurrentScene.mainMenu) {
			StartMainMenu ();
		}
		if(currentScene == CurrentScene.levelSelection) {
			StartSelection ();
		}
		if(currentScene == CurrentScene.inGame) {
			StartGame ();
		}

		displayDeathMenu.SetActive(false);
	}

	/// <summary>
	/// Leaves currentScene unchanged; SetMenu("MainMenu") is what sets it.
	/// </summary>
	public void StartMainMenu() {  
		displayMainMenu.SetActive (true);
		displaySelection.SetActive (false);
		displayInGameMenu.SetActive (false);
		displayDifficulty.SetActive (false);
		displayStoreMenu.SetActive (false);
	}
	public void StartSelection() {
		// Open options are closed first; ToggleOption only flips the flag, so it is called only
		// when the flag is set.
		if(singletonInstance.showOptions == true) {
			singletonInstance.ToggleOption();
		}
		displayMainMenu.SetActive (false);
		displayInGameMenu.SetActive (false);
		displayDifficulty.SetActive (false);
		displaySelection.SetActive (true);
		currentScene = CurrentScene.levelSelection;
	}

	public void StartDifficultySelection() {
		if(singletonInstance.showOptions == true) {
			singletonInstance.ToggleOption();
		}
		displayMainMenu.SetActive (false);
		displayInGameMenu.SetActive (false);
		displaySelection.SetActive (false);
		displayDifficulty.SetActive (true);
		currentScene = CurrentScene.difficultySelection;
	}

	/// <summary>
	/// The difficulty panel and currentScene are left as they are.
	/// </summary>
	public void StartStore() {
		displayMainMenu.SetActive(false);
		displaySelection.SetActive(false);
		displayInGameMenu.SetActive(false);
		displayStoreMenu.SetActive (true);
		StoreController.singletonInstance.SnapToItem ();
	}

	/// <summary>
	/// Does not set currentScene to inGame; GameSettings.StartGame begins the round.
	/// </summary>
	public void StartGame() {
		if(singletonInstance.showOptions == true) {
			singletonInstance.ToggleOption();
		}
		displayMainMenu.SetActive (false);
		displaySelection.SetActive (false);
		displayInGameMenu.SetActive (true);
		GameSettings.singletonInstance.StartGame ();
	}

	/// <summary>
	/// Unknown names keep the current screen but still restart the player.
	/// </summary>
	public void SetMenu(string s) {
		if(s == "MainMenu") {
			currentScene = CurrentScene.mainMenu;
		}
		if(s == "InSelection") {
			currentScene = CurrentScene.levelSelection;
		}
		if(s == "InGame") {
			currentScene = CurrentScene.inGame;
		}
		PlayerController.singletonInstance.Restart ();
	}

	/// <summary>
	/// The guard makes repeated wrong-colour touches count one death, so AddDeathCount runs once.
	/// </summary>
	public void SetDeathMenu() {
		if(currentScene == CurrentScene.dead) {
			return;
		}
		currentScene = CurrentScene.dead;
		displayDeathMenu.SetActive (true);
		if(GameSettings.difficultyMode == DifficultyMode.lunatic) {
			textLeaderboardButton.text = "Check out your world ranking!";
		}else {
			textLeaderboardButton.text = "Play on Lunatic mode to enter the leaderboard!";
		}
		// A score of 100 or more clears the level. The next-level button is shown unless this is
		// level 9, the last of levels 0–9.
		if(Highscores.singletonInstance.score >= 100) {
			textGameOver.text = "CLEARED!";
			if(LevelSelectionController.level != 9) {
				buttonNext.SetActive (true);
			}
		}else {
			buttonNext.SetActive (false);
			textGameOver.text = "GAME OVER";
		}
		GameSettings.singletonInstance.AddDeathCount ();
	}

	public void ToggleOption() {
		showOptions = !showOptions;
		if(showOptions == true) {
			optionMenus.SetActive (true);
		}else {
			optionMenus.SetActive (false);
		}
	}

	/// <summary>
	/// Presets: Easy has 2 colours, speed 0.7 and the right screen only. Normal has 2 colours,
	/// speed 1.0 and both sides. Hard has 3 colours at 1.0. Insane has 3 colours at 1.2, spawn 1.3
	/// and the mixed switcher. Each ends by recolouring the characters.
	/// </summary>
	public void SetEasy() {
		GameSettings.numOfColors = 2;
		GameSettings.speedMulti = 0.7f;
		GameSettings.screenStyle = ScreenStyle.right;
		Difficulty.enemySpawnSpeedGlobal = 1f;
		GameSettings.hasMixedColorSwitcher = false;
		PlayerController.singletonInstance.SetColorForCharacters ();
	}

	public void SetNormal() {
		GameSettings.numOfColors = 2;
		GameSettings.speedMulti = 1f;
		GameSettings.screenStyle = ScreenStyle.both;
		Difficulty.enemySpawnSpeedGlobal = 1f;
		GameSettings.hasMixedColorSwitcher = false;
		PlayerController.singletonInstance.SetColorForCharacters ();
	}

	public void SetHard() {
		GameSettings.numOfColors = 3;
		GameSettings.speedMulti = 1f;
		Difficulty.enemySpawnSpeedGlobal = 1f;
		GameSettings.screenStyle = ScreenStyle.both;
		GameSettings.hasMixedColorSwitcher = false;
		PlayerController.singletonInstance.SetColorForCharacters ();
	}

	public void SetInsane() {
		GameSettings.numOfColors = 3;
		GameSettings.speedMulti = 1.20f;
		Difficulty.enemySpawnSpeedGlobal = 1.3f;
		GameSettings.screenStyle = ScreenStyle.both;
		GameSettings.hasMixedColorSwitcher = true;
		PlayerController.singletonInstance.SetColorForCharacters ();
	}

	public void ToggleMixedCharacter() {
		GameSettings.hasMixedColorSwitcher = ! GameSettings.hasMixedColorSwitcher;
		PlayerController.singletonInstance.SetColorForCharacters ();
	}

	/// <summary>
	/// Steps are 0.1 for speed and 0.05 for spawn, not clamped here. For example, three Faster
	/// presses from 1.0 give about 1.3.
	/// </summary>
	public void Faster() {
		GameSettings.speedMulti += 0.1f;
	}

	public void MoreSpawn() {
		Difficulty.enemySpawnSpeedGlobal += 0.05f;
	}

	public void Slower() {
		GameSettings.speedMulti -= 0.1f;
	}

	public void LessSpawn() {
		Difficulty.enemySpawnSpeedGlobal -= 0.05f;
	}

	public void VolumeDown() {
		SoundController.singletonInstance.DecreaseMusic();
	}

	public void VolumeUp() {
		SoundController.singletonInstance.IncreaseMusic();
	}

	/// <summary>
	/// 0, 1 and 2 map to newbie, normal and lunatic; other values keep the current mode but still
	/// refresh scores, levels and the screen. The leaderboard button appears only on lunatic.
	/// </summary>
	public void SetDifficulty(int i) {
		if(i == 0) {
			GameSettings.difficultyMode = DifficultyMode.newbie;
		}
		if(i == 1) {
			GameSettings.difficultyMode = DifficultyMode.normal;
		}
		if(i ==2) {
			GameSettings.difficultyMode = DifficultyMode.lunatic;
		}
		Highscores.singletonInstance.AddToList ();
		LevelSelectionController.singletonInstance.UpdateAll();
		StartSelection();
		if(GameSettings.difficultyMode == DifficultyMode.lunatic) {			
			displayLeaderboardButton.SetActive(true);
		}else {
			displayLeaderboardButton.SetActive(false);
		}
	}


	public void NextLevel() {
		// Selects the following level index, then restarts the player for it.
		LevelSelectionController.singletonInstance.ButtonPressed(LevelSelectionController.level + 1);
		PlayerController.singletonInstance.Restart ();
	}

	public void RateMe() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.supercolorrun");
	}
	public void LikeMe() {
		Application.OpenURL("fb://page/100000000000000");
	}
	public void Quit() {
		Application.Quit();
	}
}
