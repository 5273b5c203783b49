/*
 * Widens the canvas reference resolution to the screen's aspect: a 1920x1080 screen gives ratio
 * 0.5625 and width 1415/0.5625 ≈ 2516, while the height is kept.
 */
using UnityEngine;

public class Resolutions : MonoBehaviour {
	public float ratio;
	public UnityEngine.UI.CanvasScaler mainCanvas;

	void Start () {
		ratio=(float)Screen.height/Screen.width;
		mainCanvas.referenceResolution=new Vector2(1415/ratio,mainCanvas.referenceResolution.y);
	}

	void Update () {
	}
}
