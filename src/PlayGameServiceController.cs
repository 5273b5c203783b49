/*
 * Connects the game to the Prime31 Play Games plugin for sign-in, leaderboards and achievements.
 * Start initialises the plugin, requests sign-in and loads saved unlock flags from PlayerPrefs.
 * UnlockAchievement records and saves a flag locally before it tries the service, so unlocks made
 * while signed out are kept. Update replays every stored unlock once after sign-in, on the
 * level-selection screen. Indexes 0–9 select leaderboard and achievement ids, and leaderboard
 * indexes match level numbers.
 */
using UnityEngine;
using Prime31;
using UnityEngine.UI;

public class PlayGameServiceController : MonoBehaviour {

	public static PlayGameServiceController _instance;
	public Text textSignInButton;
	/// <summary>
	/// Sized outside this code. Every index used by UnlockAchievement, and every entry in the saved
	/// string, must fall within it.
	/// </summary>
	public bool [] hasBeenUnlocked;
	public bool syncedAchievements = false;
	/// <summary>
	/// Set only by CheckAchievements and never cleared here, so the replay happens once per
	/// component.
	/// </summary>
	public bool hasChecked = false;

	public static PlayGameServiceController singletonInstance {
		get {
			if(_instance == null)
				_instance = FindObjectOfType(typeof(PlayGameServiceController)) as PlayGameServiceController;
			return _instance;
		}
	}

	void Awake(){

		if(_instance == null)
			_instance = this;
	}

	void Update() {
		if(MenuScript.currentScene == CurrentScene.levelSelection) {
			if(PlayGameServices.isSignedIn() && hasChecked == false) {
				CheckAchievements ();
			}
		}
	}

	// Use this for initialization
	void Start () {
		// Loading local flags does not depend on sign-in succeeding.
		PlayGameServices.init("YOUR_PLAY_GAMES_APP_ID",false,true,true);
		Authenticate ();
		LoadAchievementsData ();
	}

	public void SignButtonPressed() {
		if(PlayGameServices.isSignedIn() == true) {
			PlayGameServices.signOut();
		}else {
			PlayGameServices.authenticate();
		}
	}

	public void Authenticate() {
		if(PlayGameServices.isSignedIn () == false) {
			PlayGameServices.authenticate();
		}
	}
	public void SignOut() {
		PlayGameServices.signOut();
	}

	/// <summary>
	/// Each Show method shows only if isSignedIn reports true right after Authenticate. Otherwise
	/// the press only requests sign-in.
	/// </summary>
	public void ShowAllLeaderboard() {
		if(PlayGameServices.isSignedIn() == false) {
			Authenticate();
		}
		if(PlayGameServices.isSignedIn() == true) {
			PlayGameServices.showLeaderboards();
		}
	}

	public void ShowALeaderboard() {
		if(PlayGameServices.isSignedIn() == false) {
			Authenticate();
		}

		if(PlayGameServices.isSignedIn() == true) {
			PlayGameServices.showLeaderboard(GetLeaderboardId(LevelSelectionController.level));
		}
	}

	public void ShowASpecificLeaderboard(int i) {
		if(PlayGameServices.isSignedIn() == false) {
			Authenticate();
		}
		
		if(PlayGameServices.isSignedIn() == true) {
			PlayGameServices.showLeaderboard(GetLeaderboardId(i));
		}
	}

	/// <summary>
	/// Maps indexes 0–9 to ids; any other index returns string.Empty.
	/// </summary>
	public string GetLeaderboardId(int i) {
		string id = string.Empty;
		if(i == 0) {id = "YOUR_LEADERBOARD_ID_0";}
		if(i == 1) {id = "YOUR_LEADERBOARD_ID_1";}
		if(i == 2) {id = "YOUR_LEADERBOARD_ID_2";}
		if(i == 3) {id = "YOUR_LEADERBOARD_ID_3";}
		if(i == 4) {id = "YOUR_LEADERBOARD_ID_4";}
		if(i == 5) {id = "YOUR_LEADERBOARD_ID_5";}
		if(i == 6) {id = "YOUR_LEADERBOARD_ID_6";}
		if(i == 7) {id = "YOUR_LEADERBOARD_ID_7";}
		if(i == 8) {id = "YOUR_LEADERBOARD_ID_8";}
		if(i == 9) {id = "YOUR_LEADERBOARD_ID_9";}
		return id;
	}

