using UnityEngine;
using EncryptSystem;

/// <summary>
/// A tab of the character shop for character charNum; its state is saved through EncryptC.
/// </summary>
public class CharTabScript : MonoBehaviour {
	public ChState chState;
	public string price = "0";
	[SerializeField]
	private int charNum;
	[SerializeField]
	private HomeManger hMgr;
	[SerializeField]
	private IntroShowCharScript showChar;

	/// <summary>
	/// Loads the saved state when the shop window first turns on.
	/// </summary>
	void Awake () {
		if (EncryptC.HasKey ("ChState" + charNum)) {
			chState = (ChState)int.Parse (EncryptC.GetString ("ChState" + charNum, EncryptC.SecKey ()));
		}
	}

	void SaveState () {
		EncryptC.SetString ("ChState" + charNum, ((int)chState).ToString (), EncryptC.SecKey ());
	}

	/// <summary>
	/// Buys the character when the gold reaches its price, or selects it once owned.
	/// </summary>
	public void ClickTab () {
		switch (chState) {
		case ChState.noPurchase:
			if (int.Parse (EncryptC.GetString ("Gold", EncryptC.SecKey ())) < int.Parse (price)) {
				return;
			}
			hMgr.GoldUpdate ((-int.Parse (price)).ToString ());
			chState = ChState.Purchase;
			SaveState ();
			break;
		case ChState.Purchase:
			for (int i = 0; i < transform.parent.childCount; i++) {
				CharTabScript tab = transform.parent.GetChild (i).GetComponent<CharTabScript> ();
				if (tab.chState.Equals (ChState.selected)) {
					tab.chState = ChState.Purchase;
					tab.SaveState ();
				}
			}
			chState = ChState.selected;
			SaveState ();
			EncryptC.SetString ("SelChar", charNum.ToString (), EncryptC.SecKey ());
			showChar.ReInst ();
			break;
		}
		hMgr.LowPriceCharacterSearch ();
	}
}
