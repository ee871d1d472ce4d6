/*
 * Animation-end handler: clears isAnim and hides the Pause child.
 */
using UnityEngine;

public class PlayWinScript : MonoBehaviour {

	public void AnimEnd(){
		GetComponent<Animator>().SetBool("isAnim",false);
		transform.FindChild("Pause").gameObject.SetActive(false);
	}

}
