using UnityEngine;

/// <summary>
/// The in-app products on sale, asked of the billing service once the store opens.
/// </summary>
public class InappBillingManager {
	/// <summary>
	/// Product ids, in ProductItemType order.
	/// </summary>
	public static readonly string[] ProductIds = { "goldmagic", "hearts5", "hearts30", "hearts65", "hearts140" };
	public static bool isProductDataReceived = false;

	private static InappBillingManager _instance;
	public static InappBillingManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new InappBillingManager();
			}
			return _instance;
		}
	}

	public void InitProducts()
	{
		BillingService.RequestProducts(ProductIds, OnProductsReceived);
	}

	void OnProductsReceived(string[] products)
	{
		isProductDataReceived = products.Length > 0;
	}
}
