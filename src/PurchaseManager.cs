/*
 * Lazily created singleton that forwards purchases to the Android store manager. Its static
 * helpers report and request in-app product details through InappBillingManager, which the store
 * page uses on each enable.
 */
using UnityEngine;

public class PurchaseManager
{
    static PurchaseManager _instance = null;

    public static PurchaseManager instance
    {
        get
        {
            if (_instance == null)
                _instance = new PurchaseManager();			
            return _instance;
        }
    }

    public void PurchaseProduct(ProductItemType type)
    {
        AndroidstoreManager.GetInstance().PruchaseProduct(type);

    }

    /// <summary>
    /// 是否已经获得内购的产品信息详情
    /// </summary>
    /// <returns></returns>
    public static bool isProductDataReceived()
    {
        return InappBillingManager.isProductDataReceived;
    }

    public static void RequestProductData()
    {
        InappBillingManager.instance.InitProducts();
    }
}
