using System;
using UnityEngine;

/// <summary>
/// The skill-4 offer of a hero.
/// </summary>
public class Skill4BuyItemPanel : MonoBehaviour
{
    [NonSerialized] public int playerI;

    public void showSkill4RecommdItem()
    {
        playerI = Data.self.curPlayerI;
        gameObject.SetActive(true);
    }
}
