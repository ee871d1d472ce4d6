/*
 * Drives one pooled step. On enable it picks random ring and step textures and resets its state,
 * and then Update runs one of two modes. In colour-change mode the ring grows again and again and
 * hands its texture to the step each cycle. Otherwise a timed shrink flattens the step base, calls
 * HomeManger.StepDisapear, drops the step and moves it under the Steps pool. Awake needs scene
 * objects named Pool (with a Steps child) and HomeManager.
 */
using UnityEngine;
using System.Collections;

public class StepScript : MonoBehaviour {

	public Texture2D[] tex;
	public Transform stepObj;
	[SerializeField]private Transform ring;
	public Material ringMat;
	[SerializeField]private Texture2D[] ringTex;
	public bool isColorChange;
	public float ringScaleVal;
	[SerializeField]private Vector3[] ringScale;
	[SerializeField]private Vector2[] ringTexScale;
	public float colorChageSpeed = 3.0f;
	public bool is3Type;
	public int texNum;
	public int ringTexNum;
	public stepClr sClr;
	public bool isTimeSpend;
	[SerializeField]private Transform stepBase;
	public Transform stepTop;
	private Material stepBaseMat;
	/// <summary>
	/// Target scale for the base shrink: depth goes to 0 while width and height stay 1.
	/// </summary>
	private Vector3 stepBaseZero = new Vector3(1,1,0);
	private float lerpSpeed = 1f;
	private System.Action Afterdisapear;
	private Transform stepsPool;
	private bool isChangeParent;
	public bool isHasGold;
	public bool isStepGreyItem;
	public bool isGrey;

	public bool isTutComplete = true;

	public Transform itemT;

	private HomeManger hMgr;

	void Awake(){
		ringMat = ring.GetComponent<Renderer>().material;
		stepBaseMat = stepBase.GetComponent<Renderer>().material;
		stepsPool = GameObject.Find("Pool").transform.FindChild("Steps");
		hMgr = GameObject.Find("HomeManager").GetComponent<HomeManger>();
	}

	/// <summary>
	/// is3Type and isHasGold are cleared on disable but not on enable, so a value set before
	/// reactivation shapes the texture pick here.
	/// </summary>
	void OnEnable(){
		ring.localScale = Vector3.zero;
		ChangeTex(ring,out ringTexNum,ringTex);
		ChangeTex(stepObj,out texNum,tex);
		StepColor(texNum);
		GetComponent<Animator>().enabled = true;
		GetComponent<Animator>().SetBool("isSpring",false);
		GetComponent<Animator>().SetBool("isTopScale",false);
		stepBase.localScale = Vector3.one;
		stepBaseMat.mainTextureScale = Vector3.one;
		isColorChange = false;
		isTimeSpend = false;
		isChangeParent = false;
		ringScaleVal = 0;
		isGrey = false;
	}

	void OnDisable(){
		ring.localScale = Vector3.zero;
		GetComponent<Animator>().enabled = true;
		GetComponent<Animator>().SetBool("isSpring",false);
		GetComponent<Animator>().SetBool("isTopScale",false);
		stepBase.localScale = Vector3.one;
		stepBaseMat.mainTextureScale = Vector3.one;
		isColorChange = false;
		isTimeSpend = false;
		isChangeParent = false;
		ringScaleVal = 0;
		isHasGold = false;
		is3Type = false;
		isGrey = false;
	}

	public void GreyStep(){
		isGrey = true;
		ringScaleVal = 0;
		ring.localScale = ringScale[0];
		sClr = stepClr.grey;
	}

