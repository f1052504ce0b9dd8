using DG.Tweening;
using UnityEngine;

/// <summary>
/// Drag motion: while enabled, moves by moveBy and starts again in a loop, in unscaled time.
/// </summary>
public class DoMoveRect : MonoBehaviour
{
    public Vector2 moveBy = new Vector2(200f, 0f);
    public float duration = 1f;
    private RectTransform thisRTF;
    private Vector2 initPos;

    private void Awake()
    {
        thisRTF = GetComponent<RectTransform>();
        initPos = thisRTF.anchoredPosition;
    }

    private void OnEnable()
    {
        thisRTF.DOAnchorPos(initPos + moveBy, duration).SetLoops(-1, LoopType.Restart).SetUpdate(true);
    }

    private void OnDisable()
    {
        thisRTF.DOKill();
        thisRTF.anchoredPosition = initPos;
    }
}
