/*
 * Shows a blinking start prompt 3.5 s after the intro opens and loads scene 1 when RobyLoad is
 * called.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class introSceneManager : MonoBehaviour 
{

	[SerializeField]
	private RawImage clickStart;
	[SerializeField]
	private GameObject touchToEnxtScene;

	bool isClickStart;
	float showHideImageF;

	void Awake()
	{
		QualitySettings.shadowDistance = 10;
		clickStart.gameObject.SetActive (false);
		touchToEnxtScene.SetActive (false);

	}

	// Use this for initialization
	IEnumerator Start () 
	{
		yield return new WaitForSeconds (3.5f);
		clickStart.gameObject.SetActive (true);
		touchToEnxtScene.SetActive (true);
		isClickStart = true;
	}

	// Update is called once per frame
	void Update () 
	{
		if(isClickStart)
		{
			// Alpha is the absolute value of sin(2t), so the prompt fades in and out about every
			// 1.57 s.
			clickStart.color = new Color (1, 1, 1, Mathf.Abs(Mathf.Sin(showHideImageF)));
			showHideImageF += Time.deltaTime * 2;
		}
		
	}

	public void RobyLoad()
	{
		Debug.Log ("Check");
		Application.LoadLevel (1);
	}

}
