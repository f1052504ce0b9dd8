/*
 * Runs step-by-step tutorials. SetStartTeach picks one of the serialized TeachStage arrays by
 * TeachEnum and shows its first stage, and SetCheckAndNextTeach advances it when the matching
 * TeachEnum is reported. Showing a stage moves each listed Transform into this panel, tweens the
 * pointing hand to the first one, places the explanation text and may pause time. Hiding a stage
 * puts every Transform back and lifts the pause. The state shared by these methods is
 * curTeachEnum, curStageI, curTeachStages and isTeaching, and only one tutorial runs at a time.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TeachPanel : MonoBehaviour
{
    [NonSerialized] public int curStageI;
    [NonSerialized] public TeachEnum curTeachEnum;
    private TeachStage[] curTeachStages;
    [NonSerialized] public bool isTeaching;
    public RectTransform maskBgTF;
    public RectTransform HandParentRTF;
    public RectTransform HandRTF;
    public DoScale handDoScale;
    public DoMoveRect handDoMoveRect;
    public Text explainText;
    public TeachStage[] gameTeachStages;
    public TeachStage[] skill0TeachStages;
    public TeachStage[] skill1TeachStages;
    public TeachStage[] petTeachStages;
    public TeachStage[] startTeachStages;
    public TeachStage[] playerUpTeachStages;
    public TeachStage[] weaponUpTeachStages;
    public TeachStage[] secondCapterTeachStages;
    public TeachStage[] WeaponFreeAdvanceTeachStages;
    public TeachStage[] WingExperienceTeachStages;
    public Transform explainTF;
    private Vector3 initHandTFV3;
    private Transform thisTF;

    private void Awake()
    {
        this.thisTF = base.transform;
        // The hand parent's world position at load is the spot that every stage's hand tween
        // starts from.
        this.initHandTFV3 = this.HandParentRTF.position;
    }

    private void OnEnable()
    {
        this.HandParentRTF.gameObject.SetActive(false);
        // The mask shows only before chapter 3, with fewer than 2 chapters passed, and during the
        // main attack; for example, curChapterI 2 and savePassChapterI 1 during an attack show it.
        if ((Data.self.curChapterI < 3) && ((Data.self.savePassChapterI < 2) && Data.self.isInMainAttack))
        {
            this.maskBgTF.gameObject.SetActive(true);
        }
        else
        {
            this.maskBgTF.gameObject.SetActive(false);
        }
    }

    private void SetHideTeach(TeachStage teachStage)
    {
        for (int i = 0; i < teachStage._teachMoves.Length; i++)
        {
            // Restores the Transform to its recorded parent at unit scale. With no OriginalTopTF
            // it becomes the first sibling; otherwise it goes just after that sibling, so index 3
            // gives index 4.
            teachStage._teachMoves[i].TeachTF.SetParent(teachStage._teachMoves[i].OriginalParentTF);
            teachStage._teachMoves[i].TeachTF.localScale = Vector3.one;
            if (teachStage._teachMoves[i].OriginalTopTF == null)
            {
                teachStage._teachMoves[i].TeachTF.SetSiblingIndex(0);
            }
            else
            {
                teachStage._teachMoves[i].TeachTF.SetSiblingIndex(teachStage._teachMoves[i].OriginalTopTF.GetSiblingIndex() + 1);
            }
        }
        // Lifts the pause that SetShowCurTeach applied for stages with isPause set.
        if (teachStage.isPause)
        {
            TimeScaleTool.SetPause(false);
        }
    }

    public void SetHideLastTeach()
    {
        // Hides the current stage and the panel but leaves isTeaching, curTeachEnum and curStageI
        // untouched, so a later matching SetCheckAndNextTeach moves on to the following stage.
        this.SetHideTeach(this.curTeachStages[this.curStageI]);
        base.gameObject.SetActive(false);
    }

    private void SetShowCurTeach(TeachStage teachStage)
    {
        for (int i = 0; i < teachStage._teachMoves.Length; i++)
        {
            // Each highlighted Transform is moved under this panel; only the first one is the
            // hand's target.
            teachStage._teachMoves[i].TeachTF.SetParent(this.thisTF);
            if (i == 0)
            {
                Vector3 position = teachStage._teachMoves[i].TeachTF.position;
                // The target keeps the hand's own z, and the hand first jumps back to its start so
                // every move begins from the same spot.
                position.z = this.HandParentRTF.position.z;
                this.HandParentRTF.position = this.initHandTFV3;
                // SetUpdate(true) runs the 0.3-second tween on unscaled time, so it still plays
                // when the stage pauses time.
                this.HandParentRTF.DOMove(position, 0.3f, false).SetUpdate<Tweener>(true);
                this.HandParentRTF.gameObject.SetActive(true);
            }
            if (teachStage._teachMoves[i].TargetTopTF == null)
            {
                teachStage._teachMoves[i].TeachTF.SetSiblingIndex(0);
            }
            else
            {
                teachStage._teachMoves[i].TeachTF.SetSiblingIndex(teachStage._teachMoves[i].TargetTopTF.GetSiblingIndex() + 1);
            }
        }
        this.explainText.text = teachStage.ExplainString;
        // Top, Middle and Bottom place the explanation at local y 150, -50 and -220.
        switch (teachStage._explainEnum)
        {
            case ExplainEnum.Top:
                this.explainTF.localPosition = new Vector3(0f, 150f, 0f);
                break;

            case ExplainEnum.Middle:
                this.explainTF.localPosition = new Vector3(0f, -50f, 0f);
                break;

            case ExplainEnum.Bottom:
                this.explainTF.localPosition = new Vector3(0f, -220f, 0f);
                break;
        }
        switch (teachStage._handEnum)
        {
            // Click puts the hand at a fixed local offset, enables handDoScale and disables
            // handDoMoveRect; Drag shrinks the hand parent to 0.65 and reverses those two.
            case HandEnum.Click:
                this.HandRTF.localPosition = new Vector3(20f, -53f, 0f);
                this.handDoScale.enabled = true;
                this.handDoMoveRect.enabled = false;
                break;

            case HandEnum.Drag:
                this.HandParentRTF.localScale = new Vector3(0.65f, 0.65f, 1f);
                this.handDoScale.enabled = false;
                this.handDoMoveRect.enabled = true;
                break;
        }
        if (teachStage.isPause)
        {
            TimeScaleTool.SetPause(true);
        }
    }

    public void SetCheckAndNextTeach(TeachEnum teachEnum)
    {
        // Reports are ignored unless a tutorial is running and it is the one named.
        if (!this.isTeaching)
        {
            return;
        }
        if (teachEnum != this.curTeachEnum)
        {
            return;
        }
        // Advances before hiding, so the finished stage is curStageI - 1. For example, with 3
        // stages and curStageI 2, it becomes 3, stage 2 is hidden and the tutorial ends.
        this.curStageI++;
        this.SetHideTeach(this.curTeachStages[this.curStageI - 1]);
        if (this.curStageI < this.curTeachStages.Length)
        {
            base.gameObject.SetActive(true);
            this.SetShowCurTeach(this.curTeachStages[this.curStageI]);
        }
        else
        {
            this.isTeaching = false;
            base.gameObject.SetActive(false);
        }
    }

    public void SetStartTeach(TeachEnum teachEnum)
    {
        // Restarting the tutorial that is already running hides its current stage and goes back
        // to stage 0. A request for a different tutorial while one runs is ignored.
        if (this.isTeaching)
        {
            if (this.curTeachEnum == teachEnum)
            {
                this.SetHideTeach(this.curTeachStages[this.curStageI]);
                this.curStageI = 0;
            }
            else
            {
                return;
            }
        }
        else
        {
            this.curTeachEnum = teachEnum;
            this.curStageI = 0;
            this.isTeaching = true;
        }
        switch (teachEnum)
        {
            case TeachEnum.Game:
                this.curTeachStages = this.gameTeachStages;
                break;

            case TeachEnum.Skill0:
                this.curTeachStages = this.skill0TeachStages;
                break;

            case TeachEnum.Skill1:
                this.curTeachStages = this.skill1TeachStages;
                break;

            case TeachEnum.Pet:
                this.curTeachStages = this.petTeachStages;
                break;

            case TeachEnum.Start:
                this.curTeachStages = this.startTeachStages;
                break;

            case TeachEnum.PlayerUp:
                this.curTeachStages = this.playerUpTeachStages;
                break;

            case TeachEnum.WeaponUp:
                this.curTeachStages = this.weaponUpTeachStages;
                break;

            case TeachEnum.SecondCapter:
                this.curTeachStages = this.secondCapterTeachStages;
                break;

            case TeachEnum.WeaponFreeAdvance:
                this.curTeachStages = this.WeaponFreeAdvanceTeachStages;
                break;

            case TeachEnum.WingExperience:
                this.curTeachStages = this.WingExperienceTeachStages;
                break;

            default:
                return;
        }
        // An empty stage array ends the tutorial at once and hides the panel.
        if (this.curStageI < this.curTeachStages.Length)
        {
            base.gameObject.SetActive(true);
            this.SetShowCurTeach(this.curTeachStages[this.curStageI]);
        }
        else
        {
            this.isTeaching = false;
            base.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// One Transform to highlight: TeachTF is the one moved, OriginalParentTF and OriginalTopTF say
    /// where it returns on hide, and TargetTopTF names the sibling it follows while shown.
    /// </summary>
    [Serializable]
    public class TeachMove
    {
        public Transform TeachTF;
        public Transform OriginalTopTF;
        public Transform OriginalParentTF;
        public Transform TargetTopTF;
    }

    /// <summary>
    /// One tutorial step: the Transforms to lift, the explanation text and its position, the hand
    /// animation, and whether time is paused while it shows.
    /// </summary>
    [Serializable]
    public class TeachStage
    {
        public TeachPanel.TeachMove[] _teachMoves;
        public string ExplainString;
        public TeachPanel.ExplainEnum _explainEnum;
        public TeachPanel.HandEnum _handEnum;
        public bool isPause;
    }

    public enum ExplainEnum
    {
        Top,
        Middle,
        Bottom
    }

    public enum HandEnum
    {
        Click,
        Drag
    }

    public enum TeachEnum
    {
        Game,
        Skill0,
        Skill1,
        Pet,
        Start,
        PlayerUp,
        WeaponUp,
        SecondCapter,
        WeaponFreeAdvance,
        WingExperience
    }
}
