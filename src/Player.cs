using System;
using UnityEngine;

/// <summary>
/// The hero in battle: its HP, its buffs and their effects, and its win state.
/// </summary>
public class Player : MonoBehaviour
{
    public static Player self;
    public float maxHp = 100f;
    public float hp = 100f;
    public float speed = 5f;
    public GameObject shieldEffect;
    public GameObject magnetEffect;
    public GameObject convertCoinEffect;
    [NonSerialized] public bool isShieldBuff, isMagnetBuff, isConvertCoinBuff, isWin;

    private void Awake()
    {
        self = this;
    }

    public void SetShieldBuff()
    {
        isShieldBuff = true;
        shieldEffect.SetActive(true);
    }

    public void SetMagnetBuff()
    {
        isMagnetBuff = true;
        magnetEffect.SetActive(true);
    }

    public void SetConvertCoinBuff()
    {
        isConvertCoinBuff = true;
        convertCoinEffect.SetActive(true);
    }

    /// <summary>
    /// Heals rate of the max HP, not past the max.
    /// </summary>
    public void SetRecoverHp(float rate)
    {
        hp = Math.Min(maxHp, hp + maxHp * rate);
    }

    public void SetWinState()
    {
        isWin = true;
        speed = 0f;
        GetComponent<Animator>().SetTrigger("Win");
    }
}
