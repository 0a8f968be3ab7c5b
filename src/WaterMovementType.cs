/*
 * Enumerates four water movement modes selectable as one value.
 */
using UnityEngine;

public enum WaterMovementType {
	directional,
	island,
	flowmap,
	still
};
