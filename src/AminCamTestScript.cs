using UnityEngine;
using UnityEngine.Experimental.Director;
using UnityEngine.UI;
using Vuforia;

public class AminCamTestScript : MonoBehaviour {

    [SerializeField]
    private Text ScreenText;

	void Update () 
	{

#if !UNITY_IOS
		CloseApp();
#endif

	}

#if !UNITY_IOS
    public void CloseApp()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void keyrecieve(string keyevent)
    {
        Debug.Log("keyrecieve_unity");

        ScreenText.text += "\n" + keyevent;

    }

    public void clearText()
    {
        ScreenText.text = string.Empty;
    }
#endif
}
