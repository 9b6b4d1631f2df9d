/*
 * Shows one store item's localized title and price on a button and buys it through IAPController
 * when pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemButtonController : MonoBehaviour
{
	public Text textItemName;
	public Text textItemPrice;
	public string itemID;
	public string PriceFake;

	private Button button;

	void Awake()
	{
		button = GetComponent<Button>();
		UpdateDisplay();
	}

	public void Purchase()
	{
		IAPController.Instance.PurchaseItem(itemID);
	}

	public void UpdateDisplay()
	{
		PurchasableItem pi = Unibiller.GetPurchasableItemById(itemID);

		// Exceptions in either block are swallowed so the button is still made interactable.
		try
		{
			if (textItemName != null)
			{
				textItemName.text = pi.localizedTitle;
			}
		}
		catch { }

		try
		{
			// An empty localized price shows PriceFake instead.
			if (textItemPrice != null && !string.IsNullOrEmpty(pi.localizedPriceString))
			{
				textItemPrice.text = pi.localizedPriceString;
			}
			else
			{
				textItemPrice.text = PriceFake;
			}
		}
		catch { }


		if (button == null){
			button = GetComponent<Button>();
		}
		button.interactable = true;
	}
}
