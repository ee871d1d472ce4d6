using UnityEngine;

/// <summary>
/// On charPos: sizes the player's character, normal or grown for fever.
/// </summary>
public class CharPosScript : MonoBehaviour {
	[SerializeField]
	private Vector3 normalScale = Vector3.one;
	[SerializeField]
	private Vector3 feverScale = new Vector3 (1.5f, 1.5f, 1.5f);
	private bool isFever;

	/// <summary>
	/// Back to normal size when a run starts.
	/// </summary>
	public void UserStart () {
		isFever = false;
		transform.localScale = normalScale;
	}

	/// <summary>
	/// Switches between normal and fever size.
	/// </summary>
	public void IsFeverV () {
		isFever = !isFever;
		transform.localScale = isFever ? feverScale : normalScale;
	}
}
