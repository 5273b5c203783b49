/*
 * A component whose Start and Update callbacks contain no statements.
 */
using UnityEngine;

public class ParticleController : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
