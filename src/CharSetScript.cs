using UnityEngine;

/// <summary>
/// On each character prefab: its key colour, which tints the death particles.
/// </summary>
public class CharSetScript : MonoBehaviour {
	public Color keyColor = Color.white;
}
