using System;
using UnityEngine;

/// <summary>
/// The hero buy bag that special users get; sdkId is the charge it stands for.
/// </summary>
public class PlayerBuyBag : MonoBehaviour
{
    [NonSerialized] public int sdkId;
}
