/*
 * Builds the level-select buttons and turns a pressed level into game settings before play starts.
 * Unlock state is not read from storage: LoadLevelInfo derives it from the highscore list, where
 * 100 or more on one level opens the next. EditLevelInfo then writes percentages and "(Locked)"
 * labels onto the buttons. ButtonPressed fills the static GameSettings and Difficulty values for
 * the chosen level, scales them by difficulty mode, and hands off to the player, menu and sound
 * singletons, while UnlockLevel uses the stored level index to open the next level and grant score
 * achievements.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelSelectionController : MonoBehaviour {
    public static LevelSelectionController _instance = null;
    public static LevelSelectionController singletonInstance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<LevelSelectionController>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Only the first instance registers itself; the lazy getter above falls back to a scene
    /// search.
    /// </summary>
    void Awake() {
        if (_instance == null) {
            _instance = this;
        }
    }

    public GameObject prefabButton;
    public Transform buttonContainer;

    public List<Button> listButtonLevel;

    public ScrollRect scrollRect;

    /// <summary>
    /// Every loop here walks 0 to numberOfLevels - 1, so the highscore list and the unlock list
    /// need at least that many entries, and at least one.
    /// </summary>
    public int numberOfLevels = 10;
    public List<bool> listLevelUnlockState = new List<bool>();

    public string stringSeperator = "++";

    /// <summary>
    /// Zero-based: 0 is the level shown as "LEVEL 1".
    /// </summary>
    public static int level;//the variable that signifries which level the player is in
    void Start() {

        LoadLevelInfo();

        GenerateLevelButtons();

        LoadLevelInfo();
        // EditLevelInfo indexes both listButtonLevel and listLevelUnlockState, so it needs the
        // buttons generated and the unlock list loaded first.
        EditLevelInfo();
    }

    public void UpdateAll() {
        LoadLevelInfo();
        EditLevelInfo();
    }

    public void GenerateLevelButtons() {

        // The template is deactivated first, so each clone starts inactive and is shown only after
        // its id and texts are filled in.
        prefabButton.SetActive(false);
        for (int i = 0; i < numberOfLevels; i++) {
            GameObject button = Instantiate(prefabButton);
            button.transform.SetParent(buttonContainer);

            button.name = "LEVEL " + (i + 1);
            button.GetComponent<ButtonInfo>().id = i;
            button.GetComponent<ButtonInfo>().text.text = button.name;
            button.GetComponent<ButtonInfo>().textPercent.text = Highscores.singletonInstance.GetListToUse()[i].ToString("F2") + "%";
            // Reset after parenting, because SetParent keeps the world transform and can leave the
            // UI clone at a different scale.
            button.transform.localScale = Vector3.one;


            // Appended without clearing, so button i sits at index i only when this runs once.
            listButtonLevel.Add(button.GetComponent<Button>());
            button.SetActive(true);
        }
    }

    public void EditLevelInfo() {
        for (int i = 0; i < numberOfLevels; i++) {

            // Checked for each level, so a null list skips every label update instead of throwing.
            if (Highscores.singletonInstance.GetListToUse() != null) {
                // "F2" gives two decimals, so a score of 87.5 shows as "87.50%".
                listButtonLevel[i].GetComponent<ButtonInfo>().textPercent.text = Highscores.singletonInstance.GetListToUse()[i].ToString("F2") + "%";
                listButtonLevel[i].GetComponent<ButtonInfo>().text.text = "Level " + (i + 1);

                // A locked level keeps its percentage but gets " (Locked)" appended to "Level n".
                if (!listLevelUnlockState[i]) {
                    listButtonLevel[i].GetComponent<ButtonInfo>().text.text += " (Locked)";
                }
            }

        }
    }
    public void LoadLevelInfo() {

        // Rebuilt from scratch on each call, so every level starts locked.
        listLevelUnlockState.Clear();
        for (int i = 0; i < numberOfLevels; i++) {
            listLevelUnlockState.Add(false);

        }

        //the first level will always be unlocked
        listLevelUnlockState[0] = true;

        for (int i = 0; i < numberOfLevels; i++) {//loop through all the levels
            // The last level has no next level to open, so its score is not checked.
            if (i != numberOfLevels - 1) {//make sure it doesnt go over the list

                // Each unlock depends only on the score of the level just before it. For example,
                // scores of 100 and 40 on levels 1 and 2 open level 2 and keep level 3 locked.
                if (Highscores.singletonInstance.GetListToUse()[i] >= 100) {
                    listLevelUnlockState[i + 1] = true;
                }
                else {
                    listLevelUnlockState[i + 1] = false;
                }
            }
        }


    }

    public void SaveLevelInfo() {
        // Writes one entry per level, each followed by the separator; three levels that are
        // unlocked, unlocked and locked give "true++true++false++".
        string newString = string.Empty;
        for (int i = 0; i < numberOfLevels; i++) {
            if (listLevelUnlockState[i]) {
                newString += "true";
            }
            else {
                newString += "false";
            }
            newString += stringSeperator;
        }
        PlayerPrefs.SetString("a", newString);
    }


    public void UnlockLevel() {

        // Finishing the last level opens nothing and grants none of the achievements below.
        if (level + 1 != numberOfLevels) {
            // The banners appear only the first time the next level opens.
            if (!listLevelUnlockState[level + 1]) {
                // level is zero-based, so the next level's number is level + 2; finishing index 0
                // announces "LEVEL 2 UNLOCKED!!".
                MenuScript.singletonInstance.textLevelUnlocked.text = "LEVEL " + (level + 2) + " UNLOCKED!!";
                MenuScript.singletonInstance.textLevelUnlocked.gameObject.SetActive(true);

                MenuScript.singletonInstance.textLevelUnlockedInGame.text = "LEVEL " + (level + 2) + " UNLOCKED!!";
                MenuScript.singletonInstance.textLevelUnlockedInGame.gameObject.SetActive(true);

            }
            listLevelUnlockState[level + 1] = true;
            SaveLevelInfo();


            // Each threshold is checked separately, so a score of 200 grants achievements 0, 1 and
            // 2 in one call.
            if (Highscores.singletonInstance.score >= 100) {
                PlayGameServiceController.singletonInstance.UnlockAchievement(0);
            }

            if (Highscores.singletonInstance.score >= 150) {
                PlayGameServiceController.singletonInstance.UnlockAchievement(1);
            }

            if (Highscores.singletonInstance.score >= 200) {
                PlayGameServiceController.singletonInstance.UnlockAchievement(2);
            }

            if (Highscores.singletonInstance.score >= 500) {
                PlayGameServiceController.singletonInstance.UnlockAchievement(3);
            }


            // Index 8 is the ninth level, the only one with its own achievement here.
            if (level == 8) {
                PlayGameServiceController.singletonInstance.UnlockAchievement(9);
            }
        }
    }




    //so what it does is according to the buttonpressed it will load  the game metic and the curret level your are in \
    //it set the necessary variable according to the button pressed
    //the level meaning what type of game the player is playing

    public void ButtonPressed(int id) {

        // A locked level ignores the press and nothing changes; an id outside the unlock list
        // throws here before any setting is touched.
        if (!listLevelUnlockState[id]) {
            return;
        }

        // Every level plays on both screens except the first, whose case switches it to the right
        // screen.
        GameSettings.screenStyle = ScreenStyle.both;
        // Each case sets the same colors, speed, spawn and five flags, so nothing carries over
        // from the level played before.
        switch (id) {
            case 0://level 1
                GameSettings.numOfColors = 2;
                GameSettings.screenStyle = ScreenStyle.right;
                GameSettings.speedMulti = 1;
                Difficulty.enemySpawnSpeedGlobal = 1;//1

                GameSettings.hasMixedColorSwitcher = false;
                GameSettings.hasPace = false;
                GameSettings.hasDoublePace = false;
                GameSettings.hasConfusingColors = false;
                GameSettings.hasLightFlashes = false;
                break;
            case 1://level 2

                GameSettings.numOfColors = 2;
                GameSettings.speedMulti = 1;//1
                Difficulty.enemySpawnSpeedGlobal = 1;//1

                GameSettings.hasMixedColorSwitcher = false;
                GameSettings.hasPace = false;
                GameSettings.hasDoublePace = false;
                GameSettings.hasConfusingColors = false;
                GameSettings.hasLightFlashes = false;
                break;
            case 2://level 3

                GameSettings.numOfColors = 2;
                GameSettings.speedMulti = 1;//1
                Difficulty.enemySpawnSpeedGlobal = 1.2f;//1.2

                GameSettings.hasMixedColorSwitcher = false;
                GameSettings.hasPace = true;
                GameSettings.hasDoublePace = false;
                GameSettings.hasConfusingColors = false;
                GameSettings.hasLightFlashes = true;
                break;
            case 3://level 4

                GameSettings.numOfColors = 3;
                GameSettings.speedMulti = 0.7f;//0.7
                Difficulty.enemySpawnSpeedGlobal = 1.2f;//1.2

                GameSettings.hasMixedColorSwitcher = false;
                GameSettings.hasPace = true;
                GameSettings.hasDoublePace = true;
                GameSettings.hasConfusingColors = false;
                GameSettings.hasLightFlashes = false;
                break;
            case 4://level 5

                GameSettings.numOfColors = 3;
                GameSettings.speedMulti = 1;//1
                Difficulty.enemySpawnSpeedGlobal = 1.3f;//1.3

                GameSettings.hasMixedColorSwitcher = false;
                GameSettings.hasPace = true;
                GameSettings.hasDoublePace = false;
                GameSettings.hasConfusingColors = false;
                GameSettings.hasLightFlashes = false;
                break;

            case 5://level 6

                GameSettings.numOfColors = 2;
                GameSettings.speedMulti = 0.7f;//0.7
                Difficulty.enemySpawnSpeedGlobal = 1.3f;//1.3

                GameSettings.hasMixedColorSwitcher = false;
                GameSettings.hasPace = true;
                GameSettings.hasDoublePace = true;
                GameSettings.hasConfusingColors = true;
                GameSettings.hasLightFlashes = false;
                break;

            case 6://level 7

                GameSettings.numOfColors = 4;
                GameSettings.speedMulti = 1;//1
                Difficulty.enemySpawnSpeedGlobal = 1.5f;//1.5

                GameSettings.hasMixedColorSwitcher = false;
                GameSettings.hasPace = false;
                GameSettings.hasDoublePace = false;
                GameSettings.hasConfusingColors = false;
                GameSettings.hasLightFlashes = false;
                break;

            case 7://level 8
                GameSettings.numOfColors = 5;
                GameSettings.speedMulti = 0.8f;//0.8
                Difficulty.enemySpawnSpeedGlobal = 1.2f;//1.2

                GameSettings.hasMixedColorSwitcher = true;
                GameSettings.hasPace = true;
                GameSettings.hasDoublePace = true;
                GameSettings.hasConfusingColors = false;
                GameSettings.hasLightFlashes = true;
                break;

            case 8:
                GameSettings.numOfColors = 6;
                GameSettings.speedMulti = 1;//1
                Difficulty.enemySpawnSpeedGlobal = 1.2f;//1.2

                GameSettings.hasMixedColorSwitcher = true;
                GameSettings.hasPace = true;
                GameSettings.hasDoublePace = true;
                GameSettings.hasConfusingColors = false;
                GameSettings.hasLightFlashes = true;
                break;
            case 9:
                GameSettings.numOfColors = 7;
                GameSettings.speedMulti = 1.1f;//1.1
                Difficulty.enemySpawnSpeedGlobal = 1.3f;//1.3

                GameSettings.hasMixedColorSwitcher = true;
                GameSettings.hasPace = true;
                GameSettings.hasDoublePace = true;
                GameSettings.hasConfusingColors = false;
                GameSettings.hasLightFlashes = true;
                break;
        }


        //confusing colors setup
        if (GameSettings.hasConfusingColors) {
            // Confusing colors force seven colors whatever the case chose; only level 6 turns it
            // on, raising its 2 colors to 7.
            GameSettings.numOfColors = 7;
        }

        //score having shit
        if (id == 0) {
            // Level 1 scores triple; every other level scores normally.
            GameSettings.scoreMulti = 3f;

        }
        else {
            GameSettings.scoreMulti = 1f;
        }

        if (id == 0 || id == 1) {
            // Long pieces are off for the first two levels and on from level 3.
            GameSettings.hasLong = false;
        }
        else {
            GameSettings.hasLong = true;
        }

        // Stored as a static so UnlockLevel can later tell which level was played.
        level = id;
        PlayerController.singletonInstance.SetColorForCharacters();

        // Must run after the switch because it multiplies the speeds the case just set; each press
        // rewrites them first, so the scaling does not compound across presses.
        SetDifficultyMode();

        PlayerController.singletonInstance.ResetValues();//with the type of game set up reset the values

        MenuScript.singletonInstance.StartGame();

        //sound shit below
        SoundController.singletonInstance.SetInGameMusic();

    }

    //this is what happens when the mode is changed
    public void SetDifficultyMode() {
        // Newbie halves both speeds, turning level 4's speed 0.7 and spawn 1.2 into 0.35 and 0.6,
        // and sets countBeforeNewDiff to 20 and spacing to 5.
        if (GameSettings.difficultyMode == DifficultyMode.newbie) {
            GameSettings.countBeforeNewDiff = 20;
            GameSettings.speedMulti *= .5f;
            Difficulty.enemySpawnSpeedGlobal *= .5f;
            GameSettings.colorSwitchSpacing = 5f;
        }

        // Normal scales both speeds by 0.8, so a spawn speed of 1.2 becomes 0.96.
        if (GameSettings.difficultyMode == DifficultyMode.normal) {
            GameSettings.countBeforeNewDiff = 15;
            GameSettings.speedMulti *= .8f;
            Difficulty.enemySpawnSpeedGlobal *= .8f;
            GameSettings.colorSwitchSpacing = 3f;
        }

        // Lunatic keeps the level's speeds unchanged and only tightens the count and the spacing.
        if (GameSettings.difficultyMode == DifficultyMode.lunatic) {
            GameSettings.countBeforeNewDiff = 10;
            GameSettings.colorSwitchSpacing = 2f;
        }
    }




}
