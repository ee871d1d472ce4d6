/*
 * Inspector-set data for a building: its type, name and guide flag.
 */
using UnityEngine;

public class BuindingType : MonoBehaviour {
	[SerializeField]
	public BuildingTypeE bType;
	[SerializeField]
	public string bName;
	public bool isSHowGuide;
}
