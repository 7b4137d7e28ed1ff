/*
 * Inspector entry pairing a store product ID with its IAP product type and a game item category.
 */
using System;
using UnityEngine.Purchasing;

[Serializable]
public class PurchaseID_Controller
{
    public string purchaseID = string.Empty;

    public ProductType purchaseableType;

    public ItemType itemType;
}
