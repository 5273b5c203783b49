/*
 * Each frame shifts the object left by 10 units per character after the first, so 4 characters put
 * it at x = -30.
 */
using UnityEngine;
using UnityEngine.UI;

public class SizeToText : MonoBehaviour {
	public Text text;

	void Update () {
		transform.localPosition=new Vector3(-(text.text.Length-1)*10,transform.localPosition.y,0);
	}
}
