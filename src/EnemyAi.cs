/*
 * Drives one falling piece, which is an ordinary coloured piece, a coin or a colour switch, chosen
 * by aiType. Each frame Update moves it down its lane and retires it off screen; a colour switch
 * recolours a player. Six short side rays make two pieces in the same lane shrink each other out.
 * Both 3D and 2D trigger callbacks funnel into TriggerEnter, TriggerStay and TriggerExit. There, a
 * piece matching its lane player's team is consumed into score, a wrong one ends the round, and a
 * coin adds money. Dead deactivates the object rather than destroying it, and OnEnable turns
 * colObject back on so a reactivated piece starts with it enabled.
 */
using UnityEngine;
using System.Collections;

public class EnemyAi : MonoBehaviour {

	public AiType aiType;
	public TeamType teamType;
	public GameObject highlighter;
	///<summary>
	///the mesh part of the enemy gameobject
	///</summary>
	public GameObject model;
	public float startPosY ;
	public float spawnTime;
	public GameObject colObject;
	public float deathTime;

	void OnEnable() {
		if(colObject != null) {
			colObject.SetActive(true);
		}
	}

	/// <summary>
	/// Per-piece speed factor; Update's movement does not read it.
	/// </summary>
	public float mySpeedMod = 1;

	/// <summary>
	/// The side of the piece (x &lt; 0 left lane, x &gt; 0 right lane) picks which player, team and
	/// speed factor apply throughout this method; a piece at exactly x == 0 is never moved.
	/// </summary>
	void Update () {

		if(MenuScript.currentScene != CurrentScene.dead) {
			// Time scale is forced back to 1 on every frame of a live round.
			Time.timeScale = 1;
		}

		// A colour switch fires once the left player's height reaches the piece, whichever lane it
		// is in. It gives its teamType to that lane's player, may retime the game, shakes the
		// camera and removes itself.
		if(aiType == AiType.colorSwitch) {
			if(PlayerController.singletonInstance.playerLeft.position.y >= this.transform.position.y) {
				if(this.transform.position.x < 0) {
					PlayerController.singletonInstance.AssignSingleTeam(teamType, PlayerController.singletonInstance.playerLeft.gameObject);
					if(GameSettings.hasPace == true) {
						// The left lane retimes whenever pace is on; the right lane also needs
						// double pace. The bool tells LerpGameSpeed which lane called.
						JuiceEffects.singletonInstance.LerpGameSpeed(returnRandomFloat(), true);
					}
				}
				if(this.transform.position.x > 0) {	
					PlayerController.singletonInstance.AssignSingleTeam (teamType, PlayerController.singletonInstance.playerRight.gameObject);
					if(GameSettings.hasPace == true && GameSettings.hasDoublePace == true) {
						JuiceEffects.singletonInstance.LerpGameSpeed(returnRandomFloat(), false);
					}
				}
				JuiceEffects.singletonInstance.ShakeObject(JuiceEffects.singletonInstance.cam);
				Dead();
			}
		}


		if(this.transform.position.x > 0) {
			// Fall step per frame, e.g. 7 × 0.7 (Easy speedMulti) × 1 × 1/60 s ≈ 0.082 units, or
			// about 4.9 units per second.
			this.transform.position -= new Vector3(0, Difficulty.enemyMoveSpeed * GameSettings.speedMulti * GameSettings.inGameSpeedMod * Time.deltaTime, 0);
		}

		if(this.transform.position.x < 0) {
			this.transform.position -= new Vector3(0, Difficulty.enemyMoveSpeed * GameSettings.speedMulti * GameSettings.inGameSpeedModLeft * Time.deltaTime, 0);
		}

		// Once the bottom edge (y minus full height) reaches 0, colObject is switched off.
		if(this.transform.position.y - this.transform.localScale.y <= 0 && colObject != null) {
			colObject.SetActive (false);
		}

		// Below y = -6 the piece is off screen; a missed coin, or a missed piece of the lane's
		// colour (a caught one has no height left), spoils the no-miss achievements for this round.
		if(this.transform.position.y <= -6) {
			if(aiType == AiType.currency) {
				AchievementRequirements.coinWasMissed = true;
			}
			// A piece counts as missed only if it still has height and matches its lane player's
			// team at the moment it leaves.
			if(aiType == AiType.enemy && this.transform.localScale.y > 0) {
				if(this.transform.position.x < 0 && teamType == PlayerController.singletonInstance.teamTypeLeft) {
					AchievementRequirements.pieceWasMissed = true;
				}
				if(this.transform.position.x > 0 && teamType == PlayerController.singletonInstance.teamTypeRight) {
					AchievementRequirements.pieceWasMissed = true;
				}
			}
			Dead ();

		}

		if(aiType != AiType.colorSwitch) {
			// Three rays each way, at +0.5, 0 and −0.5 in height and 0.8 units long, look for
			// neighbouring "enemy" pieces. TurnOffHit decides which of the pair survives.
			RaycastHit hit;
			
			if (Physics.Raycast(transform.position + new Vector3(0, 0.5f, 0), Vector3.right, out hit, 0.8f)){
				if(hit.transform.tag == "enemy") {
					TurnOffHit(hit.transform.gameObject);
				}
			}
			
			if (Physics.Raycast(transform.position - new Vector3(0, 0.5f, 0), Vector3.right, out hit, 0.8f)){
				if(hit.transform.tag == "enemy") {
					TurnOffHit(hit.transform.gameObject);
				}
			}
			
			if (Physics.Raycast(transform.position, Vector3.right, out hit, 0.8f)){
				if(hit.transform.tag == "enemy") {
					TurnOffHit(hit.transform.gameObject);
				}
			}
			
			if (Physics.Raycast(transform.position + new Vector3(0, 0.5f, 0), Vector3.left, out hit, 0.8f)){
				if(hit.transform.tag == "enemy") {
					TurnOffHit(hit.transform.gameObject);
				}
			}
			
			if (Physics.Raycast(transform.position, Vector3.left, out hit,0.8f)){
				if(hit.transform.tag == "enemy") {
					TurnOffHit(hit.transform.gameObject);
				}
			}
			if (Physics.Raycast(transform.position - new Vector3(0, 0.5f, 0), Vector3.left, out hit, 0.8f)){
				if(hit.transform.tag == "enemy") {
					TurnOffHit(hit.transform.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so i is 0, 1 or 2. This gives 0.5, 0.75 or
	/// 1, each with chance 1/3.
	/// </summary>
	public float returnRandomFloat() {
		int i = Random.Range (0,3);
		float f = 0;
		if(i == 0) {
			f = 0.5f;
		}
		if(i == 1){
			f = 0.75f;
		}
		if(i == 2) {
			f = 1;
		}
		return f;
	}
	
	/// <summary>
	/// Only ordinary pieces resolve overlaps, and only with a piece on the same side; x == 0 is
	/// grouped with the right side. The taller piece by localScale.y survives, and ties remove the
	/// other one. For example, this 1.2 and hit 0.8 turns hit off.
	/// </summary>
	public void TurnOffHit(GameObject hit) {
		if(aiType != AiType.enemy) {
			return;
		}

		if(this.transform.position.x >= 0) {
			if(hit.transform.position.x < 0) {
				return;
			}
		}
		if(this.transform.position.x < 0) {
			if(hit.transform.position.x >= 0) {
				return;
			}
		}


		if(hit.transform.localScale.y > this.transform.localScale.y) {
			this.transform.gameObject.SetActive(false);
		}else {
			hit.transform.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Handles a player touch. For an ordinary piece, a first touch while colObject is active only
	/// switches colObject off and stops. A later touch either highlights a matching piece or opens
	/// the death menu and records the high score.
	/// </summary>
	public void TriggerEnter(GameObject col) {
		if(col.transform.tag == "Player") {
			if(aiType == AiType.enemy) {
				if(colObject.activeInHierarchy == true) {
					colObject.SetActive(false);
					return;
				}
				if(CheckIfTeamType(col.gameObject)) {
					ShowHighlighter ();
				}else {
					MenuScript.singletonInstance.SetDeathMenu();
					Highscores.singletonInstance.SetHighscore();
					if(MenuScript.currentScene == CurrentScene.inGame) {
						StartCoroutine(SetTimeScale ());
					}
				}
			}
			if(MenuScript.currentScene != CurrentScene.dead) {
				if(aiType == AiType.currency) {
					AchievementRequirements.coinThisRound ++;
					// These checks run on every coin from the 50th and 100th on, so
					// UnlockAchievement repeats and re-saves each time.
					if(AchievementRequirements.coinThisRound >= 50 && AchievementRequirements.coinWasMissed == false) {
						PlayGameServiceController.singletonInstance.UnlockAchievement(4);
					}
					if(AchievementRequirements.coinThisRound >= 100 && AchievementRequirements.coinWasMissed == false) {
						PlayGameServiceController.singletonInstance.UnlockAchievement(5);
					}
					Inventory.singletonInstance.AddMoney(1);
					Dead();
				}
			}
		}
	}

	void OnTriggerEnter (Collider col) {
		TriggerEnter (col.gameObject);
	}


	/// <summary>
	/// The side comes from the player's x and is compared with that side's team; x == 0 never
	/// matches. A match also starts the player's particle, so this check has a visible side effect.
	/// </summary>
	public bool CheckIfTeamType(GameObject player) {
		if(player.transform.position.x < 0 && teamType == PlayerController.singletonInstance.teamTypeLeft) {
			player.GetComponent<PlayerInfo>().ShowParticle();
			return true;
		}
		if(player.transform.position.x > 0 && teamType == PlayerController.singletonInstance.teamTypeRight) {
			player.GetComponent<PlayerInfo>().ShowParticle();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the left player unless the piece matches the right player's team on the right side;
	/// only that branch shows a particle.
	/// </summary>
	public GameObject GetPlayer(GameObject player) {
		GameObject p = PlayerController.singletonInstance.playerLeft.gameObject;
		if(player.transform.position.x < 0 && teamType == PlayerController.singletonInstance.teamTypeLeft) {
			p = PlayerController.singletonInstance.playerLeft.gameObject;
		}
		if(player.transform.position.x > 0 && teamType == PlayerController.singletonInstance.teamTypeRight) {
			player.GetComponent<PlayerInfo>().ShowParticle();
			p = PlayerController.singletonInstance.playerRight.gameObject;
		}
		return p;
	}

	/// <summary>
	/// WaitForSeconds runs on scaled time, so at scale 0.1 the 0.2 s wait lasts about 2 real
	/// seconds.
	/// </summary>
	IEnumerator SetTimeScale () {
		Time.timeScale = 0.1f;
		yield return new WaitForSeconds(0.2f);
		Time.timeScale = 1f;
	}

	public void ShowHighlighter() {
		highlighter.SetActive (true);
		JuiceEffects.singletonInstance.ShakeObject (transform);
	}

	/// <summary>
	/// Tag rules: a non-switch meeting an "enemy" defers to TurnOffHit, and touching a colour
	/// switch removes this object. A colour switch removes any "enemy" it touches. Two switches
	/// both run the second rule.
	/// </summary>
	public void KillBadPieces(GameObject col) {
		if(gameObject.tag != "colorSwitch" && col.transform.tag == "enemy") {
			print("got rid of one by physical");
			TurnOffHit(col.gameObject);
		}
		if(col.transform.tag == "colorSwitch") {
			transform.gameObject.SetActive(false);
		}
		if(gameObject.tag == "colorSwitch" && col.transform.tag == "enemy") {
			col.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Coins skip overlap handling. A matching piece is eaten from the bottom while it overlaps the
	/// top of the player during play.
	/// </summary>
	void TriggerStay(GameObject col) {
		if(aiType == AiType.currency) {
			return;
		}

		KillBadPieces (col);

		if(col.transform.tag == "Player" && aiType == AiType.enemy && CheckIfTeamType(col.gameObject) && MenuScript.currentScene == CurrentScene.inGame) {
			ShowHighlighter ();
			// heightMe is the piece's local y minus its full height. heightPlayer is the right
			// player's centre plus half its height, used for both lanes.
			float heightMe  = this.transform.localPosition.y - this.transform.localScale.y;
			float heightPlayer = PlayerController.singletonInstance.playerRight.position.y + PlayerController.singletonInstance.playerRight.localScale.y / 2;
			if(transform.localPosition.y > heightPlayer) {
				if(heightMe <= heightPlayer) {
						// Example: piece at 3 with height 2 gives heightMe 1; player at 1 with
						// height 1 gives top 1.5. The 0.5 overlap times scoreMulti is added to
						// score, and the height drops to 1.5.
						Highscores.singletonInstance.score += (heightPlayer - heightMe) * GameSettings.scoreMulti;
						transform.localScale -= new Vector3(0, heightPlayer - heightMe, 0);
						// Reaching 100 points unlocks the next level; this call repeats on every
						// later frame of overlap.
						if(Highscores.singletonInstance.score >= 100) {
							LevelSelectionController.singletonInstance.UnlockLevel();
						}
				}
			}else if(this.transform.localScale.y > 0) {
				// The scale check means a piece is counted once; its height is zeroed below.
				// Achievements 6, 7 and 8 need 25, 50 and 100 caught pieces with no miss this
				// round.
				AchievementRequirements.pieceThisRound ++;
				if(AchievementRequirements.pieceThisRound >= 25 && AchievementRequirements.pieceWasMissed == false) {
					PlayGameServiceController.singletonInstance.UnlockAchievement(6);
				}
				if(AchievementRequirements.pieceThisRound >= 50 && AchievementRequirements.pieceWasMissed == false) {
					PlayGameServiceController.singletonInstance.UnlockAchievement(7);
				}
				if(AchievementRequirements.pieceThisRound >= 100 && AchievementRequirements.pieceWasMissed == false) {
					PlayGameServiceController.singletonInstance.UnlockAchievement(8);
				}
				// Once the piece's centre falls below the player's top, the piece counts as caught,
				// once, and its height is set to zero.
				this.transform.localScale= new Vector3(this.transform.localScale.x, 0, this.transform.localScale.z);
			}
		}
	}

	void OnTriggerStay(Collider col) {
		TriggerStay (col.gameObject);
	}
	
	void TriggerExit(GameObject col) {
		// CheckIfTeamType shows the particle again just before it is hidden here, so the net
		// effect on exit is hidden.
		if(col.transform.tag == "Player" && aiType == AiType.enemy && CheckIfTeamType(col.gameObject)) {
			col.gameObject.GetComponent<PlayerInfo>().HideParticle();
		}
	}

	void OnTriggerExit(Collider col) {
		TriggerExit (col.gameObject);
	}
	
	/// <summary>
	/// 2D colliders sit on child objects, so the parent's GameObject is passed on; each collider
	/// needs a parent. Only the 2D enter path also runs KillBadPieces.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) {
		KillBadPieces (col.transform.parent.gameObject);
		TriggerEnter (col.transform.parent.gameObject);
	}
	
	void OnTriggerStay2D(Collider2D col) {
		TriggerStay (col.transform.parent.gameObject);
	}
	void OnTriggerExit2D(Collider2D col) {
		TriggerExit (col.transform.parent.gameObject);
	}
	
	/// <summary>
	/// The highlighter is hidden before deactivating so it does not linger if it lives outside this
	/// object.
	/// </summary>
	public void Dead() {
		if(highlighter != null) {
			highlighter.SetActive (false);
		}
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Sets the team, tints the model, and gives the highlighter a matching glow colour c. Unlisted
	/// teams keep the model's colour and the default glow. redOrange and bluePurple reuse the red
	/// and blue glow colours. Without a model, the object's own renderer is tinted.
	/// </summary>
	public void AssignTeamType(TeamType teamType) {
		Color c = GameSettings.bColor;
		this.teamType = teamType;
		if(model == null) {
			model = gameObject;
		}
		if(teamType == TeamType.red) {
			model.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.red;

			c = GameSettings.rColor;
		}
	
		if(teamType == TeamType.blue) {
			model.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.blue;
			
			c = GameSettings.bColor;
		}
		if(teamType == TeamType.cyan) {
			model.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.cyan;
			
			c = GameSettings.cColor;
		}
		if(teamType == TeamType.yellow) {
			model.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.yellow;
			
			c = GameSettings.yColor;
		}
		if(teamType == TeamType.black) {
			model.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.black;
			
			c = GameSettings.blColor;
		}
        if(teamType == TeamType.redOrange) {
			model.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.redOrange;
			
			c = GameSettings.rColor;
		}
		if(teamType == TeamType.bluePurple) {
			model.GetComponent<Renderer>().material.color = GameSettings.singletonInstance.bluePurple;
			
			c = GameSettings.bColor;
		}

		if(highlighter != null) {
			Renderer h = highlighter.GetComponent<Renderer>();
			// The highlighter is switched to the legacy vertex-lit shader, and both its _Emission
			// and main colour are set to c.
			h.material.shader = Shader.Find("Legacy Shaders/VertexLit");
			h.material.SetColor("_Emission", c);
			highlighter.GetComponent<Renderer>().material = h.material;
			highlighter.GetComponent<Renderer>().material.color = c;
		}
	}
}
