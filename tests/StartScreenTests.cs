/*
 * Exercises the start screen through TestGame: each test reloads the Main scene from a fresh save,
 * drives it with text commands such as clicks, key presses and frame steps, and checks visible
 * objects, label text, captured console output and saved state. Restarts call Engine.BeginLoad and
 * Host.Load directly instead of Load, because Load would first wipe PlayerPrefs and lose what the
 * test wants to see survive. UiMgr.self.UiPos is read as a stack whose last entry is the current
 * screen.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static TestGame;

public class StartScreenTests
{
    [Fact]
    public void StartScreenShowsIdPlaysMusicAndHidesTheLoginOffChannel360()
    {
        string output = Load();
        Assert.Equal("玩家ID：" + UiMgr.self.uId, TextOf(StartUI + "UidText"));
        // The generated id must be exactly eight digits; the label above is only checked to
        // contain it after the fixed prefix.
        Assert.Matches("^[0-9]{8}$", UiMgr.self.uId);
        Assert.Contains("[sound] BgAudio: bgm", output);
        Assert.False(Shown(StartUI + "360Btn"));
        Assert.False(Shown(StartUI + "OnlinePackPanel"));
        Assert.Equal(LogUiPos.Start, UiMgr.self.UiPos[UiMgr.self.UiPos.Count - 1]);
    }

    [Fact]
    public void WithoutInternetTheOfflinePackPanelShowsUnlessItIsAnOnlinePack()
    {
        // The save callback runs before the scene loads, so the offline flag is already false when
        // the start panel decides what to show.
        Load(save: () => PaymentSDK.getInstance.haveInternet = false);
        Assert.True(Shown(StartUI + "OnlinePackPanel"));
        // Same offline state, but a saveFlags value whose fifth entry is 1 must keep the panel
        // hidden.
        Load(save: () => { PaymentSDK.getInstance.haveInternet = false; PlayerPrefs.SetString("saveFlags", "0_0_0_0_1_0_0_0_0_0_0_0_0"); });
        Assert.False(Shown(StartUI + "OnlinePackPanel"));
    }

    [Fact]
    public void StartGameNeedsTheTermsToggle()
    {
        Load();
        // Without the agree toggle, StartBtn only shows the Info prompt and does not leave the
        // start screen.
        Run("click " + StartUI + "StartBtn");
        Assert.True(Shown(StartUI + "Info"));
        Assert.False(Shown("Canvas/SelectRolePanel"));
        string output = EnterSelectRole();
        Assert.False(Shown("Canvas/StartPanel"));
        Assert.True(Shown("Canvas/SelectRolePanel"));
        Assert.Contains("[sound] EffectAudio: btn2", output);
        // Entering role selection sets curPlayerI to 1 on a fresh save.
        Assert.Equal(1, Data.self.curPlayerI);
        Assert.Equal(LogUiPos.SelectRole, UiMgr.self.UiPos[UiMgr.self.UiPos.Count - 1]);
    }

    [Fact]
    public void AgreeingToTheDeclarationIsSaved()
    {
        Load();
        Run("click " + StartUI + "DeclarePanel/AgreeBtn");
        Assert.False(Shown(StartUI + "DeclarePanel"));
        // The agreement must reach the playerprefs.json file on disk, not just the in-memory
        // prefs.
        Assert.Contains("\"isDeclareGo\":1", File.ReadAllText("playerprefs.json"));
    }

    [Fact]
    public void FreeDiamondsVideoAddsTenSavesAndTheRestartKeepsThem()
    {
        Load();
        string output = Run("click " + StartUI + "FreeBtn");
        // Console output is asserted for the video at position -5.
        Assert.Contains("[ads] video played at position -5", output);
        Assert.Equal(10, Data.self.saveDiamond);
        Assert.Equal("Diamond x10", TextOf("Canvas/AchievePanel/Text"));
        // The reward flow must leave the game unpaused.
        Assert.Equal(1f, Time.timeScale);
        // The reward panel stays up for at least 58 frames and is gone by frame 60, so it hides
        // within those last two frames.
        Run("frame 58");
        Assert.True(Shown("Canvas/AchievePanel"));
        Run("frame 2");
        Assert.False(Shown("Canvas/AchievePanel"));
        // Restart without Load so the saved diamonds are not deleted before loading.
        Engine.BeginLoad();
        Host.Load("Main", ChannelType.General);
        Assert.Equal(10, Data.self.saveDiamond);
    }

    [Fact]
    public void ProtocolButtonsOpenTheirPages()
    {
        Load();
        Assert.Contains("[page] user agreement page opened", Run("click " + StartUI + "Protocol1Btn"));
        Assert.Contains("[page] privacy policy page opened", Run("click " + StartUI + "Protocol2Btn"));
    }

    [Fact]
    public void EscapeOnTheStartScreenFlushesLogsAndExits()
    {
        Load();
        // A pending page record queued before Escape must be sent and then cleared on exit.
        Logment.self.setPageGoto(new PageLog { OriPage = "a", GoalPage = "b" });
        string output = Run("key Escape");
        Assert.Contains("[log server] page type=0 a -> b", output);
        Assert.Contains("Application.Quit", output);
        Assert.True(Host.quit);
        Assert.Empty(LogPageManager.Instance.records);
    }

    [Fact]
    public void LoginButtonOnChannel360CallsThe360Login()
    {
        string output = Load(channel: ChannelType._360);
        Assert.Contains("360SDK Initialize", output);
        Assert.True(Shown(StartUI + "360Btn"));
        // The click must produce exactly this Java login call with the current activity and True.
        Assert.Contains("[java] com.dorteza.qihoosdk.api.QihooSDKAPI.login(com.unity3d.player.UnityPlayer.currentActivity, True)", Run("click " + StartUI + "360Btn"));
        // A saveFlags value whose sixth entry is 1 hides the login button even on this channel.
        Load(channel: ChannelType._360, save: () => PlayerPrefs.SetString("saveFlags", "0_0_0_0_0_1_0_0_0_0_0_0_0"));
        Assert.False(Shown(StartUI + "360Btn"));
    }

    [Fact]
    public void ThePanelStackPopsWhenAPanelClosesAndEscapeRunsTheTopEntry()
    {
        // Passing chapter 1 with both heroes owned reaches role selection without the tutorial
        // taking over.
        Load(passChapter: 1, save: () => { Own("savePlayer1", "1_0_1_-1"); Own("savePlayer2", "1_0_1_-1"); });
        EnterSelectRole();
        Assert.Single(UiMgr.self.PanelAction);
        Run("key Escape");
        Assert.True(Shown("Canvas/StartPanel"));
        // Escape runs the role panel's stack entry, returning to the start panel; one entry
        // remains and UiPos is back to just Start.
        Assert.Single(UiMgr.self.PanelAction);
        Assert.Equal(new[] { LogUiPos.Start }, UiMgr.self.UiPos);
    }

    [Fact]
    public void KeyAchievementsAddCoinsDiamondsOrShieldsAndSave()
    {
        Load();
        UiMgr.self.achievePanel.ShowKeyAchieve(new[] { (int)achieveType.Coin, 300 });
        UiMgr.self.achievePanel.ShowKeyAchieve(new[] { (int)achieveType.Shield, 2 });
        // A negative amount is applied as given, so diamonds go from 0 to -4 and the label shows
        // "x-4".
        UiMgr.self.achievePanel.ShowKeyAchieve(new[] { (int)achieveType.Diamond, -4 });
        Assert.Equal(new[] { 300, 2, -4 }, new[] { Data.self.saveCoin, Data.self.saveShieldNum, Data.self.saveDiamond });
        Assert.Equal("Coin x300\nShield x2\nDiamond x-4", TextOf("Canvas/AchievePanel/Text"));
        // Each reward is saved at once, not only on exit.
        Assert.Equal(300, PlayerPrefs.GetInt("saveCoin"));
    }

    [Fact]
    public void TheSaveKeepsEveryFieldAcrossARestart()
    {
        Load();
        Data d = Data.self;
        d.saveCoin = 5; d.savePassChapterI = 7; d.savePetI = 2; d.savePetLevels[3] = 4; d.saveNormalWings[1].stageLevel = 2;
        d.savePlayers[2].level = 9; d.savePlayers[2].weaponI = 3; d.savePlayers[2].weaponsLevel = 6; d.savePlayers[2].normalWingI = 1;
        d.saveIsVip3 = true; d.isPlayer2Skill4Buyed = true; d.heroBagShowTimesRole = 2;
        d.SetSaveData();
        Engine.BeginLoad();
        Host.Load("Main", ChannelType.General);
        d = Data.self;
        // After a save with savePassChapterI 7, the reload puts curChapterI one past it, at 8.
        Assert.Equal(new[] { 5, 7, 8, 2, 4, 2 }, new[] { d.saveCoin, d.savePassChapterI, d.curChapterI, d.savePetI, d.savePetLevels[3], d.saveNormalWings[1].stageLevel });
        Assert.Equal(new[] { 9, 3, 6, 1 }, new[] { d.savePlayers[2].level, d.savePlayers[2].weaponI, d.savePlayers[2].weaponsLevel, d.savePlayers[2].normalWingI });
        // Only the flag that was set comes back true; player 1's skill stays false.
        Assert.True(d.saveIsVip3 && d.isPlayer2Skill4Buyed && !d.isPlayer1Skill4Buyed);
        Assert.Equal(2, d.heroBagShowTimesRole);
    }
}
