/*
 * Controls the music and the energy sound and keeps mute state and music volume in PlayerPrefs. On
 * enable it restores the saved mute flag and volume, updates the mute label and loads the current
 * level's track when in a game. isMute is static and shared; the mute toggle saves it and the
 * volume buttons save the volume under "m".
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour
{
    public static SoundController _instance;

    public AudioSource inGameMusic;

    public GameObject energySound;

    public AudioClip[] audios;

    public static bool isMute;

    public Text textMute;

    public void PlayEnergySound()
    {
        energySound.SetActive(true);
    }

	/// <summary>
	/// An absent volume key leaves the source's own volume in place.
	/// </summary>
	void OnEnable()
	{   
	    isMute = GetMuteState();	     
		UpdateMute();

        //get volume from prefs
        if (PlayerPrefs.HasKey("m"))
        {
            inGameMusic.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("m");
        }

        if(MenuScript.currentScene == CurrentScene.inGame)
        {
        	//set song here
        	SetInGameMusic();
        }

        HandleInGameMusic(false);

	}

	/// <summary>
	/// The clip is indexed by level, so audios needs an entry for each level; when muted the clip
	/// is only stored, otherwise the music object is toggled off and on again.
	/// </summary>
	public void SetInGameMusic()
	{
		inGameMusic.clip = audios[LevelSelectionController.level];
		if(isMute)
			return;

	    inGameMusic.gameObject.SetActive(false);
	    inGameMusic.gameObject.SetActive(true);
	}

	/// <summary>
	/// Muting forces the state to false; the result is only printed.
	/// </summary>
	public void HandleInGameMusic(bool state)
	{
        if(isMute == true)
            state = false;

		print("s" + state);
	}

	/// <summary>
	/// Saves 1 for muted and 0 for unmuted, the values GetMuteState reads back.
	/// </summary>
	public void ToggleSound()
	{
	    isMute = !isMute;	     
		UpdateMute();
		
		int state = 0;
		if(isMute == true)
			state = 1;

		PlayerPrefs.SetInt(Property.prefAudio,state);
	}

	public void UpdateMute()
	{
	    if(isMute == true)
	    {
	    	textMute.text = "SOUND: OFF";
	    }
	    else
	        textMute.text = "SOUND: ON";


		HandleInGameMusic(isMute);
	}

	/// <summary>
	/// Any non-zero value means muted; with no saved key GetInt returns 0, so sound starts on.
	/// </summary>
	public bool GetMuteState()
	{
		bool state = false;

		if(PlayerPrefs.GetInt(Property.prefAudio) == 0)
		{
			state = false;
		}
		else
		{
			state = true;
		}
	
		return state;
	}

    /// <summary>
    /// Each press adds 0.1 to the volume and saves the new value.
    /// </summary>
    public void IncreaseMusic()
    {
        inGameMusic.GetComponent<AudioSource>().volume += 0.1f;
        //update in settings
        PlayerPrefs.SetFloat("m",inGameMusic.GetComponent<AudioSource>().volume);
    }

    public void DecreaseMusic()
    {
        inGameMusic.GetComponent<AudioSource>().volume -= 0.1f;     
        //update in settings
        PlayerPrefs.SetFloat("m",inGameMusic.GetComponent<AudioSource>().volume);
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public static SoundController singletonInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SoundController>();
            }
            return _instance;
        }
    }
}
