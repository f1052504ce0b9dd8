using System;
using UnityEngine;

/// <summary>
/// Weapon upgrade costs of one hero, one entry per weapon.
/// </summary>
[Serializable]
public class WeaponUpCost
{
    [Serializable]
    public class WeaponCost
    {
        public int advanceNeedJewel;
        public int CoinBase;
        public int CoinAddWithLevel;
    }

    public WeaponCost[] Cost;
}
