using UnityEngine;
using Prime31;


/// <summary>
/// Wraps the Google Play billing plugin for in-app purchases.
/// </summary>
public class IABUIManager : MonoBehaviourGUI {

	// Use this for initialization
	void Start () {
	
		// initialize the plugin first!
		var key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		
		// The plugin must be initialised before any purchase call below.
		GoogleIAB.init( key );
	}

	public void StartPurchaseItem(string productId)
	{
		GoogleIAB.purchaseProduct(productId);
	}
}
