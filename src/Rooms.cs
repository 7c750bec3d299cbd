/*
 * Serializable list of twelve room values, from tunnels through none.
 */
using UnityEngine;

[System.Serializable]
public enum Rooms{
	tunnels,
	tunnel1,
	tunnel2,
	tunnel3,
	tunnel4,
	vent,
	dig,
	gameover,
	victory,
	help,
	pause,
	none
};
