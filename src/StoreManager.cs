/*
 * Wraps Unity IAP as a process-wide singleton. Creating Instance registers the products from
 * StoreHelper and starts asynchronous initialization, which ends in OnInitialized or
 * OnInitializeFailed. IsReady stays false, and purchases are refused, until OnInitialized stores
 * the controller. Purchase only starts a transaction. Its outcome arrives later through
 * ProcessPurchase or OnPurchaseFailed, which pass the product to each registered
 * StoreManagerListener in the order they were added.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class StoreManager : IStoreListener
{
	/// <summary>
	/// Created when the type initializes, and that creation starts store setup.
	/// </summary>
	public static StoreManager Instance = new StoreManager();
	private IStoreController _storeController;
	private IExtensionProvider _storeExtensionProvider;
	private System.Collections.Generic.List<StoreManagerListener> _listenerList = new System.Collections.Generic.List<StoreManagerListener>();

	public StoreManager()
	{
		Debug.Log("setup store manager");
		var module = StandardPurchasingModule.Instance();
		var builder = ConfigurationBuilder.Instance(module);
		StoreHelper.PopulateStore(builder);
		UnityPurchasing.Initialize(this, builder);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("Billing initialized");
		_storeController = controller;
		_storeExtensionProvider = extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("Billing failed to initialize!");
		switch (error)
		{
			case InitializationFailureReason.AppNotKnown:
				Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
				break;
			case InitializationFailureReason.PurchasingUnavailable:
				// Ask the user if billing is disabled in device settings.
				Debug.Log("Billing disabled!");
				break;
			case InitializationFailureReason.NoProductsAvailable:
				// Developer configuration error; check product metadata.
				Debug.Log("No products available for purchase!");
				break;
		}
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
		Debug.Log("Receipt: " + e.purchasedProduct.receipt);

		foreach (var k in _listenerList) {
			k.OnPurchaseSuccessInternal(e.purchasedProduct);
		}

		// Complete tells Unity IAP that the purchase is finished, so it is not delivered again on
		// a later launch; listeners must grant the goods inside their callback.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
	{
		Debug.Log("Purchase failed: " + i.definition.id);
		Debug.Log(p);

		foreach (var k in _listenerList) {
			k.OnPurchaseFailedInternal(i);
		}
	}

	public void Purchase(string productId)
	{
		Debug.Log("Purchase: " + productId);
		if (IsReady() && IsProductReady(productId)) {
			Debug.Log("Purchase success: " + productId);
			_storeController.InitiatePurchase(productId);
		} else {
			Debug.Log("Purchase failed: " + productId);
		}
	}

	public bool IsReady()
	{
		return _storeController != null && _storeExtensionProvider != null;
	}

	/// <summary>
	/// This dereferences _storeController, so call it only after IsReady returns true, as Purchase
	/// and ShopPanel do.
	/// </summary>
	public bool IsProductReady(string productId)
	{
		Product product = _storeController.products.WithID(productId);
		return product != null && product.availableToPurchase;
	}

	public Product GetProduct(string productId)
	{
		Product product = _storeController.products.WithID(productId);
		return product;
	}

	/// <summary>
	/// Duplicates are allowed and are notified once per entry; RemoveListener drops only one
	/// occurrence.
	/// </summary>
	public void AddListener(StoreManagerListener listener)
	{
		_listenerList.Add(listener);
	}

	public void RemoveListener(StoreManagerListener listener)
	{
		_listenerList.Remove(listener);
	}
}

public interface StoreManagerListener
{
	void OnPurchaseSuccessInternal(Product p);

	void OnPurchaseFailedInternal(Product p);
}
