/*
 * Wraps the billing library for in-app purchases. A single instance subscribes to its events in
 * Start and then initialises it. Each event is passed on to the static purchaseListener when one
 * is set. Completed purchases of the four coin packs credit coins through PelneVia's VideoAds and
 * close the current scene's coin shop before the listener hears of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class IAPController : MonoBehaviour
{
	public static IAPController Instance;
	public static IPurchaseListener purchaseListener;

	void Awake()
	{
		// Keeps the first instance; any later one destroys its whole GameObject at once.
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	void Start()
	{
		InitUnibill();
	}

	void InitUnibill()
	{
		// Handlers are attached before Initialise so events raised while it runs reach them.
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		Unibiller.onPurchaseDeferred += onDeferred;
		Unibiller.Initialise();
	}

	public void PurchaseItem(string id)
	{
		Unibiller.initiatePurchase(id);
	}

	public void ClearTransactions()
	{
		Unibiller.clearTransactions();
	}

	public void RestoreTransactions()
	{
		Unibiller.restoreTransactions();
	}

	// ------------ Delegate methods ------------

	void onBillerReady(UnibillState state){
        if (purchaseListener != null) {
            purchaseListener.onBillerReady(state);
        }
		
	}

	void onTransactionsRestored (bool success) { 
        if (purchaseListener != null) {
            purchaseListener.onTransactionsRestored(success);
        }
		
	}

	void onCancelled (PurchasableItem item) {
        if (purchaseListener != null) {
            purchaseListener.onCancelled(item);
        }
	}

	void onFailed (PurchasableItem item) {
        if (purchaseListener != null) {
            purchaseListener.onFailed(item);
        }
	}

    private static Dictionary<string, int> js;
	void onPurchased (PurchaseEvent e) {
        PurchasableItem pi = e.PurchasedItem;
		// Unknown ids grant nothing here but still reach the listener below.
		switch (pi.Id) {
		case "com.dravelia.test.100goldcoins":
			PelneVia.pelneVia.VideoAds.AddCoin(100);
			backtoshop ();
			break;
		case "com.dravelia.test.250goldcoins":
			PelneVia.pelneVia.VideoAds.AddCoin(250);
			backtoshop ();
			break;
		case "com.dravelia.test.500goldcoins":
			PelneVia.pelneVia.VideoAds.AddCoin(500);
			backtoshop ();
			break;
		case "com.dravelia.test.1000goldcoins":
			PelneVia.pelneVia.VideoAds.AddCoin(1000);
			backtoshop ();
			break;
		default:
			break;
		}
        if (purchaseListener != null) {
            purchaseListener.onPurchased(e);
        }
	}
	
	void onDeferred (PurchasableItem item) {
        if (purchaseListener != null) {
            purchaseListener.onDeferred(item);
        }
	}


	//close shop when buy done
	void backtoshop(){
		// Scene index 1 closes the home cart and 3 the gameplay store; any other scene leaves the
		// shop open.
		if (Application.loadedLevel == 1) {
			Home.home.CartUI.GetComponent<CartController> ().CloseGetCoin ();
		} else if (Application.loadedLevel == 3) {
			GPButtonController.buttoncontroller.StoreUI.GetComponent<CartController> ().CloseGetCoin ();
		}
	}
}
