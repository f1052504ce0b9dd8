using DG.Tweening;
using UnityEngine;

/// <summary>
/// Click pulse: while enabled, scales to endScale and back in a loop, in unscaled time.
/// </summary>
public class DoScale : MonoBehaviour
{
    public Vector3 endScale = new Vector3(0.8f, 0.8f, 1f);
    public float duration = 0.5f;
    private Vector3 initScale;

    private void Awake()
    {
        initScale = transform.localScale;
    }

    private void OnEnable()
    {
        transform.DOScale(endScale, duration).SetLoops(-1, LoopType.Restart).SetUpdate(true);
    }

    private void OnDisable()
    {
        transform.DOKill();
        transform.localScale = initScale;
    }
}
