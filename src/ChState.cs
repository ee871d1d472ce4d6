/*
 * Serializable three-value state, noPurchase, Purchase and selected, numbered 0 to 2.
 */
using UnityEngine;

[System.Serializable]
public enum ChState{
	noPurchase = 0,
	Purchase = 1,
	selected = 2
}
