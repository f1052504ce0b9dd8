using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The treasure bag that special users get instead of a shop item's payment.
/// </summary>
public class TreasureBuyBag : MonoBehaviour
{
    [NonSerialized] public int shopItemI;

    public void showTreasureBag(int shopItemI, UnityAction onBuy)
    {
        this.shopItemI = shopItemI;
        gameObject.SetActive(true);
    }
}
