/*
 * Drives enemy waves from pre-built object pools: CachePool gathers the children of the enemy,
 * colour-switch and currency pool transforms, and StartSpawner runs a clock that calls Spawn on an
 * interval taken from Difficulty. Spawn normally places an enemy on each enabled screen side at
 * mirrored x positions, but on every GameSettings.countBeforeNewDiff-th tick raises difficulty
 * instead by placing colour switchers and currency pickups. Pools are reused round-robin through
 * wrapping indices. The cannotSpawn flags and curLong pause normal spawning until switchers have
 * moved down or a long-piece window ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spawner : MonoBehaviour {

	public static Spawner _instance;

	public static Spawner singletonInstance{
		get{
			if(_instance==null){
				_instance=FindObjectOfType<Spawner>();
			}
			return _instance;
		}
	}

	#region fields
	public Transform enemyPool;
	public List<GameObject> enemyList;
	private int enemyIndex;
	public List<float>positions;

	public Transform colorPool;
	public List<GameObject>colorList;
	private int colorIndex;

	Vector2 rangeLeft=new Vector2(-2.5f,-0.5f);
	Vector2 rangeRight=new Vector2(.5f,2.5f);

	public float xMax=2.5f;
	public float xMin=.5f;

	private bool hasLong;
	int maxLong=1;
	private int curLong;
	int countBeforeNewDiff;

	public Transform currencyPool;
	public List<GameObject>currencyList;
	private int currencyIndex;
	#endregion
	private float spawnPosY=15;

	public bool cannotSpawnLeft;
	public bool cannotSpawnRight;

	public int currenctIndex;

	/// <summary>
	/// Only the first instance caches its pools and becomes the singleton.
	/// </summary>
	void Awake(){
		if(_instance==null){
			CachePool();
			_instance=this;
		}
	}

	public void CachePool(){
		foreach(Transform child in enemyPool)
			enemyList.Add(child.gameObject);
		foreach(Transform child in colorPool)
			colorList.Add(child.gameObject);
		foreach(Transform child in currencyPool)
			currencyList.Add(child.gameObject);
	}

	public void StartSpawner(){
		StartCoroutine(SpawnClock());
	}
	/// <summary>
	/// Waits 2 s, then spawns forever; the delay is re-read each pass, e.g. enemySpawnSpeed 1 and
	/// enemySpawnSpeedGlobal 2 give 0.5 s, so IncreaseDifficulty changes apply on the next wait.
	/// </summary>
	IEnumerator SpawnClock(){
		yield return new WaitForSeconds(2f);
		bool loop=true;
		while(loop){
			Spawn();
			yield return new WaitForSeconds(Difficulty.enemySpawnSpeed/Difficulty.enemySpawnSpeedGlobal);
		}
	}


	/// <summary>
	/// The integer upper bound is exclusive, so (0,3) yields 0, 1 or 2.
	/// </summary>
	public int GetRandomNumber(int a,int b){
		return Random.Range(a,b);
	}

	/// <summary>
	/// Opens a two-second long-piece window: while hasLong is true Spawn counts pieces in curLong
	/// and skips ticks at maxLong, and the reset clears both.
	/// </summary>
	IEnumerator TurnOffIsLong(){
		hasLong=true;
		yield return new WaitForSeconds(2f);
		curLong=0;
		hasLong=false;
	}

	#region EnemySpawnMethods
	public float GetEnemySpawnPosition(){
		int randomNumber=Random.Range(0,positions.Count);
		return positions[randomNumber];
	}

	public Vector3 GetSpawnSize(){
		float size=1;

		float A=90;
		float B=50;
		float C=20;

		// Rolls 0–99, or 0–89 when GameSettings.hasLong is off or a long window is open: below 50
		// gives height 1, 50–89 height 2, 90 and up height 8 and opens the window. A roll of 95
		// returns height 8; x and z keep the next pool enemy's scale.
		int rand=100;
		if(!GameSettings.hasLong)
			rand=90;
		int randomSpawn=Random.Range(0,rand);
		if(hasLong)
			randomSpawn=Random.Range(0,90);
		if(randomSpawn>=0&&randomSpawn<C)
			size=1;
		if(randomSpawn>=C&&randomSpawn<B)
			size=1;
		if(randomSpawn>=B&&randomSpawn<A)
			size=2;
		if(randomSpawn>=A){
			StartCoroutine(TurnOffIsLong());
			size=8;
		}
		return new Vector3(enemyList[enemyIndex].transform.localScale.x,size,enemyList[enemyIndex].transform.localScale.z);
	}


	public void Spawn(){
		
		if(cannotSpawnLeft||cannotSpawnRight){
			
			// colorIndex has already moved past the two markers of the last wave, so the previous
			// slot holds the second one (at negative x) and the slot before it the first one.
			int nextIndex=colorIndex-2;
			if(nextIndex<=-1)nextIndex+=colorList.Count;
			int previousIndex=colorIndex-1;
			if(previousIndex<=-1)previousIndex=colorList.Count-1;

			// Each flag clears once its switcher is colorSwitchSpacing below the spawn height,
			// e.g. spawnPosY 15 and spacing 5 need y under 10; normal spawning resumes only when
			// both have cleared.
			if(colorList[nextIndex].transform.position.y<(spawnPosY-GameSettings.colorSwitchSpacing))cannotSpawnRight=false;
			if(colorList[previousIndex].transform.position.y<(spawnPosY-GameSettings.colorSwitchSpacing))cannotSpawnLeft=false;
			return;
		}

		// While a long window already holds its allowed piece, ticks are skipped.
		if(curLong>=maxLong)
			return;

		// Every countBeforeNewDiff-th tick is spent on IncreaseDifficulty instead of an enemy:
		// with 10, ticks 1–9 spawn and tick 10 places switchers.
		countBeforeNewDiff+=1;
		if(countBeforeNewDiff>=GameSettings.countBeforeNewDiff){
			IncreaseDifficulty();
			countBeforeNewDiff=0;
			return;
		}
		Vector3 spawnSize=GetSpawnSize();
		TeamType teamType=GetTeamType();
		Vector3 spawnPosition=new Vector3(GetEnemySpawnPosition(),spawnPosY,0);

		// A coin flip picks the side of the first enemy; with a single screen side it is forced to
		// true, so the first enemy keeps the sign from positions.
		bool rightFirst=true;
		int num=Random.Range(0,2);
		if(num==0)rightFirst=!rightFirst;

		if(GameSettings.screenStyle!=ScreenStyle.both)
			rightFirst=true;
		if(GameSettings.screenStyle==ScreenStyle.right||GameSettings.screenStyle==ScreenStyle.both){
			if(!rightFirst)
				spawnPosition.x=-spawnPosition.x;
			SpawnAnEnemy(teamType,spawnSize,spawnPosition);
		}
		// GetSpawnSize's coroutine sets hasLong before its first yield, so a height-8 roll already
		// counts toward curLong here, and the second side falls back to height 1.
		if(hasLong){
			curLong++;
			if(spawnSize.y>=8)
				spawnSize.y=1;
		}

		// In mixed mode the second side rolls its own colour; otherwise both sides share one.
		if(GameSettings.spawnType==SpawnType.mixed)
			teamType=GetTeamType();

		if(GameSettings.screenStyle==ScreenStyle.left||GameSettings.screenStyle==ScreenStyle.both){
			// Outside a long window the second enemy mirrors the first across x = 0; inside one,
			// three counters are placed instead.
			if(!hasLong){
				spawnPosition.x=-spawnPosition.x;
				SpawnAnEnemy(teamType,spawnSize,spawnPosition);
			}
			if(hasLong)
				SpawnCounters(rightFirst,teamType,spawnSize);
		}


	}
	/// <summary>
	/// Places three enemies 3 units apart vertically, each at a fresh random lane from
	/// GetCounterPos.
	/// </summary>
	public void SpawnCounters(bool rightFirst,TeamType teamType,Vector3 spawnSize){
		int max=3;
		for(int i=0;i<max;i++){
			SpawnAnEnemy(teamType,spawnSize,GetCounterPos(rightFirst)+new Vector3(0,(3*i),0));
				
		}
	}
	/// <summary>
	/// When rightFirst kept the first enemy's positive x, counters get the negated lane, on the
	/// opposite side.
	/// </summary>
	public Vector3 GetCounterPos(bool rightFirst){
		Vector3 pos=new Vector3(GetEnemySpawnPosition(),spawnPosY,0);
		if(rightFirst)
			pos.x=-pos.x;
		return pos;
	}
	public void SpawnAnEnemy(TeamType myTeamType,Vector3 spawnSize,Vector3 spawnPos){
		// If the next pool slot is still active the spawn is dropped and the index does not
		// advance, so a small pool limits how many enemies are out at once.
		if(enemyList[enemyIndex].activeInHierarchy){
			return;
		}
		// Raises the centre by half the height: height 8 at spawn y 15 gives y 19.
		spawnPos.y+=(spawnSize.y/2f);
		enemyList[enemyIndex].GetComponent<EnemyAi>().AssignTeamType(myTeamType);
		enemyList[enemyIndex].transform.localScale=spawnSize;
		enemyList[enemyIndex].transform.position=spawnPos;
		enemyList[enemyIndex].SetActive(true);
		AddAndCheckForEnemyIndex();
	}

	public void AddAndCheckForEnemyIndex(){
		enemyIndex=enemyIndex+1;
		if(enemyIndex>=enemyList.Count)
			enemyIndex=0;
	}
	#endregion

	#region Difficulty
	/// <summary>
	/// Picks a number below GameSettings.numOfColors and maps it by hand (1 is cyan, 2 is blue), so
	/// numOfColors 3 yields red, cyan or blue. With hasConfusingColors the roll collapses to 0 or
	/// 5, giving only red or redOrange.
	/// </summary>
	public TeamType GetTeamType(){
		int randomType=Random.Range(0,GameSettings.numOfColors);

		TeamType newType=TeamType.red;

		if(GameSettings.hasConfusingColors){
			if(randomType<=2)
				randomType=0;
			else
				randomType=5;
		}

		if(randomType==0)newType=TeamType.red;
		if(randomType==1)newType=TeamType.cyan;
		if(randomType==2)newType=TeamType.blue;
		if(randomType==3)newType=TeamType.yellow;
		if(randomType==4)newType=TeamType.black;
		if(randomType==5)newType=TeamType.redOrange;
		if(randomType==6)newType=TeamType.bluePurple;

		return newType;
	}
	#endregion
	public void SpawnALine(){
	}
	/// <summary>
	/// Places a pair of colour switchers at positions[1] and its mirror, speeds up spawning and
	/// movement, places two currency pickups at the same spots, then blocks normal spawning until
	/// Spawn sees both switchers have moved down.
	/// </summary>
	public void IncreaseDifficulty(){
		int rand=Random.Range(0,positions.Count);
		TeamType randomTeamType=GetTeamType();
		// Both switchers use positions[1], so positions needs at least two entries.
		Vector3 myPos=new Vector3(positions[1],spawnPosY,0);
		colorList[colorIndex].transform.position=myPos;
		colorList[colorIndex].GetComponent<EnemyAi>().AssignTeamType(randomTeamType);
		colorList[colorIndex].SetActive(true);
		colorIndex++;
		if(colorIndex>=colorList.Count)
			colorIndex=0;
		// The second switcher shares the first one's colour unless hasMixedColorSwitcher is set.
		if(GameSettings.hasMixedColorSwitcher)
			randomTeamType=GetTeamType();

		myPos=new Vector3(-positions[1],spawnPosY,0);
		colorList[colorIndex].transform.position=myPos;
		colorList[colorIndex].GetComponent<EnemyAi>().AssignTeamType(randomTeamType);
		colorList[colorIndex].SetActive(true);
		colorIndex++;
		if(colorIndex>=colorList.Count)
			colorIndex=0;

		float limit=.4f;
		float moveSpeedLimit=11;

		// The interval shrinks by 0.1 while it is at or above 0.5/enemySpawnSpeedGlobal; the check
		// comes before the subtraction, so it can end one step below that limit. Move speed rises
		// by 1 up to 11.
		limit=.5f/Difficulty.enemySpawnSpeedGlobal;

		if(Difficulty.enemySpawnSpeed>=limit)
			Difficulty.enemySpawnSpeed-=.1f;
		
		if(Difficulty.enemyMoveSpeed<moveSpeedLimit)
			Difficulty.enemyMoveSpeed+=1;

		currencyList[currencyIndex].transform.position=new Vector3(positions[1],spawnPosY,0);
		currencyList[currencyIndex].SetActive(true);
		AddCheckCurrencyIndex();

		// myPos still holds the mirrored position, so the second pickup lands with the second
		// switcher.
		currencyList[currencyIndex].transform.position=myPos;
		currencyList[currencyIndex].SetActive(true);
		AddCheckCurrencyIndex();

		cannotSpawnLeft=true;
		cannotSpawnRight=true;
	}
	public void AddCheckCurrencyIndex(){
		currencyIndex++;
		if(currencyIndex>=currencyList.Count)
			currencyIndex=0;
	}
}
