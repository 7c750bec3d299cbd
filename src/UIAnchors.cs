/*
 * Nine anchor positions on a three-by-three grid, listed row by row from top-left.
 */
using UnityEngine;
using UnityEngine.UI;

public enum UIAnchors{
	topLeft,
	top,
	topRight,
	centerLeft,
	center,
	centerRight,
	bottomLeft,
	bottom,
	bottomRight
};
