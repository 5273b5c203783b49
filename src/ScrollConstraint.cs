/*
 * Collects the scroll area's children at Start and computes how far the area can travel on each
 * axis from the child count, the grid cell size and spacing, and the visible panel size.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollConstraint : MonoBehaviour {
	public UnityEngine.UI.ScrollRect myScrollRect;
	public Transform myScrollArea;
	public Vector3 startPosition;
	public List<GameObject>allButtons;
	public RectTransform scrollPanel;
	public UnityEngine.UI.GridLayoutGroup myScrollGridLayout;
	public Vector2 maxRange;

	void Start () {
		foreach(Transform t in myScrollArea)
			allButtons.Add(t.gameObject);
		startPosition=myScrollArea.localPosition;
		// E.g. 10 buttons with cell 100, spacing 10, panel 500 and start 0 give a range of 10*110
		// - 500 = 600.
		maxRange.y=startPosition.y+(allButtons.Count*(myScrollGridLayout.cellSize.y+myScrollGridLayout.spacing.y))-scrollPanel.sizeDelta.y;
		maxRange.x=startPosition.x+(allButtons.Count*(myScrollGridLayout.cellSize.x+myScrollGridLayout.spacing.x))-scrollPanel.sizeDelta.x;
	}
	
	void Update () {
	}
}