	void Update(){

		if(isColorChange.Equals(true)){
			if(isGrey.Equals(false)){
				// The ring grows over 1/colorChageSpeed seconds (about 0.33 s at 3). At 1 the step
				// takes tex[ringTexNum], its colour follows, and the ring draws a new texture.
				ringScaleVal += Time.deltaTime * colorChageSpeed;
				ring.localScale = Vector3.Lerp (ringScale [0], ringScale [1], ringScaleVal);
				ringMat.mainTextureScale = Vector2.Lerp (ringTexScale [0], ringTexScale [1], ringScaleVal);
				if (ringScaleVal >= 1) {
						ringScaleVal = 0;
						stepObj.GetComponent<Renderer> ().material.mainTexture = tex [ringTexNum];
						StepColor (ringTexNum);
						ChangeTex (ring, out ringTexNum, ringTex);
				}
			}
		}else{
			ring.localScale = ringScale[0];

			// The base shrinks over 1/lerpSpeed seconds, then the manager is signalled once and
			// falling begins.
			if(isTimeSpend.Equals(true)){
				ringScaleVal += Time.deltaTime * lerpSpeed;
				stepBase.localScale = Vector3.Lerp (Vector3.one, stepBaseZero, ringScaleVal);
				stepBaseMat.mainTextureScale = Vector2.Lerp (ringTexScale [1], ringTexScale [0], ringScaleVal);
				if (ringScaleVal >= 1) {
					hMgr.StepDisapear();
					ringScaleVal = 0;
					isTimeSpend = false;
					isChangeParent = true;
				}
			}

			// Falls at 15 units per second and is reparented to the pool below y = -15.
			// isChangeParent is cleared only in OnEnable and OnDisable.
			if(isChangeParent.Equals(true)){
				transform.position += new Vector3(0,-15f*Time.deltaTime,0);
				if(transform.position.y < -15){
					ChangeParent();
				}
			}
		}
	}
	
	void ChangeParent(){
		transform.parent = stepsPool;
	}

	public void ColorChageStart(){
		isColorChange = true;
		isTimeSpend = false;
		ringScaleVal = 0;
	}

	public void IsColorChangeFalse(){
		isColorChange = false;
	}

	/// <summary>
	/// Setting ringScaleVal to 1 makes the next Update reach 1 at once, so the base flattens and
	/// StepDisapear fires on that frame.
	/// </summary>
	public void NoTimeSpendToDeath(){
		Debug.Log("NoTimeSpendToDeath ::" + transform.name);
		isTimeSpend = true;
		isColorChange = false;
		ringScaleVal = 1;
	}
	public void TimeSpendToDeath(float lSpeed){
		StartCoroutine(TimeSpendToDeathI(lSpeed));
	}
	/// <summary>
	/// Waits one frame, then polls every frame until the Animator is disabled (isSpringFalse does
	/// this) and isTutComplete is true, and then starts the shrink at lSpeed. It has no time limit,
	/// and Unity stops it if the object is deactivated.
	/// </summary>
	IEnumerator TimeSpendToDeathI(float lSpeed){
		yield return null;

		while (true) {
			if(GetComponent<Animator>().enabled.Equals(false) && isTutComplete.Equals(true)){
				isTimeSpend = true;
				isColorChange = false;
				ringScaleVal = 0;
				lerpSpeed = lSpeed;
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Values above 3 become 3; negative values are not clamped.
	/// </summary>
	public void TutStepColorFix(int cNum = 0){
		if(cNum > 3){
			cNum = 3;
		}
		stepObj.GetComponent<Renderer>().material.mainTexture = tex [cNum];
	}

	/// <summary>
	/// The integer Random.Range excludes its maximum, so with 4 textures is3Type picks 0 to 2 and
	/// otherwise 0 to 1. The texNum field is also overwritten, so after a ring call it holds the
	/// ring's index. The top-scale animation is restarted too.
	/// </summary>
	void ChangeTex(Transform obj, out int tNum, Texture2D[] rTex){
		if(is3Type.Equals(true)){
			texNum = Random.Range(0,rTex.Length - 1);
			obj.GetComponent<Renderer> ().material.mainTexture = rTex [texNum];
		}else{
			texNum = Random.Range(0,rTex.Length - 2);
			obj.GetComponent<Renderer> ().material.mainTexture = rTex [texNum];
		}
		tNum = texNum;

		GetComponent<Animator>().SetBool("isTopScale",true);
		GetComponent<Animator>().Play("StepTopAnim");
	}

	public void IsTopScaleFalse(){
		GetComponent<Animator>().SetBool("isTopScale",false);
		stepTop.localScale = Vector3.one;
	}

	public void isSpringFalse(){
		GetComponent<Animator>().SetBool("isSpring",false);
		GetComponent<Animator>().SetBool("isTopScale",false);
		stepTop.localScale = Vector3.one;
		GetComponent<Animator>().enabled = false;
	}

	/// <summary>
	/// Indices other than 0 to 2 leave sClr unchanged.
	/// </summary>
	void StepColor(int texNum){
		switch(texNum){
			case 0 : sClr = stepClr.red; break;
			case 1 : sClr = stepClr.blue; break;
			case 2 : sClr = stepClr.mix; break;
		}
	}

}

[System.Serializable]
public enum BColor{
	Red = 0,
	Green = 1,
	Mix = 2,
}
