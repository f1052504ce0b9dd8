/*
 * Drives the Battle scene with text commands through Run and checks what buff, heal and bomb
 * props, the win point, the intro camera, the skill-stick panels and the object pool do.
 * LoadBattle runs past the intro, so moves act at once; the camera test loads without it to watch
 * the intro itself.
 */
using UnityEngine;
using Xunit;
using static TestGame;

public class BattleTests
{
    /// <summary>
    /// Sixty-one frames clear the intro: the camera test still sees the intro camera after 58
    /// frames and sees it hidden, with time scale 1, after 60.
    /// </summary>
    private static void LoadBattle() { Load("Battle"); Run("frame 61"); }

    [Fact]
    public void BuffPropsTurnOnTheirBuffAndGoAway()
    {
        LoadBattle();
        // The player is moved onto three buff props in turn; the asserts expect all three buffs
        // and their effects on together, so a later buff does not end an earlier one.
        string output = Run("move Player 0 0 -20", "move Player 0 0 -10", "move Player 0 0 10");
        Assert.Contains("[sound] EffectAudio: shield", output);
        Assert.True(Player.self.isShieldBuff && Player.self.isMagnetBuff && Player.self.isConvertCoinBuff);
        Assert.True(Shown("Player/ShieldEffect") && Shown("Player/MagnetEffect") && Shown("Player/ConvertCoinEffect"));
        Assert.Null(Find("ShieldProp"));
        Assert.Null(Find("ChangeCoinProp"));
    }

    [Fact]
    public void HpPropHeals35PercentOfMaxHpNotPastMax()
    {
        LoadBattle();
        Run("move Player 0 0 20");
        // The player starts at 50 of 100 hp (see the win test); the prop adds 0.35 × 100 = 35,
        // giving 85, and a second heal of 35 would reach 120 but stops at 100.
        Assert.Equal(85f, Player.self.hp);
        Player.self.SetRecoverHp(0.35f);
        Assert.Equal(100f, Player.self.hp);
    }

    [Fact]
    public void BombKillsEnemiesAndDangerPropsInItsRadiusOnly()
    {
        LoadBattle();
        Run("move Player 0 0 30");
        // A killed enemy is hidden and kept with hp 0, while a danger prop in the blast is
        // removed; the far enemy and far danger prop stay as they were.
        Assert.False(Shown("EnemyNear"));
        Assert.Null(Find("DangerPropNear"));
        Assert.True(Shown("EnemyFar") && Shown("DangerPropFar"));
        Assert.Equal(0, Find("EnemyNear").GetComponent<Enemy>().hp);
        Assert.Equal(new Vector3(0, 0, 33).ToString(), Find("BombEffect(Clone)").transform.position.ToString());
        Assert.Null(Find("BombProp"));
    }

    [Fact]
    public void OtherCollidersTouchingPropsOrTheWinPointChangeNothing()
    {
        LoadBattle();
        // The enemy is moved to the spots where the player meets the shield prop, the bomb prop
        // and the win point; none of them reacts to it.
        Run("move EnemyFar 0 0 -20", "move EnemyFar 0 0 30", "move EnemyFar 0 0 60");
        Assert.NotNull(Find("ShieldProp"));
        Assert.NotNull(Find("BombProp"));
        Assert.True(Shown("EnemyNear"));
        Assert.False(Player.self.isShieldBuff || Data.self.isGameWin);
    }

    [Fact]
    public void ReachingTheWinPointWinsTheGame()
    {
        LoadBattle();
        Assert.Contains("hp 50/100 [won]", Run("move Player 0 0 59", "show Player"));
        Assert.True(Data.self.isGameWin);
        Assert.Equal(0f, Player.self.speed);
        Assert.Equal("Win", Player.self.GetComponent<Animator>().lastTrigger);
    }

    [Fact]
    public void IntroCameraStopsTimeFollowsThePlayerThenHides()
    {
        Load("Battle");
        Run("move Player 1 2 3");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(new Vector3(1, 2, 3).ToString(), Find("PlayerCamera").transform.position.ToString());
        Run("frame 58");
        Assert.True(Shown("PlayerCamera"));
        Run("frame 2");
        Assert.False(Shown("PlayerCamera"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SkillSticksSlideBetweenTheirPositions()
    {
        LoadBattle();
        RectTransform left = (RectTransform)Find("Canvas/StickLeft/SkillPanel").transform, right = (RectTransform)Find("Canvas/StickRight/SkillPanel").transform;
        // Showing slides the left panel from -500 to -300 and the right one to 300 within 21
        // frames; hiding takes the left one back within the same 21 frames.
        Run("click Canvas/StickLeft/ShowBtn", "click Canvas/StickRight/ShowBtn", "frame 10");
        Assert.True(left.anchoredPosition.x > -500 && left.anchoredPosition.x < -300);
        Run("frame 11");
        Assert.Equal(new[] { -300f, 300f }, new[] { left.anchoredPosition.x, right.anchoredPosition.x });
        Run("click Canvas/StickLeft/HideBtn", "frame 21");
        Assert.Equal(-500f, left.anchoredPosition.x);
    }

    [Fact]
    public void ObjectPoolReusesAnInactiveInstanceOfThePrefab()
    {
        LoadBattle();
        GameObject prefab = new GameObject("Spark");
        GameObject first = Data.self.objectPool.SetSpawn(prefab, new Vector3(1, 0, 0), Quaternion.identity, null, true);
        // While the first instance is active a second call makes a new one; once the first is
        // inactive the pool hands it back, activated and moved to the new position.
        GameObject second = Data.self.objectPool.SetSpawn(prefab, Vector3.zero, Quaternion.identity, null, true);
        Assert.NotSame(first, second);
        first.SetActive(false);
        Assert.Same(first, Data.self.objectPool.SetSpawn(prefab, new Vector3(0, 0, 9), Quaternion.identity, null, true));
        Assert.True(first.activeSelf);
        Assert.Equal(9f, first.transform.position.z);
    }
}
