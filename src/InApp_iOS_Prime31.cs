/*
 * Wraps Prime31's StoreKit binding for iOS purchases: Start requests product data for five fixed
 * identifiers, and the public methods buy one unit of a given product or restore earlier completed
 * transactions.
 */
using UnityEngine;
using Prime31;

public class InApp_iOS_Prime31 : MonoBehaviour
{
	void Start()
	{
		var can = StoreKitBinding.canMakePayments();
		var products = new string[] { "buyapp_001", "inapp_001", "inapp_002", "inapp_003", "inapp_004" };
		StoreKitBinding.requestProductData( products );
	}

	public void InAppPurchase_iOS(string product = "")
	{
		StoreKitBinding.purchaseProduct( product, 1 );
	}
	
	public void RestorePurchase()
	{
		StoreKitBinding.restoreCompletedTransactions();
	}
}
