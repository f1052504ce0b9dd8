using UnityEngine;

public class Enemy : MonoBehaviour
{
    public int hp = 100;

    /// <summary>
    /// Loses damage HP; at 0 it dies and goes away.
    /// </summary>
    public void SetReceiveAttack(int damage, Vector3 force)
    {
        hp = System.Math.Max(0, hp - damage);
        if (hp == 0)
        {
            gameObject.SetActive(false);
        }
    }
}
