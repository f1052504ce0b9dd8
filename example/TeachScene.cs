// The tutorial overlay of the Main scene and its stages, as a scene file would hold them.
using UnityEngine;
using static Host;

public static class TeachScene
{
    /// <summary>
    /// Needs ui.selectRolePanel already built, since the stages point at its roles and wing button.
    /// </summary>
    public static TeachPanel Build(Transform canvas, UiMgr ui)
    {
        TeachPanel teach = Add<TeachPanel>("TeachPanel", canvas, false);
        Transform t = teach.transform;
        teach.maskBgTF = (RectTransform)Go("Mask", t).transform;
        // The hand starts at y -400 under its parent, with its scale and move tweens disabled.
        teach.HandParentRTF = (RectTransform)Go("HandParent", t, true, 0, -400).transform;
        teach.HandRTF = (RectTransform)Go("Hand", teach.HandParentRTF).transform;
        teach.handDoScale = teach.HandRTF.gameObject.AddComponent<DoScale>();
        teach.handDoMoveRect = teach.HandRTF.gameObject.AddComponent<DoMoveRect>();
        teach.handDoScale.enabled = false;
        teach.handDoMoveRect.enabled = false;
        teach.explainTF = Go("Explain", t).transform;
        teach.explainText = Txt("Text", teach.explainTF);

        Transform roles = ui.selectRolePanel.roles.transform;
        Transform wingBtn = ui.selectRolePanel.nextBtnTF;
        // Each stage has one move: the object to lift, its parent, the object it sat above (null
        // for the first) and the mask as target. The second stage's original top is the sibling
        // created before WingBtn.
        teach.startTeachStages = new[]
        {
            Stage(roles.GetChild(0), roles, null, teach.maskBgTF, "点击扎克，选择他出战", TeachPanel.ExplainEnum.Middle, TeachPanel.HandEnum.Click, false),
            Stage(wingBtn, wingBtn.parent, wingBtn.parent.GetChild(wingBtn.GetSiblingIndex() - 1), teach.maskBgTF, "点击进入下一步", TeachPanel.ExplainEnum.Bottom, TeachPanel.HandEnum.Click, false),
        };
        teach.secondCapterTeachStages = new[]
        {
            Stage(roles.GetChild(1), roles, roles.GetChild(0), teach.maskBgTF, "滑动或点击切换英雄", TeachPanel.ExplainEnum.Top, TeachPanel.HandEnum.Drag, true),
        };
        // All the other stage lists share one empty array.
        teach.gameTeachStages = teach.skill0TeachStages = teach.skill1TeachStages = teach.petTeachStages = teach.playerUpTeachStages =
            teach.weaponUpTeachStages = teach.WeaponFreeAdvanceTeachStages = teach.WingExperienceTeachStages = new TeachPanel.TeachStage[0];
        return teach;
    }

    /// <summary>
    /// Each stage wraps a single TeachMove.
    /// </summary>
    private static TeachPanel.TeachStage Stage(Transform teachTF, Transform originalParent, Transform originalTop, Transform targetTop,
        string explain, TeachPanel.ExplainEnum explainEnum, TeachPanel.HandEnum handEnum, bool isPause) =>
        new TeachPanel.TeachStage
        {
            _teachMoves = new[] { new TeachPanel.TeachMove { TeachTF = teachTF, OriginalParentTF = originalParent, OriginalTopTF = originalTop, TargetTopTF = targetTop } },
            ExplainString = explain,
            _explainEnum = explainEnum,
            _handEnum = handEnum,
            isPause = isPause,
        };
}
