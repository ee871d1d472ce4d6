using UnityEngine;

/// <summary>
/// The screen the steps game shows; HomeManger sets EscapeControl.nowLocate on every change.
/// </summary>
public enum Locate {
	home,
	info,
	charPurchase,
	goldPurchase,
	inGame,
	pause,
	inGameEnd,
	inGameEndBestScore
}

/// <summary>
/// The back key (Escape) acts by nowLocate through HomeManger's public methods.
/// </summary>
public class EscapeControl : MonoBehaviour {
	public Locate nowLocate = Locate.home;
	[SerializeField]
	private HomeManger hMgr;
	[SerializeField]
	private GameObject infoPanel;

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape).Equals (false)) {
			return;
		}
		switch (nowLocate) {
		case Locate.home:
			Application.Quit ();
			break;
		case Locate.inGame:
		case Locate.pause:
			hMgr.Pause ();
			break;
		case Locate.info:
			hMgr.ToggleInfo (infoPanel);
			break;
		case Locate.charPurchase:
			hMgr.HideCharPurchaseWin ();
			break;
		case Locate.goldPurchase:
			hMgr.HideGoldPurchaseWin ();
			break;
		case Locate.inGameEnd:
			hMgr.GoToHome ();
			break;
		case Locate.inGameEndBestScore:
			hMgr.HideBestScoreWin ();
			break;
		}
	}
}
