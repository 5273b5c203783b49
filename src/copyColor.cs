/*
 * Every frame copies the start colour of one particle system onto another.
 */
using UnityEngine;

public class copyColor : MonoBehaviour {
	public ParticleSystem myPart;
	public ParticleSystem copyParticleColor;
	void Update () {
		myPart.startColor=copyParticleColor.startColor;
	}
}
