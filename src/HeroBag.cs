using System;
using UnityEngine;

/// <summary>
/// 英雄礼包: the gift bag panel.
/// </summary>
public class HeroBag : MonoBehaviour
{
    /// <summary>
    /// True when the bag popped up by itself rather than from a button.
    /// </summary>
    [NonSerialized] public bool isAutoShow;

    public void showHeroBag(bool isAutoShow)
    {
        this.isAutoShow = isAutoShow;
        gameObject.SetActive(true);
    }
}
