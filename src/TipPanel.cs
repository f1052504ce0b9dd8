using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message to the player.
/// </summary>
public class TipPanel : MonoBehaviour
{
    public Text tipText;

    public void SetTip(string tip)
    {
        tipText.text = tip;
        gameObject.SetActive(true);
    }
}
