/*
 * Buys store products and grants what they unlock. Start initializes purchasing with this object
 * as its listener, and OnInitialized keeps the controller that BuyProductID uses. ProcessPurchase
 * matches the product id, writes the unlock prefs, and reports the purchase complete.
 */
using UnityEngine;
using UnityEngine.Purchasing;

// On the object "IAP": buys the products that Menu asks for through the store.
public class Purchaser : MonoBehaviour, IStoreListener
{
	private IStoreController storeController;

	private void Start()
	{
		UnityPurchasing.Initialize(this);
	}

	public void BuyProductID(string productId)
	{
		storeController.InitiatePurchase(productId);
	}

	public void OnInitialized(IStoreController controller)
	{
		storeController = controller;
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		if (e.purchasedProduct.id == "buyallskins")
		{
			Unlock("Skin", gm.Skins.Length, "skinScreen");
		}
		if (e.purchasedProduct.id == "buyallhats")
		{
			Unlock("Hat", gm.Hats.Length, "hatScreen");
		}
		if (e.purchasedProduct.id == "gp_no_ads")
		{
			PlayerPrefs.SetInt("NoAds", 1);
		}
		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// Sets key plus index to 1 for indices 1 to count - 1; with 4 skins that is Skin1 to Skin3.
	/// Index 0 is skipped, matching Shop's lockless button 0. Rerunning each lock's Start then
	/// shows the new state on the open screen.
	/// </summary>
	private void Unlock(string key, int count, string screen)
	{
		for (int i = 1; i < count; i++)
		{
			PlayerPrefs.SetInt(key + i, 1);
		}
		foreach (Transform button in GameObject.Find(screen).transform)
		{
			Transform lockSkin = button.Find("lock");
			if (lockSkin != null)
			{
				lockSkin.GetComponent<LockSkin>().Start();
			}
		}
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.Log("Purchase " + product.id + " failed: " + reason);
	}
}
