/*
 * Checks the hero-selection panel: which hero is shown big on entry, how taps, drags and ShowRole
 * turn the carousel, where each button leads for owned and locked heroes, when upgrade and skill
 * hints and gift-bag pop-ups appear, and which pet model is held. LoadOwningAll owns heroes 1 and
 * 2 past chapter 1 with a set coin count, and AssertShown checks that one hero alone is shown big.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class SelectRoleTests
{
    /// <summary>
    /// Save value for an owned hero: the first field is the level (a shop test keeps 7 from
    /// 7_0_1_-1) and the third the weapon level, which the upgrade-hint theory varies.
    /// </summary>
    private const string AllHeroes = "1_0_1_-1";

    private static void LoadOwningAll(ChannelType channel = ChannelType.General, int coins = 0) =>
        Load(channel: channel, passChapter: 1, save: () =>
        {
            Own("savePlayer1", AllHeroes);
            Own("savePlayer2", AllHeroes);
            PlayerPrefs.SetInt("saveCoin", coins);
        });

    private static SelectRolePanel.Roles Roles => UiMgr.self.selectRolePanel.roles;

    /// <summary>The hero shown big: at the right slot, the only one not greyed.</summary>
    private static void AssertShown(int hero)
    {
        Assert.Equal(hero, Data.self.curPlayerI);
        Assert.Equal(hero, Roles.MidNum);
        Assert.Equal(300f, Find(Select + "Roles/Role" + hero).transform.localPosition.x);
        Assert.Equal(1.3f, Roles.UIPlayer[hero].localScale.x, 3);
        for (int i = 0; i < 3; i++)
            Assert.Equal(i != hero, Roles.UIPlayer[i].GetChild(1).GetComponent<RoleWeaAndWing>().isBlack);
    }

    [Fact]
    public void EnteringShowsOneHeroBigTheHighestOwnedOnXiaoMiAndHeroZeroAtChapterZero()
    {
        // On the default channel the shown hero is whatever curPlayerI holds; on the second load's
        // channel with hero 1 owned it is hero 1, the highest owned, and before chapter 1 it is
        // hero 0.
        LoadOwningAll();
        EnterSelectRole();
        AssertShown(Data.self.curPlayerI);
        Load(channel: ChannelType.XiaoMi, passChapter: 1, save: () => Own("savePlayer1", AllHeroes));
        EnterSelectRole();
        AssertShown(1);
        Load(passChapter: 0);
        EnterSelectRole();
        AssertShown(0);
    }

    [Fact]
    public void ShowRoleReachesEachHeroFromEveryLayout()
    {
        LoadOwningAll(ChannelType.XiaoMi);
        EnterSelectRole();
        // Starting from hero 2, this order moves between the heroes in several directions and
        // repeats hero 1, so a stay in place is covered too.
        foreach (int hero in new[] { 0, 2, 1, 1, 0, 2 })
        {
            Roles.ShowRole(hero);
            Run("frame 1");
            AssertShown(hero);
        }
    }

    [Fact]
    public void TappingTheLeftOrMiddleHeroTurnsTheCarouselAndVoicesTheHero()
    {
        LoadOwningAll(ChannelType.XiaoMi);
        EnterSelectRole();
        AssertShown(2);
        // Tapping another hero turns the carousel to it within six frames and plays that hero's
        // voice; tapping the hero already shown leaves it.
        Assert.Contains("[sound] SpeakAudio: voice0", Run("click " + Select + "Roles/Role0", "frame 6"));
        AssertShown(0);
        Run("click " + Select + "Roles/Role2", "frame 6");
        AssertShown(2);
        Run("click " + Select + "Roles/Role2", "frame 6");
        AssertShown(2);
    }

    [Fact]
    public void DraggingPastHundredPixelsTurnsTheCarousel()
    {
        LoadOwningAll(ChannelType.XiaoMi);
        EnterSelectRole();
        // A drag of 150 either way turns one step, right to hero 0 and left back to hero 2; 90 is
        // too short and neither turns nor speaks.
        Run("drag " + Select + "Roles 150", "frame 6");
        AssertShown(0);
        Run("drag " + Select + "Roles -150", "frame 6");
        AssertShown(2);
        Assert.DoesNotContain("SpeakAudio", Run("drag " + Select + "Roles 90", "frame 6"));
        AssertShown(2);
    }

    [Fact]
    public void WingButtonGoesToWingsOrToTheLockedHerosPack()
    {
        LoadOwningAll(ChannelType.XiaoMi);
        EnterSelectRole();
        // With the hero owned, the wing button replaces the selection panel with the wing panel;
        // for locked heroes 1 and 2 it opens their packs over it and logs the move.
        Run("click " + Select + "WingBtn");
        Assert.True(Shown("Canvas/WingUpPanel"));
        Assert.False(Shown("Canvas/SelectRolePanel"));

        Load(channel: ChannelType.XiaoMi, passChapter: 1);
        EnterSelectRole();
        // Both pack panels are closed first so that only the wing button can open them.
        Run("click Canvas/ShopPanel/CloseBtn", "click Canvas/Player2ShopPanel/CloseBtn");
        Roles.ShowRole(1);
        Assert.Contains("[page log] page type=1 选人界面 -> 拿瓦礼包界面", Run("click " + Select + "WingBtn"));
        Assert.True(Shown("Canvas/ShopPanel") && Shown("Canvas/SelectRolePanel"));
        Roles.ShowRole(2);
        Assert.Contains("[page log] page type=1 选人界面 -> 雅塔莱斯礼包界面", Run("click " + Select + "WingBtn"));
        Assert.True(Shown("Canvas/Player2ShopPanel"));
    }

    [Fact]
    public void InTheTutorialTheWingButtonGoesToTheChapters()
    {
        Load();
        EnterSelectRole();
        Run("click " + Teach + "Role0", "click " + Teach + "WingBtn");
        Assert.True(Shown("Canvas/CapterPanel"));
        Assert.False(Shown("Canvas/SelectRolePanel"));
    }

    [Fact]
    public void BackReturnsToTheStartScreen()
    {
        LoadOwningAll();
        EnterSelectRole();
        Assert.Contains("[sound] EffectAudio: back", Run("click " + Select + "BackBtn"));
        Assert.True(Shown("Canvas/StartPanel"));
        Assert.False(Shown("Canvas/SelectRolePanel"));
    }

    [Fact]
    public void PetGiftAndOneVipButtonsOpenTheirPanels()
    {
        LoadOwningAll();
        EnterSelectRole();
        Run("click " + Select + "PetBtn");
        Assert.True(Shown("Canvas/PetPanel"));
        // The gift button logs a move to the VIP privilege page and marks the gift panel as opened
        // from hero selection; the one-VIP panel opened by button is not an auto show.
        Assert.Contains("选人界面 -> 尊贵VIP特权页面", Run("click " + Select + "GiftBtn"));
        Assert.True(Shown("Canvas/GiftPanel") && UiMgr.self.isFromSelectRole);
        Run("click " + Select + "OneVipBtn");
        Assert.True(Shown("Canvas/OneVipPanel"));
        Assert.False(UiMgr.self.oneVipPanel.isAutoShow);
    }

    [Fact]
    public void OneVipButtonShowsOnlyWhileWingZeroIsNotOwnedAndNeverOnUUC()
    {
        LoadOwningAll();
        EnterSelectRole();
        Assert.True(Shown(Select + "OneVipBtn"));
        // Wing 0 owned, the first field of saveNormalWings, hides the one-VIP button; the third
        // load's channel hides it even with wing 0 not owned.
        Load(passChapter: 1, save: () => Own("saveNormalWings", "1_0_0_0_0"));
        EnterSelectRole();
        Assert.False(Shown(Select + "OneVipBtn"));
        LoadOwningAll(ChannelType.UUC);
        EnterSelectRole();
        Assert.False(Shown(Select + "OneVipBtn"));
    }

    [Fact]
    public void FreeDiamondsVideoAddsTen()
    {
        LoadOwningAll();
        EnterSelectRole();
        // The free button plays a video at position -1 and credits 10 diamonds, saved at once and
        // shown in the achievement panel.
        Assert.Contains("[ads] video played at position -1", Run("click " + Select + "FreeBtn"));
        Assert.Equal(10, Data.self.saveDiamond);
        Assert.Equal(10, PlayerPrefs.GetInt("saveDiamond"));
        Assert.Equal("Diamond x10", TextOf("Canvas/AchievePanel/Text"));
    }

    [Fact]
    public void WeaponButtonShowsTheHerosWeaponAndOpensTheWeaponPanel()
    {
        LoadOwningAll(ChannelType.XiaoMi);
        EnterSelectRole();
        Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => Shown(Select + "Weapon/Weapon" + i)));
        Assert.Contains("选人界面 -> 武器升级界面 (专属武器)", Run("click " + Select + "Weapon/Weapon2"));
        Assert.True(Shown("Canvas/WeaponUpPanel"));

        Load(channel: ChannelType.XiaoMi, passChapter: 1);
        EnterSelectRole();
        Run("click Canvas/ShopPanel/CloseBtn", "click Canvas/Player2ShopPanel/CloseBtn");
        Roles.ShowRole(1);
        // For a locked hero the weapon icon opens that hero's pack instead of the weapon panel.
        Run("frame 1", "click " + Select + "Weapon/Weapon1");
        Assert.True(Shown("Canvas/ShopPanel"));
        Assert.False(Shown("Canvas/WeaponUpPanel"));
        Roles.ShowRole(2);
        Run("frame 1", "click " + Select + "Weapon/Weapon2");
        Assert.True(Shown("Canvas/Player2ShopPanel"));
    }

    [Theory]
    [InlineData(1, 999, 0, false)]    // weapon 0 at level 1 costs its CoinBase, 1000
    [InlineData(1, 1000, 0, true)]
    [InlineData(3, 1999, 0, false)]   // 1000 + 2 * 500
    [InlineData(3, 2000, 0, true)]
    [InlineData(5, 99999, 49, false)] // tier step 5 is paid in diamonds: 50
    [InlineData(5, 0, 50, true)]
    [InlineData(6, 1000, 0, true)]    // a new tier starts at CoinBase again
    [InlineData(25, 99999, 999, false)]
    public void WeaponUpgradeHintFollowsTheTierCost(int weaponLevel, int coins, int diamonds, bool hint)
    {
        // Hero 0's weapon level goes in the third save field; the hint shows when saved coins or
        // diamonds reach the next step's cost, and level 25 shows none even with 99999 coins and
        // 999 diamonds.
        Load(channel: ChannelType.XiaoMi, passChapter: 1, save: () =>
        {
            Own("savePlayer0", "1_0_" + weaponLevel + "_-1");
            PlayerPrefs.SetInt("saveCoin", coins);
            PlayerPrefs.SetInt("saveDiamond", diamonds);
        });
        EnterSelectRole();
        Assert.Equal(hint, Shown(Select + "Weapon/UpTip"));
    }

    [Fact]
    public void WeaponHintHidesForALockedHeroAndFollowsCoinChanges()
    {
        LoadOwningAll(ChannelType.XiaoMi, coins: 999);
        EnterSelectRole();
        Assert.False(Shown(Select + "Weapon/UpTip"));
        // One frame after a change the hint follows saved data: raising coins to 1000 shows it,
        // and setting hero 2's level to 0, a locked hero, hides it.
        Data.self.saveCoin = 1000;
        Run("frame 1");
        Assert.True(Shown(Select + "Weapon/UpTip"));
        Data.self.savePlayers[2].level = 0;
        Run("frame 1");
        Assert.False(Shown(Select + "Weapon/UpTip"));
    }

    [Fact]
    public void SkillFourHintShowsUntilBoughtAndTheTapOpensTheOffer()
    {
        LoadOwningAll(ChannelType.XiaoMi);
        EnterSelectRole();
        // Hero 2's skill-four hint and offer stay until isPlayer2Skill4Buyed is set; a bought
        // skill's tap opens nothing, and a locked hero's tap opens its pack.
        Assert.True(Shown(Select + "Skill4/Tip"));
        Run("click " + Select + "Skill4");
        Assert.True(Shown("Canvas/Skill4BuyItemPanel"));
        Assert.Equal(2, UiMgr.self.skill4BuyItemPanel.playerI);
        Run("click Canvas/Skill4BuyItemPanel/CloseBtn");
        Data.self.isPlayer2Skill4Buyed = true;
        Run("frame 1", "click " + Select + "Skill4");
        Assert.False(Shown(Select + "Skill4/Tip"));
        Assert.False(Shown("Canvas/Skill4BuyItemPanel"));
        Data.self.savePlayers[2].level = 0;
        Run("click " + Select + "Skill4");
        Assert.True(Shown("Canvas/Player2ShopPanel"));
    }

    /// <summary>
    /// Green bag and sale bag on the role panel, at most 2 and 5 shows, both with probability 100.
    /// </summary>
    private const string GreenBagOnRole = "send AldeniaSDKCallback getPacksListBack {\"param\":{\"SpecialGiftBox\":\"0_0_2_100,1_0_5_100\"}}";

    [Fact]
    public void GiftBagsPopUpOnEntryAtMostTheMaxTimesGreenFirst()
    {
        LoadOwningAll();
        Run(GreenBagOnRole);
        // Three entries: the green bag shows the first two times and then has reached its maximum,
        // so the third entry shows the sale bag; the counts end at 2 and 1.
        for (int i = 0; i < 3; i++)
        {
            EnterSelectRole();
            Assert.Equal(i < 2, Shown("Canvas/GreenBag"));
            Assert.Equal(i == 2, Shown("Canvas/SaleBag"));
            Run("click Canvas/GreenBag/CloseBtn", "click Canvas/SaleBag/CloseBtn", "click " + Select + "BackBtn");
        }
        Assert.True(UiMgr.self.greenBag.isAutoShow && UiMgr.self.saleBag.isAutoShow);
        Assert.Equal(new[] { 2, 1 }, new[] { Data.self.greenBagShowTimesRole, Data.self.saleBagShowTimesRole });
    }

    [Fact]
    public void GiftBagsStayClosedAtProbabilityZeroAndBeforeChapterOne()
    {
        LoadOwningAll();
        // A hero bag on the role panel with probability 0 never shows, and before chapter 1 even a
        // probability-100 green bag stays closed.
        Run("send AldeniaSDKCallback getPacksListBack {\"param\":{\"SpecialGiftBox\":\"2_0_5_0\"}}");
        EnterSelectRole();
        Assert.False(Shown("Canvas/HeroBag"));
        Load(passChapter: 0);
        Run(GreenBagOnRole);
        EnterSelectRole();
        Assert.False(Shown("Canvas/GreenBag"));
    }

    [Fact]
    public void ThePetHolderShowsTheSavedPetOrTheLastOne()
    {
        LoadOwningAll();
        EnterSelectRole();
        // At first the holder shows pet 4, the last one; calling showPet again after choosing pet
        // 2 replaces the model rather than adding a second one.
        UiMgr.self.selectRolePanel.showPet();
        Assert.Equal("Pet4(Clone)", Find(Select + "PetsParent").transform.GetChild(0).gameObject.name);
        Data.self.savePetI = 2;
        UiMgr.self.selectRolePanel.showPet();
        Transform holder = Find(Select + "PetsParent").transform;
        Assert.Equal(1, holder.childCount);
        Assert.Equal("Pet2(Clone)", holder.GetChild(0).gameObject.name);
    }
}
