/*
 * Drives the two player pieces, a left one held to negative x and a right one held to positive x.
 * Each frame it tints both particle systems from the player colors, then, unless the scene is dead
 * or the main menu, moves the pieces from touch input and then from the keyboard, whose clamp runs
 * last. Team colors come from a team type fetched from Spawner and are applied to each player, its
 * background and its sprite. ResetValues restores the static time, pace, difficulty and
 * achievement counters before a round, and Restart reloads the game scene after it.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Holds whichever background the latest AssignSingleTeam call picked.
    /// </summary>
    GameObject	    background;
    public GameObject	    backgroundLeft;
    public GameObject	    backgroundRight;

    public static PlayerController	_instance;
	
	public TeamType teamTypeLeft;

	public TeamType teamTypeRight = TeamType.cyan;

    public Transform playerLeft;
    public Transform playerRight;

	public Rigidbody playerRightRb;
	public Rigidbody playerLeftRb;

  	public Material playerLeftMat;
    public Material playerRightMat;

   	public float startX = 1f;	

    public float moveSpeed = 3f;

    /// <summary>
    /// Allowed distance from the center: the left player stays in [-2.5, -0.8] and the right one in
    /// [0.8, 2.5].
    /// </summary>
    float xMax = 2.5f;
    float xMin = 0.8f;

    Vector3 mousePosition;

    public ParticleSystem leftParticle;
    public ParticleSystem rightParticle;

	public SpriteRenderer playerLeftSpriteRend;
	public SpriteRenderer playerRightSpriteRend;

	public static PlayerController singletonInstance
	{
		get{
			if (_instance == null)
			{
				_instance = FindObjectOfType<PlayerController>();
			}
			return _instance;
		}
	}
    // Start is called before the first frame update

    void Start()
    {
    	// With startX of 1 the players start at -1 and 1, inside both ranges.
    	SetStartPosition();
    	 SetColorForCharacters();
    }

	/// <summary>
	/// One team type is fetched and given to both players, whichever branch runs.
	/// </summary>
	public void SetColorForCharacters()
	{

		TeamType teamType;
		if(GameSettings.hasMixedColorSwitcher)
		{
			teamType = Spawner.singletonInstance.GetTeamType();
			AssignSingleTeam(teamType, playerLeft.gameObject);

		}else
		{
			teamType = Spawner.singletonInstance.GetTeamType();
			AssignSingleTeam(teamType, playerLeft.gameObject);
		}
		 AssignSingleTeam(teamType, playerRight.gameObject);
	}

	void Update(){

		// The particles take each player's color at 0.3 alpha; this runs before the scene check,
		// so it also happens in menus and after death.
		Color leftColor = 	playerLeft.GetComponent<Renderer>().material.color;
		Color rightColor = 	playerRight.GetComponent<Renderer>().material.color;

		leftColor = new Color(leftColor.r, leftColor.g,leftColor.b,0.3f);
		rightColor = new Color(rightColor.r, rightColor.g, rightColor.b,0.3f);
		leftParticle.startColor =leftColor;
		rightParticle.startColor =rightColor;
		if(MenuScript.currentScene == CurrentScene.dead || MenuScript.currentScene == CurrentScene.mainMenu)
			return;

        	MouseController();
        	PcController();

	}

    /// <summary>
    /// Arrow keys move the right player and A/D the left, at moveSpeed units per second, then both
    /// are clamped; a left player pushed to -0.7 ends at -0.8.
    /// </summary>
    public void PcController()
	{
        if(Input.GetKey(KeyCode.RightArrow))
        {
            playerRight.transform.position += new Vector3(moveSpeed*Time.deltaTime, 0,0);
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            playerRight.transform.position -= new Vector3(moveSpeed*Time.deltaTime, 0, 0);
        }

        if (Input.GetKey(KeyCode.D))
        {
            playerLeft.transform.position += new Vector3(moveSpeed*Time.deltaTime, 0, 0);
        }
        if (Input.GetKey(KeyCode.A))
        {
            playerLeft.transform.position -= new Vector3(moveSpeed*Time.deltaTime, 0, 0);
        }

        Vector3 temp = playerLeft.position;

        if(temp.x <= -xMax)
        	temp.x = -xMax;
        if(temp.x >= -xMin)
        	temp.x = -xMin;

        playerLeft.transform.position = temp;

        temp = playerRight.position;
        if (temp.x <= xMin)
        	temp.x = xMin;
        if (temp.x >= xMax)
        	temp.x = xMax;
        playerRight.transform.position = temp;
    }

    /// <summary>
    /// Each moving or stationary touch is turned into a world point on the right player's row at z
    /// 0; touches between -0.5 and 0.5 move nobody.
    /// </summary>
    public void MouseController()
	{
	    for (var i = 0; i < Input.touchCount; ++i) {
	        if (Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Stationary)
	        {
	            // The screen has been touched so store the touch.
	            mousePosition = Input.GetTouch(i).position;

                mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);

	            mousePosition.y = playerRight.position.y;
	            mousePosition.z = 0;
	            
	            if(mousePosition.x <= -0.5f)
	            {

	            	// Past -2 the point is pushed 0.1 farther out before the clamp, so -2.45
	            	// becomes -2.55 and is then held at -2.5.
	            	if(mousePosition.x <= -2)
	            	{
	            		mousePosition.x -=0.1f;
	            	}

	                if(mousePosition.x <= -xMax)
	                	mousePosition.x = -xMax;

						        if(mousePosition.x >= -xMin)
	                	mousePosition.x = -xMin;

			        playerLeft.position = mousePosition;
			    }

	            if(mousePosition.x >= 0.5f)
	            {

	            		if(mousePosition.x >= 2)
		            	{
		            		mousePosition.x +=0.1f;
		            	}

		                if(mousePosition.x <= xMin)
		                	mousePosition.x = xMin;
						        if(mousePosition.x >= xMax)
	                	mousePosition.x = xMax;

						playerRight.position = mousePosition;
				        // In this mode the left player mirrors the right one; as the right x is
				        // already within [0.8, 2.5], the mirrored x lands inside the left range,
				        // so 1.7 places the left player at -1.7.
				        if(GameSettings.controlType == ControlType.oppDual)
				        {
				        		mousePosition.x = -mousePosition.x;
				        		playerLeft.position = mousePosition;
				        }

	        	}
	        }
    	}
	}

    /// <summary>
    /// The static values are reset before the scene loads.
    /// </summary>
    public void Restart()
    {
        ResetValues();
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene1");
    }

    /// <summary>
    /// Puts the static game state back to round-start values; enemy speed becomes 7 times the speed
    /// multiplier, so a multiplier of 1.5 gives 10.5.
    /// </summary>
    public void ResetValues()
	{
		//start initial time scale:
		Time.timeScale = 1f;
		//reset pace mod
		GameSettings.inGameSpeedMod = 1f;
		GameSettings.inGameSpeedModLeft = 1f;

		//base the enemy movement speed - still determined in an enemy controller class 
		// to allow for singular level variations:
        Difficulty.enemyMoveSpeed = 7.0f * GameSettings.speedMulti;

        // A global spawn factor of 1.5 gives 0.75 / 1.5 = 0.5.
        Difficulty.enemySpawnSpeed = 0.75f / Difficulty.enemySpawnSpeedGlobal;

		//coin stuff
        AchievementRequirements.coinThisRound = 0;
		AchievementRequirements.coinWasMissed = false;
		//piece
        AchievementRequirements.pieceThisRound = 0;
		AchievementRequirements.pieceWasMissed = false;
    }
    public void SetStartPosition()
	{
	    playerLeft.transform.position = new Vector3(-startX, playerLeft.transform.position.y, 0);
        playerRight.transform.position = new Vector3(startX, playerLeft.transform.position.y, 0);

	}

	/// <summary>
	/// Records the team for whichever player is given, colors that player and its background from
	/// the GameSettings palette, and copies the result to the player's sprite; a team type not
	/// listed leaves the colors as they were.
	/// </summary>
	public void AssignSingleTeam(TeamType teamType, GameObject playerToAssign)
	{
		bool isRight = false;

		bool isLeft = false;
		if(playerToAssign == playerLeft.gameObject)
		{
			teamTypeLeft = teamType;
			isLeft = true;

			background = backgroundLeft;
		}
		if(playerToAssign == playerRight.gameObject)
		{
			teamTypeRight = teamType;
			isRight = true;
			background = backgroundRight;
		}
		if(teamType == TeamType.red)
		{
			playerToAssign.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.red;
			background.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.red;
		}
		
		if(teamType == TeamType.blue)
		{
			playerToAssign.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.blue;
			background.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.blue;
		}

		if(teamType == TeamType.cyan)
		{
			playerToAssign.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.cyan;
			background.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.cyan;
		}

		if(teamType == TeamType.yellow)
		{
			playerToAssign.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.yellow;
			background.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.yellow;
		}

		if(teamType == TeamType.black)
		{
			playerToAssign.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.black;
			background.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.black;
		}

		if(teamType == TeamType.redOrange)
		{
			playerToAssign.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.redOrange;
			background.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.redOrange;
		}

		if(teamType == TeamType.bluePurple)
		{
			playerToAssign.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.bluePurple;
			background.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.bluePurple;
		}

		// The background keeps its hue at 0.1 alpha.
		background.GetComponent<Renderer>().material.color = new Color(background.GetComponent<Renderer>().material.color.r, background.GetComponent<Renderer>().material.color.g, background.GetComponent<Renderer>().material.color.b, 0.1f);
		
		playerToAssign.GetComponent<PlayerInfo>().mySprite.color = playerToAssign.GetComponent<Renderer>().material.color;
	}

	/// <summary>
	/// The first instance to wake keeps the static reference.
	/// </summary>
	void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
		}
	}

}
