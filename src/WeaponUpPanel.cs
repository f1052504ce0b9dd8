using UnityEngine;

/// <summary>
/// The weapon upgrade panel.
/// </summary>
public class WeaponUpPanel : MonoBehaviour
{
    public void showWeaponPanelNormal()
    {
        gameObject.SetActive(true);
    }
}
