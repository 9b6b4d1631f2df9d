/// <summary>
/// Callbacks for a billing flow: readiness, restore result and each purchase outcome.
/// </summary>
public interface IPurchaseListener {
	void onBillerReady(UnibillState state);
	void onTransactionsRestored(bool success);
	void onCancelled(PurchasableItem item);
	void onFailed(PurchasableItem item);
	void onDeferred(PurchasableItem item);
	void onPurchased(PurchaseEvent e);
}
