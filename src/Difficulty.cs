/*
 * Static enemy fall speed and spawn-rate values, read and changed across classes.
 */
using UnityEngine;

public class Difficulty : MonoBehaviour {

	public static float enemyMoveSpeed = 7;
	public static float enemySpawnSpeed = 1f;
	public static float enemySpawnSpeedGlobal = 1f;
}
