/*
 * Eases the camera a tenth of the way to the player each frame.
 */
using UnityEngine;

public class CamControl : MonoBehaviour {
	[SerializeField]
	Transform player;

	void Update () {
		transform.position = Vector3.Lerp (transform.position, player.position, 0.1f);
	}
}
