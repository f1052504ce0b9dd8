/*
 * A pickup that reacts when a collider on Data.self.playerLayer enters its trigger. It applies the
 * effect chosen by propEnum to Player.self or the area around it, plays effectAC if one is set,
 * and destroys itself.
 */
using UnityEngine;
using System;

public class Prop : MonoBehaviour 
{
    public PropEnum propEnum;
    public float effectRadius;
    public GameObject effectObj;
    public AudioClip effectAC;

    public enum PropEnum
    {
        Shield,
        Bomb,
        ChangeCoin,
        Hp,
        Magnet,
    }

    private void Start()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            this.SetEffect();
            // The effect runs before Destroy, which Unity carries out at the end of the frame.
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    private void SetEffect()
    {
        switch (this.propEnum)
        {
            case PropEnum.Shield:
                Player.self.SetShieldBuff();
                break;
            case PropEnum.Bomb:
                // Bomb spawns effectObj on each enemy within effectRadius and passes
                // Int32.MaxValue as the attack; each collider on the enemy mask needs an Enemy
                // component.
                Collider[] cols = Physics.OverlapSphere(this.transform.position, this.effectRadius, Data.self.enemyLayerMask);
                for (int i = 0; i < cols.Length; i++)
                {
                    Data.self.objectPool.SetSpawn(this.effectObj, cols[i].transform.position, Quaternion.identity, null, true);
                    cols[i].GetComponent<Enemy>().SetReceiveAttack(Int32.MaxValue, Vector3.zero);
                }
                // A second sweep over triggerLayerMask ends only the colliders tagged DangerProp.
                cols = Physics.OverlapSphere(this.transform.position, this.effectRadius, Data.self.triggerLayerMask);
                for (int i = 0; i < cols.Length; i++)
                {
                    if (cols[i].CompareTag("DangerProp"))
                    {
                        Data.self.objectPool.SetSpawn(this.effectObj, cols[i].transform.position, Quaternion.identity, null, true);
                        cols[i].GetComponent<SceneProp>().SetDead();
                    }
                }
                break;
            case PropEnum.ChangeCoin:
                Player.self.SetConvertCoinBuff();
                break;
            case PropEnum.Hp:
                Player.self.SetRecoverHp(0.35f);
                break;
            case PropEnum.Magnet:
                Player.self.SetMagnetBuff();
                break;
        }
        if (this.effectAC != null)
        {
            Data.self.SetPlayEffectAC(this.effectAC);
        }
    }
}
