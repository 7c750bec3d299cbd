/*
 * Declares EchoLightType, an enumeration of four light setting values.
 */
using UnityEngine;

public enum EchoLightType {
	OFF,
	MAIN_DIRECTIONAL,
	MAIN_POINT,
	FOUR_POINT
}
