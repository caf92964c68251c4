// Stand-in for the phone's in-app billing service; it answers unpaid unless a test calls SetPaidForTest(true).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchaseTemplate {
	public string SKU;

	public GooglePurchaseTemplate(string sku) {
		SKU = sku;
	}
}

public class BillingResult {
	public bool isSuccess;
	public GooglePurchaseTemplate purchase;

	public BillingResult(bool isSuccess, GooglePurchaseTemplate purchase) {
		this.isSuccess = isSuccess;
		this.purchase = purchase;
	}
}

public class BillingInventory {
	public List<string> purchased = new List<string>();

	public bool IsProductPurchased(string sku) {
		return purchased.Contains(sku);
	}
}

public class AndroidInAppPurchaseManager : Singletone<AndroidInAppPurchaseManager> {
	public BillingInventory inventory = new BillingInventory();
	public List<string> products = new List<string>();
	private bool paid = false;	// a fresh instance (also after Player.Reset) is unpaid

	// for tests only
	public void SetPaidForTest(bool paid) {
		this.paid = paid;
	}

	public void addProduct(string sku) {
		if(!products.Contains(sku))
			products.Add(sku);
	}

	public void loadStore(string key) {
		StartCoroutine(Answer("on_billing_setup_finished", new BillingResult(true, null)));
	}

	public void retrieveProducDetails() {
		StartCoroutine(Answer("on_retrieve_produc_finished", new BillingResult(true, null)));
	}

	// An item still owned (not consumed) is refused, as the store does.
	public void purchase(string sku) {
		bool ok = paid && !inventory.IsProductPurchased(sku);
		if(ok)
			inventory.purchased.Add(sku);
		Debug.Log("Billing: purchase of " + sku + (ok ? " paid" : paid ? " refused: already owned" : " not paid"));
		StartCoroutine(Answer("on_product_purchased", new BillingResult(ok, new GooglePurchaseTemplate(sku))));
	}

	public void consume(string sku) {
		inventory.purchased.Remove(sku);
	}

	private IEnumerator Answer(string eventName, BillingResult result) {
		yield return null;
		dispatch(eventName, result);
	}
}
