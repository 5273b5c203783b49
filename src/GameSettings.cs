/*
 * Holds the game's tunables, mostly as statics, so level selection and gameplay code can read and
 * write them without an instance. The one scene instance copies its Inspector emission colors into
 * static fields on Awake. It also counts deaths to pace ads and resets the per-run speed modifiers
 * when a game starts.
 */
using UnityEngine;



public class GameSettings : MonoBehaviour {

    public static GameSettings _instance;
    public static GameSettings singletonInstance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<GameSettings>();
			
			return _instance;
		}
	}

	void Awake () {
		// Only the first instance claims the singleton and publishes its colors; a later copy
		// leaves the existing statics untouched.
		if (_instance == null) {
			_instance = this;
            PreLaunchGame();
		}
	}

	//-------------------------------
    //effects
    public static bool hasMixedColorSwitcher;
    public static bool hasPace;
    public static bool hasDoublePace;
    public static bool hasLightFlashes;
    public static bool hasCurrency;

    public Color blueEmissionColor;
    public Color redEmissionColor;
    public Color CyanEmissionColor;
    public Color YellowEmissionColor;
    public Color BlackEmissionColor;

    public static Color bColor;
    public static Color rColor;
    public static Color cColor;
    public static Color yColor;
    public static Color blColor;

    //actual colors
    public Color red;
    public Color blue;
    public Color cyan;
    public Color yellow;
    public Color black;

    public Color redOrange;
    public Color bluePurple;
    //------------------

    //game modes

    //legacy
    public static int numOfColors = 2;
    public static ControlType controlType = ControlType.dual;
    public static SpawnType spawnType = SpawnType.mixed;
    public static int numOfScreens = 1;
    public static ScreenStyle screenStyle = ScreenStyle.both;

    public static bool hasLong = true;
    public static float speedMulti = 1;
    public static float spawnMulti = 1;
    public static float scoreMulti = 1;
    //---------




    public static float inGameSpeedMod= 1;
    public static float inGameSpeedModLeft= 1;
    public bool isMainMenu;


    public static float colorSwitchSpacing = 3f;
    public static DifficultyMode difficultyMode = DifficultyMode.lunatic;

    public static int countBeforeNewDiff = 10;

    public static bool hasConfusingColors;

    public static int deathCount=0;

    public static float timer;

    public void AddDeathCount() {
        deathCount++;

        // Every third death in a session shows one ad. Random.Range(0, 2) returns 0 or 1, so an
        // AdMob interstitial and an unrewarded Unity video are equally likely, and the counter
        // then restarts at zero.
        if (deathCount>=3) {
            if (Random.Range(0, 2) == 0) {

                AdController.singletonInstance.ShowAdmobFullScreenAd();
            }
            else {
                AdController.singletonInstance.ShowUnityVideoAd(false);
            }
           
            deathCount = 0;
        }
        // Apart from the session counter, a saved total grows by one on every death and is never
        // reset here.
        int deathCt = PlayerPrefs.GetInt("deathcount");

        PlayerPrefs.SetInt("deathcount", ++deathCt);
    }


	public void PreLaunchGame () {
        //set effects
        bColor= blueEmissionColor;
        rColor = redEmissionColor;
        cColor = CyanEmissionColor;
        yColor = YellowEmissionColor;
        blColor = BlackEmissionColor;

        // Scenes not marked as the main menu start directly in the in-game state.
        if (!isMainMenu) {
            MenuScript.currentScene = CurrentScene.inGame;
        }
	}

    public void StartGame() {


        // Both speed modifiers go back to 1 so a new run does not inherit the previous run's pace.
        inGameSpeedMod = 1;
        inGameSpeedModLeft = 1;

        SoundController.singletonInstance.HandleInGameMusic(true);

        MenuScript.currentScene = CurrentScene.inGame;
        Spawner.singletonInstance.StartSpawner();
    }


}
