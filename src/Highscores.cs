/*
 * Keeps per-level best scores for three difficulty modes, each saved in PlayerPrefs as one
 * '#'-separated string under a key chosen by the current mode. The global
 * GameSettings.difficultyMode picks both the key and the in-memory list, so Awake switches that
 * mode to fill all three lists and then restores it. SetHighscore updates the current level's
 * entry for the current mode, saves the whole list and submits the new best.
 */
using System.Collections.Generic;
using UnityEngine;

public class Highscores : MonoBehaviour
{
    public static Highscores _instance;
    public float score;
    public float highscore;
    
    public List<float> levelScores;
    public List<float> levelScoresNewb;
    public List<float> levelScoresNormal;

	/// <summary>
	/// Runs FindObjectOfType on every access and overwrites whatever Awake stored.
	/// </summary>
	public static Highscores singletonInstance
    {
        get
        {
                _instance = FindObjectOfType<Highscores>();
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        // AddToList reads the mode globally, so the player's mode is saved here and restored after
        // the loop; without the restore the rest of the game would stay in lunatic.
        DifficultyMode currentMode = GameSettings.difficultyMode;

        //not the best practice, but works for now.
        for(int k =0; k<3;k++)
        {

        	if(k == 0)
        		GameSettings.difficultyMode = DifficultyMode.newbie;
		 	if(k == 1)
        		GameSettings.difficultyMode = DifficultyMode.normal;
		 	if(k == 2)
        		GameSettings.difficultyMode = DifficultyMode.lunatic;

			AddToList();
		}

		GameSettings.difficultyMode = currentMode;

    }

    /// <summary>
    /// Loads the current mode's saved scores into its list. When there is no key, it first saves
    /// one "0#" per level, so 3 levels give "0#0#0#".
    /// </summary>
    public void AddToList()
    {
    	string scores = string.Empty;

    	string prefToUse = GetPrefToUse();

    	List<float> listToUse = GetListToUse();

		if(PlayerPrefs.HasKey(prefToUse))
        {
        	scores = PlayerPrefs.GetString(prefToUse);
        }
        else
        {
        	for(int i =0; i<LevelSelectionController.singletonInstance.numberOfLevels;i++)
        	{
	        	scores = scores + "0";
	        	scores = scores + "#";	
        	}

        	PlayerPrefs.SetString(prefToUse,scores);
    	}

    	string delimiter = "#";
        // The trailing '#' leaves an empty last piece, which RemoveEmptyEntries drops, so "0#0#0#"
        // gives three entries.
        string[] scoreEntries = scores.Split(new string[] { delimiter }, System.StringSplitOptions.RemoveEmptyEntries);

		listToUse.Clear();
		for(int i = 0; i<scoreEntries.Length;i++)
	    {
	        listToUse.Add(float.Parse(scoreEntries[i]));
        }
		// A list saved before levels were added gets a zero for each new level.
		while(listToUse.Count < LevelSelectionController.singletonInstance.numberOfLevels)
			listToUse.Add(0);
    }

    /// <summary>
    /// Any mode not matched falls back to levelScores, the same list lunatic uses.
    /// </summary>
    public List<float> GetListToUse()
    {
		List<float> listToUse = levelScores;

    	if(GameSettings.difficultyMode == DifficultyMode.newbie)
    		listToUse = levelScoresNewb;
    	if(GameSettings.difficultyMode == DifficultyMode.normal)
    		listToUse = levelScoresNormal;
    	if(GameSettings.difficultyMode == DifficultyMode.lunatic)
    		listToUse = levelScores;

    	return listToUse;
    }
   /// <summary>
   /// Lunatic uses the base key with no suffix.
   /// </summary>
   public string GetPrefToUse()
    {
		string prefToUse = Property.prefScores;

    	if(GameSettings.difficultyMode == DifficultyMode.newbie)
    		prefToUse += "newb";
    	if(GameSettings.difficultyMode == DifficultyMode.normal)
    		prefToUse += "norm";
    	if(GameSettings.difficultyMode == DifficultyMode.lunatic)
    		prefToUse += "";

    	return prefToUse;
    }

    /// <summary>
    /// Writes only when the round beats the stored score for LevelSelectionController.level, which
    /// must be a valid index into the list AddToList filled.
    /// </summary>
    public void SetHighscore()
    {
		List<float> listToUse = GetListToUse();

		if (score > listToUse[LevelSelectionController.level])
		{
            listToUse[LevelSelectionController.level] = score;

			string scoreList = string.Empty;
            for(int i = 0; i<listToUse.Count;i++)
            {
                scoreList += listToUse[i];
                scoreList += "#";
            }
            PlayerPrefs.SetString(GetPrefToUse(),scoreList);
	        // The cast drops the fraction, so 87.6 is submitted as 87.
	        PlayGameServiceController.singletonInstance.SubmitScores(LevelSelectionController.level,(long)listToUse[LevelSelectionController.level]);
    	}
    }

}
