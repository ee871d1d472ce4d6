/*
 * Holds a static player selection number, starting at 0, that can be read without an instance.
 */
using UnityEngine;

public class DataStorageScript : MonoBehaviour {
	public static int playerSelNum = 0;
}
