using UnityEngine;

/// <summary>
/// Shown when the game is not an online pack and the device has no network.
/// </summary>
public class OnlinePackPanel : MonoBehaviour
{
}
