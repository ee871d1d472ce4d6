/*
 * Runs a named Java method through AndroidManager on Android and appends its log to a text field
 * when the callback fires; other platforms just show a message.
 */
using UnityEngine;
using UnityEngine.UI; 

public class GameManager2 : MonoBehaviour {

	[SerializeField]
	private Text txt;

	[SerializeField]
	private AndroidManager aMgr;

	public void BtnClick(string javaMeName){
		if (Application.platform != RuntimePlatform.Android) {
				txt.text = "Window!";
				return;
		}

		Debug.Log("00000000000000000000000000000000000000");
		Debug.Log("00000000000000000000000000000000000000");
		aMgr.CallJavaFunc (javaMeName, "test",new CallBackAnd(UpdateTxt));
	}

	public void UpdateTxt(){
		txt.text += "\n" + aMgr.strLog;
	}

}

/// <summary>
/// Parameterless callback type passed to CallJavaFunc.
/// </summary>
public delegate void CallBackAnd();
