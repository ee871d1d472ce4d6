/*
 * Gives the box one of three random states on start and rotates it to match: no rotation for Red,
 * 90 degrees about Z for Blue, and 90 degrees about X for Mix.
 */
using System;
using UnityEngine;

public class BoxRotControlScript : MonoBehaviour {
	public Transform box;

	public BoxState boxState;

	void Start() {
		int state = UnityEngine.Random.Range (0, 3);
		switch (state) {
		case 0:
			boxState = BoxState.Red;
			box.transform.localEulerAngles = new Vector3 (0, 0, 0);
			break;
		case 1:
			boxState = BoxState.Blue;
			box.transform.localEulerAngles = new Vector3 (0, 0, 90);
			break;
		case 2:
			boxState = BoxState.Mix;
			box.transform.localEulerAngles = new Vector3 (90, 0, 0);
			break;
		}
	}

	void Update() {

	}

	public enum BoxState {Red, Blue, Mix}
}
