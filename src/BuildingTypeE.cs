/*
 * Two enums: kinds of building and display states of a building tag.
 */
using UnityEngine;

public enum BuildingTypeE{
	townHall,
	forge,
	store,
	nHouse,
	ground
}

public enum BuildingTagState{
	show,
	hide,
	idleOff,
	idleOn
}
