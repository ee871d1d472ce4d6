/*
 * Pulses a Text between font sizes 80 and 40 every 0.3 seconds while enabled; on disable it resets
 * to 40 and stops.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutTextScale : MonoBehaviour {

	private Text txt;

	private bool isScale;

	private bool noAnim;
	private float timeVal;
	// Use this for initialization
	void Awake () {
		txt = GetComponent<Text>();
	}

	/// <summary>
	/// This ends at size 80 with isScale true, so the first toggle after 0.3 s goes to 40.
	/// </summary>
	void OnEnable () {
		txt.fontSize = 40;
		isScale = false;
		noAnim = true;
		timeVal = 0;
		txt.fontSize = 80;
		isScale = true;
	}

	void OnDisable () {
		txt.fontSize = 40;
		isScale = false;
		noAnim = false;
	}

	IEnumerator ScaleAnim () {
		while(true){
			if(noAnim.Equals(false))yield break;

			if(isScale.Equals(false)){
				txt.fontSize = 80;
			}else{
				txt.fontSize = 40;
			}
			isScale = !isScale;
			yield return new WaitForSeconds(0.3f);
		}
	}

	void Update(){
		timeVal += Time.deltaTime;
		// timeVal keeps accumulating while noAnim is false; only OnEnable and a toggle reset it.
		if(noAnim.Equals(false))return;

		if(timeVal >= 0.3f){
			if(isScale.Equals(false)){
				txt.fontSize = 80;
			}else{
				txt.fontSize = 40;
			}
			timeVal = 0;
			isScale = !isScale;
		}
		
	}
}
