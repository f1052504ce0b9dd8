/*
 * Slides five goods items 276 units right on staggered tweens whenever the object is enabled. On
 * disable, after a first enable, it kills those tweens and snaps each item back to the anchored
 * position Awake recorded, so GoodsItems must hold exactly five entries.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class DoShopMove : MonoBehaviour {

    public RectTransform[] GoodsItems;
    [System.NonSerialized]
    public Vector2[] GoodsPosOld = new Vector2[5];
    void Awake() {
        for(int i = 0; i < 5; i++) {
            GoodsPosOld[i] = Vector2.zero;
            GoodsPosOld[i] = GoodsItems[i].anchoredPosition;
        }
    }
    void Start() {
        
    }
    bool isFirst;
    void OnEnable() {
        WindowMove();
        isFirst = true;
    }
    void OnDisable() {
        if (isFirst) {
            WindowBack();
        }
    }
    void Update () {

    }
    // 面板位置移动
    public void WindowMove() {
        for(int i = 0; i < GoodsItems.Length; i++) {
            // Item i takes 0.2*(i+1) seconds, so item 4 lands after 1.0s; unscaled update keeps it
            // moving while the game is paused.
            GoodsItems[i].DOAnchorPos(GoodsPosOld[i] + new Vector2(276,0), 0.2f * (i + 1), false)
                 .SetLoops(1, LoopType.Restart)
                 .SetUpdate(true);
        }
    }

    //复原位置
    public void WindowBack() {
        for(int i = 0; i < GoodsItems.Length; i++) {
            GoodsItems[i].DOKill(false);
            GoodsItems[i].anchoredPosition = GoodsPosOld[i];
        }
    }

}
