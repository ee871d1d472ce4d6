using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the open popup windows in order of orderNum and closes them.
/// </summary>
public class PopupController : MonoBehaviour {
	private List<PopupWin> popWins = new List<PopupWin> ();

	/// <summary>
	/// Shows popupWin; withMethod runs when it closes. With isCloseOthers the open windows close first;
	/// onShow runs once it is shown.
	/// </summary>
	public void AddPopWin (GameObject popupWin, int orderNum, System.Action withMethod, bool isCloseOthers, System.Action onShow) {
		if (isCloseOthers.Equals (true)) {
			CloseWindowAny ();
		}
		popupWin.SetActive (true);
		popWins.Insert (popWins.FindLastIndex (p => p.orderNum <= orderNum) + 1, new PopupWin (popupWin, orderNum, withMethod));
		if (onShow != null) {
			onShow ();
		}
	}

	/// <summary>
	/// Closes every open window from the top, calling each one's WithMethod.
	/// </summary>
	public void CloseWindowAny () {
		PopupWin[] open = popWins.ToArray ();
		popWins.Clear ();
		for (int i = open.Length - 1; i >= 0; i--) {
			open [i].popupWin.SetActive (false);
			if (open [i].WithMethod != null) {
				open [i].WithMethod ();
			}
		}
	}
}
