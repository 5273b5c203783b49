/*
 * Each enable gives the attached AudioSource a random pitch from 0.9 to 1.1.
 */
using UnityEngine;

public class PitchChange : MonoBehaviour {

	void OnEnable () {
        GetComponent<AudioSource>().pitch = Random.Range(.9f, 1.1f);
	}
}
