using UnityEngine;

/// <summary>
/// Buys an in-app product from the billing service. A paid purchase grants its hearts or the gold
/// magic; an unpaid one grants nothing and the store says so.
/// </summary>
public class AndroidstoreManager {
	private static AndroidstoreManager _instance;

	public static AndroidstoreManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new AndroidstoreManager();
		}
		return _instance;
	}

	public void PruchaseProduct(ProductItemType type)
	{
		if (type == ProductItemType.Default)
		{
			return;
		}
		UIDataMgr.instance.UIStore.InappPurchaseWaiting("on");
		BillingService.Purchase(InappBillingManager.ProductIds[(int)type], (id, paid) => OnPurchased(type, paid));
	}

	void OnPurchased(ProductItemType type, bool paid)
	{
		if (!paid)
		{
			UIDataMgr.instance.UIStore.InappPurchaseWaiting("purchase not completed");
			return;
		}
		if (type == ProductItemType.GoldMagic)
		{
			CoinDoubler.SetActive(true);
		}
		else
		{
			PlayerStats.healthKit += Hearts(type);
			PlayerStats.boughthealthkit += Hearts(type);
			PlayerStats.SaveStatistics("heart");
		}
		UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
		UIDataMgr.instance.setUIHearts(PlayerStats.healthKit);
		UIDataMgr.instance.UIStore.InappPurchaseWaiting("purchase completed");
	}

	static int Hearts(ProductItemType type)
	{
		switch (type)
		{
		case ProductItemType.Hearts5:
			return 5;
		case ProductItemType.Hearts30:
			return 30;
		case ProductItemType.Hearts65:
			return 65;
		case ProductItemType.Hearts140:
			return 140;
		default:
			return 0;
		}
	}
}
