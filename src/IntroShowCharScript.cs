/*
 * Spawns the character chosen by the stored "SelChar" index under pStep, storing "0" first if no
 * choice exists; ReInst swaps it for a new copy.
 */
using UnityEngine;
using EncryptSystem;

public class IntroShowCharScript : MonoBehaviour {

	[SerializeField]
	private Transform[] character;
	[SerializeField]
	private Transform pStep;
	[SerializeField]
	private HomeManger hMgr;


	void Awake(){
		character = hMgr.character;
		if(EncryptC.HasKey("SelChar") == false){
			EncryptC.SetString("SelChar","0",EncryptC.SecKey());
		}
		InstCh();
	}

	void InstCh(){
		// The stored value must parse as an int within the bounds of character, or this throws.
		string isChVal = EncryptC.GetString("SelChar",EncryptC.SecKey());
		GameObject sObj = Instantiate(character[int.Parse(isChVal)].gameObject);
		sObj.transform.parent = pStep;
		sObj.transform.localPosition = Vector3.zero;
		sObj.name = "SelCh";
	}

	void DelCh(){
		if(pStep.GetChild(0) != null){
			Destroy(pStep.GetChild(0).gameObject);
		}
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so the old and new characters coexist until
	/// then.
	/// </summary>
	public void ReInst(){
		DelCh();
		InstCh();
	}


}
