using System;
using UnityEngine;

/// <summary>
/// On a hero model: greys it out, and dresses it in the hero's saved weapon and wing.
/// </summary>
public class RoleWeaAndWing : MonoBehaviour
{
    public int roleI;
    [NonSerialized] public bool isBlack;
    private Transform weaponTF;
    private Transform wingTF;

    public void ShowBlack(bool isBlack, bool isCloneWeapon, bool isCloneWing)
    {
        this.isBlack = isBlack;
        Data.SavePlayer player = Data.self.savePlayers[roleI];
        if (isCloneWeapon)
        {
            if (weaponTF)
            {
                Destroy(weaponTF.gameObject);
            }
            weaponTF = UiMgr.self.CloneWeapon(roleI, player.weaponI, transform, transform.parent);
        }
        if (isCloneWing && player.normalWingI >= 0)
        {
            if (wingTF)
            {
                Destroy(wingTF.gameObject);
            }
            wingTF = UiMgr.self.CloneWing(roleI, player.normalWingI, transform, transform.parent);
        }
    }
}
