using System;
using UnityEngine;

/// <summary>
/// 仇人礼包: the gift bag panel.
/// </summary>
public class GreenBag : MonoBehaviour
{
    /// <summary>
    /// True when the bag popped up by itself rather than from a button.
    /// </summary>
    [NonSerialized] public bool isAutoShow;

    public void showGreenBag(bool isAutoShow)
    {
        this.isAutoShow = isAutoShow;
        gameObject.SetActive(true);
    }
}
