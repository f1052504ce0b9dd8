using System;
using UnityEngine;

/// <summary>
/// The one-VIP offer panel.
/// </summary>
public class OneVipPanel : MonoBehaviour
{
    /// <summary>
    /// True when the panel popped up by itself rather than from a button.
    /// </summary>
    [NonSerialized] public bool isAutoShow;

    public void showOneVip(bool isAutoShow)
    {
        this.isAutoShow = isAutoShow;
        gameObject.SetActive(true);
    }
}
