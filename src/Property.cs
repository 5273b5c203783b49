/*
 * String constants used as PlayerPrefs key prefixes; item keys append the item id to prefItems.
 */
using UnityEngine;

public class Property : MonoBehaviour {
	public const string prefScores="ls";
	public const string prefMoney="cv";
	public const string prefItems="pi";
	public const string prefAchieve="pa";
	public const string prefAudio="pm";
}
