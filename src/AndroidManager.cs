using UnityEngine;

/// <summary>
/// Calls Java methods on the Unity player's current activity and keeps the answer in strLog.
/// </summary>
public class AndroidManager : MonoBehaviour {
	public string strLog;

	public void CallJavaFunc (string methodName, string arg, CallBackAnd callBack) {
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				strLog = activity.Call<string> (methodName, arg);
			}
		}
		callBack ();
	}
}
