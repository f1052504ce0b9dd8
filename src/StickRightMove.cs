/*
 * Moves SkillRTF with an InCubic anchored tween lasting moveSpeed seconds, back to InitPos on hide
 * and out to EndPos on show.
 */
using DG.Tweening;
using UnityEngine;

public class StickRightMove : MonoBehaviour
{
    public Vector3 EndPos;
    public Vector3 InitPos;
    public float moveSpeed = 0.7f;
    public RectTransform SkillRTF;

    public void hideThisTF()
    {
        this.SkillRTF.DOAnchorPos3D(this.InitPos, this.moveSpeed, false).SetEase<Tweener>(Ease.InCubic);
    }

    public void ShowThisTF()
    {
        this.SkillRTF.DOAnchorPos3D(this.EndPos, this.moveSpeed, false).SetEase<Tweener>(Ease.InCubic);
    }
}
