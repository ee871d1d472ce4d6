/*
 * Sets the Animator's ScnChange and IsDefault flags to true together.
 */
using UnityEngine;

public class WhiteFadePanelScript : MonoBehaviour {

	public void ScnChangeFalse(){
		GetComponent<Animator>().SetBool("ScnChange",true);
		GetComponent<Animator>().SetBool("IsDefault",true);
	}
}
