using System;
using UnityEngine;

/// <summary>
/// 特惠礼包: the gift bag panel.
/// </summary>
public class SaleBag : MonoBehaviour
{
    /// <summary>
    /// True when the bag popped up by itself rather than from a button.
    /// </summary>
    [NonSerialized] public bool isAutoShow;

    public void showSaleBag(bool isAutoShow)
    {
        this.isAutoShow = isAutoShow;
        gameObject.SetActive(true);
    }
}