	public void SubmitAllScores() {
		if(PlayGameServices.isSignedIn() == false) {
			return;
		}
		// Ten leaderboards, one per level score at indexes 0–9.
		for(int i = 0; i < 10; i ++) {
			SubmitScores(i, (long)Highscores.singletonInstance.levelScores[i]);
		}
	}

	public void SubmitScores(int i, long scoreToSubmit) {
		if(PlayGameServices.isSignedIn() == false) {
			return;
		}
		PlayGameServices.submitScore(GetLeaderboardId(i), scoreToSubmit, string.Empty);
	}


	public void ShowAchievements() {
		if(PlayGameServices.isSignedIn() == false) {
			Authenticate();
		}
		
		if(PlayGameServices.isSignedIn() == true) {
			PlayGameServices.showAchievements();
		}
	}

	/// <summary>
	/// Sends every stored unlock to the service, which covers ones earned while signed out.
	/// </summary>
	public void CheckAchievements() {
		if(PlayGameServices.isSignedIn()) {
			for(int i = 0; i < hasBeenUnlocked.Length; i ++) {
				if(hasBeenUnlocked[i]) {
					PlayGameServices.unlockAchievement(GetAchievementString(i), true);
				}
			}
			hasChecked = true;
		}
	}

	public void UnlockAchievement(int i) {
		// The flag is saved before the sign-in check, so it survives offline and is replayed
		// later.
		hasBeenUnlocked [i] = true;
		SaveAllAchievements ();
		if(PlayGameServices.isSignedIn()) {
			PlayGameServices.unlockAchievement(GetAchievementString(i), true);
		}
	}

	public string GetAchievementString(int i) {
		string a = string.Empty;
		if(i == 0) {a = "YOUR_ACHIEVEMENT_ID_0";}
		if(i == 1) {a = "YOUR_ACHIEVEMENT_ID_1";}
		if(i == 2) {a = "YOUR_ACHIEVEMENT_ID_2";}
		if(i == 3) {a = "YOUR_ACHIEVEMENT_ID_3";}
		if(i == 4) {a = "YOUR_ACHIEVEMENT_ID_4";}
		if(i == 5) {a = "YOUR_ACHIEVEMENT_ID_5";}
		if(i == 6) {a = "YOUR_ACHIEVEMENT_ID_6";}
		if(i == 7) {a = "YOUR_ACHIEVEMENT_ID_7";}
		if(i == 8) {a = "YOUR_ACHIEVEMENT_ID_8";}
		if(i == 9) {a = "YOUR_ACHIEVEMENT_ID_9";}
		return a;
	}
	
	/// <summary>
	/// Reads the "/"-separated flags written by SaveAllAchievements. Only "1" sets a flag, and
	/// flags already true are never cleared.
	/// </summary>
	public void LoadAchievementsData() {
		
		if(PlayerPrefs.HasKey(Property.prefAchieve)) {
			string data = PlayerPrefs.GetString(Property.prefAchieve);
			
			string [] arrayOfData = data.Split(new string[] { "/" }, System.StringSplitOptions.RemoveEmptyEntries);
			
			
			for(int i = 0; i < arrayOfData.Length; i ++) {
				if(arrayOfData[i] == "1") {
					hasBeenUnlocked[i] = true;
				}
			}
		}
	}
	
	/// <summary>
	/// For example, flags [true, false, true] are saved as "1/0/1", with no trailing separator.
	/// </summary>
	public void SaveAllAchievements() {
		string data = string.Empty;
		for(int i =0; i < hasBeenUnlocked.Length; i ++) {
			if(hasBeenUnlocked[i] == true) {
				data += "1";
			}else {
				data += "0";
			}
			if(i < hasBeenUnlocked.Length - 1) {
				data += "/";
			}
		}
		PlayerPrefs.SetString (Property.prefAchieve, data);
	}

}
