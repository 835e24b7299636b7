// Stand-in for Unity IAP (UnityEngine.Purchasing) and the store behind it. The store answers every purchase as
// failed: nothing here is ever paid. Only a caller of the listener's own ProcessPurchase makes one succeed.
namespace UnityEngine.Purchasing
{
	public enum PurchaseProcessingResult { Complete, Pending }

	public enum PurchaseFailureReason { PaymentDeclined }

	public class Product
	{
		public string id;
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller);

		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener) { listener.OnInitialized(new Store { listener = listener }); }

		class Store : IStoreController
		{
			internal IStoreListener listener;

			public void InitiatePurchase(string productId)
			{
				Debug.Log("[store] " + productId + ": unpaid");
				listener.OnPurchaseFailed(new Product { id = productId }, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
