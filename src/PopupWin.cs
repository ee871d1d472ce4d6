/*
 * Bundles a popup window object with its order number and an action.
 */
using UnityEngine;

internal struct PopupWin
{
    public GameObject popupWin;
    public int orderNum;
    public System.Action WithMethod;

    public PopupWin(GameObject pw, int oNum, System.Action wd)
    {
        popupWin = pw;
        orderNum = oNum;
        WithMethod = wd;
    }
}
