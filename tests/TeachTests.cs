/*
 * Covers the tutorial panel on role selection: the first-run Start stage that lifts a hero above
 * the mask and points a hand at it, the second-chapter stage that pauses time and animates a
 * dragging hand, the rules for starting and advancing stages, and when the mask appears in main
 * attack. Tests reach the panel through UiMgr.self.teachPanel and drive it either with commands or
 * by calling SetStartTeach and SetCheckAndNextTeach directly.
 */
using UnityEngine;
using Xunit;
using static TestGame;

public class TeachTests
{
    private static TeachPanel TeachPanel => UiMgr.self.teachPanel;

    [Fact]
    public void StartTutorialLiftsHeroZeroPointsTheHandAndMovesOnWhenItIsTapped()
    {
        Load();
        EnterSelectRole();
        Transform role0 = Find(Teach + "Role0").transform;
        // Role0 is moved to the sibling right after Mask, so it draws above the mask and stays
        // tappable while the rest is covered.
        Assert.Equal(Find(Teach + "Mask").transform.GetSiblingIndex() + 1, role0.GetSiblingIndex());
        Assert.Equal("点击扎克，选择他出战", TextOf(Teach + "Explain/Text"));
        Assert.Equal(-50f, Find(Teach + "Explain").transform.localPosition.y);
        Run("frame 10");
        // After 10 frames the hand has moved to the hero; x positions match to two decimals.
        Assert.Equal(role0.position.x, Find(Teach + "HandParent").transform.position.x, 2);
        // The Start stage uses the scaling tween, not the movement tween, and leaves time running.
        Assert.True(TeachPanel.handDoScale.enabled && !TeachPanel.handDoMoveRect.enabled);
        Assert.True(TeachPanel.HandRTF.localScale.x < 1f);
        Assert.Equal(1f, Time.timeScale);

        Run("click " + Teach + "Role0");
        Assert.Equal(1, TeachPanel.curStageI);
        // Tapping the hero puts Role0 back as the first child of Roles and moves on to stage 1.
        Assert.Equal(Find(Select + "Roles").transform, role0.parent);
        Assert.Equal(0, role0.GetSiblingIndex());
        Assert.Equal("点击进入下一步", TextOf(Teach + "Explain/Text"));
        Assert.NotNull(Find(Teach + "WingBtn"));
    }

    [Fact]
    public void WhileTheTutorialRunsBackEscapeAndWrongHeroTapsDoNothing()
    {
        Load();
        EnterSelectRole();
        Assert.False(Shown(Select + "ChooseRoleBtn"));
        Assert.Contains("[disabled]", Run("show " + Select + "WingBtn"));
        // Back, Escape, tapping another hero, dragging the list and six frames are all sent in one
        // run; none of them may change the screen, hero or stage.
        Run("click " + Select + "BackBtn", "key Escape", "click " + Select + "Roles/Role2", "drag " + Select + "Roles 150", "frame 6");
        Assert.True(Shown("Canvas/SelectRolePanel"));
        Assert.Equal(1, Data.self.curPlayerI);
        Assert.Equal(0, TeachPanel.curStageI);
    }

    [Fact]
    public void SecondChapterStageDragsTheHandAndPausesTime()
    {
        // Having passed chapter 0 starts the SecondCapter stage instead of Start.
        Load(passChapter: 0);
        EnterSelectRole();
        Assert.True(TeachPanel.isTeaching && TeachPanel.curTeachEnum == TeachPanel.TeachEnum.SecondCapter);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(150f, Find(Teach + "Explain").transform.localPosition.y);
        Assert.Equal(0.65f, TeachPanel.HandParentRTF.localScale.x);
        float x = TeachPanel.HandRTF.anchoredPosition.x;
        Run("frame 5");
        Assert.True(TeachPanel.handDoMoveRect.enabled && !TeachPanel.handDoScale.enabled);
        // Five frames of the movement tween must shift the hand right even while timeScale is 0.
        Assert.True(TeachPanel.HandRTF.anchoredPosition.x > x);
        // Finishing the stage restores time and returns Role1 to the Roles list.
        TeachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.SecondCapter);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(TeachPanel.isTeaching || Shown("Canvas/TeachPanel"));
        Assert.Equal(Find(Select + "Roles").transform, Find(Select + "Roles/Role1").transform.parent);
    }

    [Fact]
    public void StageOrderRules()
    {
        Load();
        EnterSelectRole();
        // While Start is running, starting SecondCapter and checking SecondCapter both leave the
        // stage and type unchanged.
        TeachPanel.SetStartTeach(TeachPanel.TeachEnum.SecondCapter);
        TeachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.SecondCapter);
        Assert.Equal(TeachPanel.TeachEnum.Start, TeachPanel.curTeachEnum);
        Assert.Equal(0, TeachPanel.curStageI);
        TeachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.Start);
        // Restarting Start after it advanced resets to stage 0 and puts WingBtn back under the
        // role panel.
        TeachPanel.SetStartTeach(TeachPanel.TeachEnum.Start);
        Assert.Equal(0, TeachPanel.curStageI);
        Assert.Equal(Find("Canvas/SelectRolePanel").transform, Find(Select + "WingBtn").transform.parent);
        // Two more checks finish the Start tutorial, closing the panel.
        TeachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.Start);
        TeachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.Start);
        Assert.False(TeachPanel.isTeaching || Shown("Canvas/TeachPanel"));
        Assert.Equal(Find("Canvas/SelectRolePanel").transform, Find(Select + "WingBtn").transform.parent);
        // Starting the Pet stage here leaves the panel closed.
        TeachPanel.SetStartTeach(TeachPanel.TeachEnum.Pet);
        Assert.False(TeachPanel.isTeaching || Shown("Canvas/TeachPanel"));
    }

    [Fact]
    public void TheMaskShowsOnlyInEarlyMainAttackChapters()
    {
        Load();
        Data.self.isInMainAttack = true;
        TeachPanel.SetStartTeach(TeachPanel.TeachEnum.Start);
        Assert.True(Shown(Teach + "Mask"));
        // Each change alone is enough to hide the mask: not in main attack, savePassChapterI of 2,
        // or curChapterI of 3.
        foreach (System.Action change in new System.Action[] { () => Data.self.isInMainAttack = false, () => Data.self.savePassChapterI = 2, () => Data.self.curChapterI = 3 })
        {
            Load();
            Data.self.isInMainAttack = true;
            change();
            TeachPanel.SetStartTeach(TeachPanel.TeachEnum.Start);
            Assert.False(Shown(Teach + "Mask"));
        }
    }
}
