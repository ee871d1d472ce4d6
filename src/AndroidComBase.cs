/*
 * Bridges a UI text label to Android: the label starts as a fixed placeholder, CallAndroid invokes
 * a Java method on the current activity only when running on Android, and ResultFromAndroid writes
 * any string it is given into the label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AndroidComBase : MonoBehaviour {
	public Text resuitTxt;
	string resultPrint = "ASKY";

	void Awake() {
		resuitTxt.text = resultPrint;
	}

	public void CallAndroid() {
		if (Application.platform.Equals (RuntimePlatform.Android)) {
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.dorrivo.stepmonster")) {
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("CurrentActivity")) {
					Debug.Log("CallAndroid");
					obj_Activity.Call ("AnswerToUnity");
				}
			}
		}
	}

	public void ResultFromAndroid(string result) {
		resultPrint = result;
		resuitTxt.text = resultPrint;
	}
}
