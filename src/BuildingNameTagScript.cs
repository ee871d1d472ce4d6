/*
 * Drives a building name tag that slides in from the side, run as a small state machine.
 * TagStateChage sets the state, name, building type and guide flag. Update then moves the tag 10
 * units per frame toward its shown or hidden spot, snaps it exactly onto that spot and settles
 * into an idle state. While the tag is shown, it hides itself once the player moves more than 3
 * units along X from the building. A guide portrait and text bubble can pop in after the tag
 * arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuildingNameTagScript : MonoBehaviour {
	[SerializeField]
	Transform player;
	string bName;
	Vector3 bPosition;
	[SerializeField]
	Text bNametag;
	[SerializeField]
	Transform halfBlk;
	[SerializeField]
	Sprite[] guideSprite;
	[SerializeField]
	Transform guidePortrait;
	[SerializeField]
	Transform textBubble;
	bool isShowGuide;
	BuildingTagState bState = BuildingTagState.idleOff;
	BuildingTypeE bType;
	Vector3 moveValue = new Vector3 (10, 0, 0);
	Vector3 showValue = new Vector3 (-84f, -215f, 0);
	Vector3 hideValue = new Vector3 (84f, -215f, 0);

	public void TagStateChage (BuildingTagState state, BuildingTypeE bType, string name, Vector3 position, bool isGuide = false) {
		bState = state;
		bName = name;
		bPosition = position;
		bNametag.text = bName;
		isShowGuide = isGuide;
		this.bType = bType;
	}

	IEnumerator ShowGuide() {
		WaitForSeconds waitTime = new WaitForSeconds (0.2f);
		yield return waitTime;
		halfBlk.localScale = Vector3.one;
		yield return waitTime;
		guidePortrait.localScale = Vector3.one;
		yield return waitTime;
		textBubble.localScale = Vector3.one;
	}

	/// <summary>
	/// The positions set in the field initializers are replaced here: the hidden spot is wherever
	/// the tag sits at start, and the shown spot is 168 units to its left.
	/// </summary>
	void Awake() {
		showValue = transform.localPosition + new Vector3 (-168, 0, 0);
		hideValue = transform.localPosition;
		halfBlk.localScale = Vector3.zero;
		guidePortrait.localScale = Vector3.zero;
		textBubble.localScale = Vector3.zero;
	}

	void Update() {
		switch (bState) {
		case BuildingTagState.idleOff:
			halfBlk.localScale = Vector3.zero;
			guidePortrait.localScale = Vector3.zero;
			textBubble.localScale = Vector3.zero;
			break;
		case BuildingTagState.idleOn:
			if (Mathf.Abs (bPosition.x - player.position.x) > 3) {
				bState = BuildingTagState.hide;
			}
			break;
		case BuildingTagState.show:
			// From a start x of 0, the tag steps through -10, -20 and on to -170 in 17 frames,
			// because -160 is still greater than -168; the else branch then snaps it to -168.
			if (transform.localPosition.x > showValue.x) {
				transform.localPosition -= moveValue;
			} else {
				// Other building types keep whatever sprite the portrait already had.
				switch (bType) {
				case BuildingTypeE.townHall:
					guidePortrait.GetComponent<Image> ().sprite = guideSprite [0];
					break;
				case BuildingTypeE.forge:
					guidePortrait.GetComponent<Image> ().sprite = guideSprite [1];
					break;
				case BuildingTypeE.store:
					guidePortrait.GetComponent<Image> ().sprite = guideSprite [2];
					break;
				}
				// For a building with a guide, the guide parts pop in 0.2s apart once the tag stops.
				if (isShowGuide) {
					StartCoroutine (ShowGuide ());
				}
				transform.localPosition = showValue;
				Debug.Log ("position Value :: " + transform.localPosition);
				bState = BuildingTagState.idleOn;
			}
			break;
		case BuildingTagState.hide:
			if (transform.localPosition.x < hideValue.x) {
				transform.localPosition += moveValue;
			} else {
				transform.localPosition = hideValue;
				Debug.Log ("position Value :: " + transform.localPosition);
				bState = BuildingTagState.idleOff;
			}
			break;
		}
	}
}
