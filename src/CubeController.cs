/*
 * Runs one cube that changes color on a timer and previews its next color with two water-wave
 * rings. OnEnable picks a starting color and sets the change interval. SetColor applies a color,
 * rolls the next one and tints the rings. Update counts time and calls SetColor when the interval
 * runs out, while shrinking and fading in the rings. The stageStepNum thresholds gate features by
 * boxNumber: index 0 allows Mix as a starting color, index 1 turns on the timer and rings, and
 * index 2 grays the rings and starts shortening the interval.
 */
using UnityEngine;
using System;

public class CubeController : MonoBehaviour {
	GameManager gManager;
	public float clrChangeTimeMax = 2f;
	public float clrChangeTimeMin = 0.8f;
	public float clrChangeTimeDecrease = 0.015f;
	public BColor boxColor;
	BColor nextBoxColor;
	Renderer[] cubeMat;
	float clrChangeTime = 0f;
	float clrChangeSpendTime = 0f;

	public Transform waterWaveT;
	public Transform[] waterWave;
	Color nextColor;
	float deformVal = 0f;
	Color waterWaveClr0;
	Color waterWaveClr1;

	public Color[] boxColorC;
	public Color grayColor;

	public int boxNumber;
	public int[] stageStepNum;
	public bool isObstFish;
	public bool isGoldFish;
	public Transform fish;

	void Awake () {
		gManager = GameObject.Find ("GameManager").GetComponent <GameManager> ();
		// Keeps the renderer of each child of the Cube child; Mix coloring needs at least two of
		// them.
		Transform c = transform.FindChild ("Cube");
		cubeMat = new Renderer[c.childCount];
		for (int i = 0; i < c.childCount; i++) {
			cubeMat [i] = c.GetChild (i).GetComponent <Renderer> ();
		}
	}
	
	void Update () {
		if (boxNumber < stageStepNum [1]) {
			return;
		}
		// The cube at index 0 of the manager's list stops changing color and loses its rings.
		if (transform == gManager.cubes [0]) {
			if (waterWave [0].gameObject.activeSelf.Equals (true)) {
				waterWave [0].gameObject.SetActive (false);
				waterWave [1].gameObject.SetActive (false);
			}
		} else {
			if (clrChangeSpendTime >= clrChangeTime) {
				clrChangeSpendTime = 0;
				SetColor (false);
			} else {
				clrChangeSpendTime += Time.deltaTime;
			}
		}

		// deformVal climbs from 0 to 1 over one interval, shrinking the rings from scale 1 to 0.34
		// and raising their alpha from 0 to 0.5; Lerp clamps it once it passes 1.
		waterWaveT.localScale = Vector3.Lerp (new Vector3 (1f, 1f, 1f), new Vector3 (0.34f, 0.34f, 0.34f), deformVal);
		waterWave [0].GetComponent<Renderer> ().material.SetColor ("_TintColor", new Color (waterWaveClr0.r, waterWaveClr0.g, waterWaveClr0.b, Mathf.Lerp (0f, 0.5f, deformVal)));
		waterWave [1].GetComponent<Renderer> ().material.SetColor ("_TintColor", new Color (waterWaveClr1.r, waterWaveClr1.g, waterWaveClr1.b, Mathf.Lerp (0f, 0.5f, deformVal)));
		deformVal += Time.deltaTime / clrChangeTime;
	}

	void OnEnable () {
		clrChangeSpendTime = 0;
		clrChangeTime = clrChangeTimeMax;
		SetColor (true);
		if (boxNumber >= stageStepNum [1]) {
			waterWave [0].gameObject.SetActive (true);
			waterWave [1].gameObject.SetActive (true);
		} else {
			waterWave [0].gameObject.SetActive (false);
			waterWave [1].gameObject.SetActive (false);
		}
		if (boxNumber > stageStepNum [2]) {
			// With the default values, each box past stageStepNum[2] takes 0.015 s off the 2 s
			// interval, so a box 80 past it reaches the 0.8 s floor.
			clrChangeTime = clrChangeTimeMax - ((boxNumber - stageStepNum [2]) * clrChangeTimeDecrease);
			if (clrChangeTime < clrChangeTimeMin) {
				clrChangeTime = clrChangeTimeMin;
			}
		}
		return;
	}

	void SetColor (bool isFirst) {
		GetComponent <Animator> ().Play (0);
		int a;
		Color cubeColor = Color.black;
		if (isFirst.Equals (true)) {
			// Range's upper bound is exclusive, so below stageStepNum[0] the start roll is 0 or 1,
			// giving only red or green.
			if (boxNumber < stageStepNum [0]) {
				a = UnityEngine.Random.Range (0, 2);
			} else {
				a = UnityEngine.Random.Range (0, 3);
			}
			switch (a) {
			case 0:
				boxColor = BColor.Red;
				cubeColor = boxColorC [0];
				break;
			case 1:
				boxColor = BColor.Green;
				cubeColor = boxColorC [1];
				break;
			case 2:
				boxColor = BColor.Mix;
				break;
			}
		} else {
			boxColor = nextBoxColor;
			cubeColor = nextColor;
		}

		switch (boxColor) {
		case BColor.Red:
		case BColor.Green:
			for (int i = 0; i < cubeMat.Length; i++) {
				cubeMat [i].material.color = cubeColor;
			}
			break;
		case BColor.Mix:
			// Mix paints only the first two renderers, one in each color; cubeColor is not used.
			cubeMat [0].material.color = boxColorC[0];
			cubeMat [1].material.color = boxColorC [1];
			break;
		}

		a = UnityEngine.Random.Range (0, 3);
		switch (a) {
		case 0:
			nextColor = boxColorC [0];
			nextBoxColor = BColor.Red;
			break;
		case 1:
			nextColor = boxColorC [1];
			nextBoxColor = BColor.Green;
			break;
		case 2:
			nextBoxColor = BColor.Mix;
			break;
		}
		if (boxNumber >= stageStepNum [2]) {
			waterWave [0].GetComponent<Renderer> ().material.SetColor ("_TintColor", grayColor);
			waterWave [1].GetComponent<Renderer> ().material.SetColor ("_TintColor", grayColor);
		} else if (nextBoxColor.Equals (BColor.Mix)) {
			waterWave [0].GetComponent<Renderer> ().material.SetColor ("_TintColor", boxColorC [0]);
			waterWave [1].GetComponent<Renderer> ().material.SetColor ("_TintColor", boxColorC [1]);
		} else {
			waterWave [0].GetComponent<Renderer> ().material.SetColor ("_TintColor", nextColor);
			waterWave [1].GetComponent<Renderer> ().material.SetColor ("_TintColor", nextColor);
		}
		// The applied tints are cached so that Update can fade only the alpha while keeping the
		// hue.
		waterWaveClr0 = waterWave [0].GetComponent<Renderer> ().material.GetColor ("_TintColor");
		waterWaveClr1 = waterWave [1].GetComponent<Renderer> ().material.GetColor ("_TintColor");
		deformVal = 0f;
	}
}
