// Stand-in for Unibill in-app billing: no store answers, so a purchase fails unless a test pays for it.
using System;
using System.Collections.Generic;
public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }
public class PurchasableItem { public string Id, localizedTitle = "", localizedPriceString = ""; }
public class PurchaseEvent { public PurchasableItem PurchasedItem; }
public static class Unibiller {
	static readonly List<string> bought = new List<string>();
#pragma warning disable 67 // cancelled and deferred never come without a store
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled, onPurchaseFailed, onPurchaseDeferred;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static void Initialise() { onBillerReady?.Invoke(UnibillState.SUCCESS); }
	public static PurchasableItem GetPurchasableItemById(string id) { return new PurchasableItem { Id = id }; }
	public static void initiatePurchase(string id) { onPurchaseFailed?.Invoke(GetPurchasableItemById(id)); }
	// Stand-in only, called by tests: the store pays for id.
	public static void PayForTest(string id) {
		bought.Add(id);
		onPurchaseCompleteEvent?.Invoke(new PurchaseEvent { PurchasedItem = GetPurchasableItemById(id) });
	}
	public static void restoreTransactions() { onTransactionsRestored?.Invoke(true); }
	public static void clearTransactions() { bought.Clear(); }
}
