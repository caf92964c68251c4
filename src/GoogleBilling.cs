/*
 * Sets up in-app billing. init registers the product ids and waits for setup to finish, and a
 * purchased music pack is then recorded in Data. Next, product details are fetched, and isInited
 * is set only if that succeeds. Each handler unsubscribes itself, so it runs once per
 * subscription.
 */
using UnityEngine;

public class GoogleBilling : MonoBehaviour {

	public static void init() {

		AndroidInAppPurchaseManager.instance.addProduct (PurchaseType.FREEZE1);
		AndroidInAppPurchaseManager.instance.addProduct (PurchaseType.FREEZE2);
		AndroidInAppPurchaseManager.instance.addProduct (PurchaseType.FREEZE3);
		AndroidInAppPurchaseManager.instance.addProduct (PurchaseType.MUSIC);
		AndroidInAppPurchaseManager.instance.addProduct (PurchaseType.SKIP1);
		AndroidInAppPurchaseManager.instance.addProduct (PurchaseType.SKIP2);
		AndroidInAppPurchaseManager.instance.addProduct (PurchaseType.SKIP3);
		AndroidInAppPurchaseManager.instance.addProduct (PurchaseType.UBER1);
		AndroidInAppPurchaseManager.instance.addProduct (PurchaseType.UBER2);
		AndroidInAppPurchaseManager.instance.addProduct (PurchaseType.UBER3);
		
		AndroidInAppPurchaseManager.instance.addEventListener ("on_billing_setup_finished", OnBillingConnected);
		// The setup listener is added before the store is loaded with the key held in Data, so the
		// setup result is caught.
		AndroidInAppPurchaseManager.instance.loadStore (Data.publicKey);
	
	}

	public static void purchase(string SKU) {

		AndroidInAppPurchaseManager.instance.purchase(SKU);
	}



	private static bool _isInited = false;
	public static bool isInited {
		get {
			return _isInited;
		}
	}

	private static void OnBillingConnected(CEvent e) {
		BillingResult result = e.data as BillingResult;
		// Removed before the result is checked, so a failed setup is not handled again by this
		// listener.
		AndroidInAppPurchaseManager.instance.removeEventListener ("on_billing_setup_finished", OnBillingConnected);
		if(result.isSuccess) {
			// Ownership of the music pack is written to Data at once and saved with SpecialWrite.
			if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased("music_tracks")){
				Data.tracks = true;
				Data.SpecialWrite();
			}
			//Now we can check our billing inventory

			AndroidInAppPurchaseManager.instance.retrieveProducDetails ();
			AndroidInAppPurchaseManager.instance.addEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);


		}
	}
	
	private static void OnRetriveProductsFinised(CEvent e) {
		BillingResult result = e.data as BillingResult;
		AndroidInAppPurchaseManager.instance.removeEventListener ("on_retrieve_produc_finished", OnRetriveProductsFinised);
		
		if(result.isSuccess) {

			// isInited stays false after a failed retrieval, because nothing in this class
			// requests the details again.
			_isInited = true;
		
		} else {
		}

	}
}
