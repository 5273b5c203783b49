/*
 * Each time the object is enabled, it deactivates itself again after timeOff seconds, 5 by
 * default.
 */
using UnityEngine;
using System.Collections;

public class TimedOff : MonoBehaviour {

	public float timeOff=5;

	void OnEnable(){
		StartCoroutine(TurnOff());
	}
	IEnumerator TurnOff(){
		yield return new WaitForSeconds(timeOff);
		gameObject.SetActive(false);
	}
}
