/*
 * Serializable record for one in-app product: separate Android and iOS ids and product types, a
 * generic id, a coin index, a purchase type and a coin total held as a string.
 */
using System;
using UnityEngine.Purchasing;

[Serializable]
public class IAPDetails
{
    public string Android_ProductId { get; set; }

    public ProductType Android_ProductType { get; set; }

    public string iOS_ProductId { get; set; }

    public string ProductId { get; set; }

    public ProductType iOS_ProductType { get; set; }

    public int CoinIndex { get; set; }

    public PhoenixIAPModel.TypePurchase Type { get; set; }

    public string TotalCoins { get; set; }
}
