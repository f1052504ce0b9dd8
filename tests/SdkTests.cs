/*
 * Sends strings to the SDK callback object with the send command and checks how server switches,
 * gift settings, rewards, CD keys, payments, missed orders, rewarded videos and channel SDKs
 * change saved data and UI. Packs wraps key-value pairs in the param object that getPacksListBack
 * reads. The last two tests use native result listeners and extension helpers directly, the
 * helpers without any Load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class SdkTests
{
    private static string Send(string method, string text) => Run("send AldeniaSDKCallback " + method + " " + text);
    private static string Packs(string param) => Send("getPacksListBack", "{\"param\":{" + param + "}}");

    [Fact]
    public void ServerSwitchesSetBannersGiftsAndTheGiftIconShowsOnce()
    {
        Load();
        int pages = UiMgr.self.UiPos.Count;
        // ShowGiftsbox holds comma-separated gifts whose underscore fields are activityId, giftId,
        // firstChargeGift and showType; the three-field gift is expected with showType -1.
        Packs("\"ShowBannerPlayer1\":\"1\",\"ShowBannerPet\":\"0\",\"ShowGiftsbox\":\"1_2_3_4,5_6_7,8\"");
        Assert.True(UiMgr.self.isShowBannerPlayer1 && !UiMgr.self.isShowBannerPet && !UiMgr.self.isShowBannerVIP0);
        List<AldeniaSDKCallback.Order> gifts = AldeniaSDKCallback.self.showGifts;
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, -1 }, new[] { gifts[0].activityId, gifts[0].giftId, gifts[0].firstChargeGift, gifts[0].showType, gifts[1].activityId, gifts[1].giftId, gifts[1].firstChargeGift, gifts[1].showType });
        // After three frames the gift icon shows once: it adds one page to UiPos and sets
        // isShowedGiftServerControl.
        Run("frame 3");
        Assert.True(Shown("Canvas/GiftIcon") && UiMgr.self.isShowedGiftServerControl);
        Assert.Equal(pages + 1, UiMgr.self.UiPos.Count);
        Packs("");
        Send("getPacksListBack", "");
        Assert.Equal(2, AldeniaSDKCallback.self.showGifts.Count);
    }

    [Fact]
    public void StrictUIIsOnWhenAbsentOrEmptyAndAlwaysOnChannel1142()
    {
        Load();
        // ShowBtUI "0" turns strict UI off and an empty value turns it on; a param object without
        // the key turns it on again too.
        Packs("\"ShowBtUI\":\"0\"");
        Assert.False(GMGSDK.Data.isStrictUI);
        Packs("\"ShowBtUI\":\"\"");
        Assert.True(Data.isStrictUI);
        Packs("\"ShowBtUI\":\"0\"");
        Packs("\"ShowBannerPet\":\"1\"");
        Assert.True(GMGSDK.Data.isStrictUI);
        Load(save: () => { Application.platform = RuntimePlatform.Android; AndroidJavaObject.answers["getChannelID"] = "1142"; });
        Packs("\"ShowBtUI\":\"0\"");
        Assert.True(Data.isStrictUI);
    }

    [Fact]
    public void DoubleGiftAndDeadGiftSettingsReachTheirManagers()
    {
        Load(passChapter: 1, save: () => { Own("savePlayer1", "1_0_1_-1"); Own("savePlayer2", "1_0_1_-1"); });
        // DeadGiftBox is split on underscores into args for its manager; DoubleGiftBox is expected
        // to show the double gift panel only on entering hero selection, not on Escape at the
        // start screen.
        Packs("\"DoubleGiftBox\":\"2,4\",\"DeadGiftBox\":\"b_0_1\"");
        Assert.Equal(new[] { "b", "0", "1" }, DeadGiftBoxDataManager.Instances.args);
        Run("key Escape");
        Assert.False(Shown("Canvas/DoubleGiftPanel"));
        Host.quit = false;
        EnterSelectRole();
        Assert.True(Shown("Canvas/DoubleGiftPanel"));
    }

    [Fact]
    public void SpecialGiftBoxTurnsOnEachBagPerPanel()
    {
        Load();
        // Each entry is bag_panel_maxTimes_probability, with bag 0 green, 1 sale, 2 hero and panel
        // 0 role, 1 wing, 2 pet, 3 chapter; so 1_1_2_30 turns on the sale bag on the wing panel,
        // at most 2 times, with probability value 30.
        Packs("\"SpecialGiftBox\":\"0_3_4_50,1_1_2_30,2_2_6_70\"");
        Assert.True(UiMgr.self.isShowGreenBagChapter && UiMgr.self.isShowSaleBagWing && UiMgr.self.isShowHeroBagPet);
        Assert.False(UiMgr.self.isShowGreenBagRole || UiMgr.self.isShowSaleBagPet || UiMgr.self.isShowHeroBagWing);
        Assert.Equal(new[] { 4, 50, 2, 30, 6, 70 }, new[] { Data.self.greenBagShowMaxTimesChapter, Data.self.greenBagChapterProbability,
            Data.self.saleBagShowMaxTimesWing, Data.self.saleBagWingProbability, Data.self.heroBagShowMaxTimesPet, Data.self.heroBagPetProbability });
    }

    [Fact]
    public void RewardsAddAndReductionsTakeOffCoinsAndDiamonds()
    {
        Load();
        // Entries are type_item_amount: 1_0 adds coins and 1_1 diamonds, so coins reach 100 + 20 =
        // 120 and diamonds 5; the 2_0_9 entry and both status-0 messages change neither.
        Send("giveUserReward", "{\"status\":1,\"data\":\"1_0_100,2_0_9,1_1_5\"}");
        Send("addUserItem", "{\"status\":1,\"data\":\"1_0_20\"}");
        Send("addUserItem", "{\"status\":0,\"data\":\"1_0_999\"}");
        Send("giveUserReward", "{\"status\":0,\"data\":\"1_1_999\"}");
        Assert.Equal(new[] { 120, 5 }, new[] { Data.self.saveCoin, Data.self.saveDiamond });
        Send("reduceUserItems", "{\"value\":\"1_1_3\"}");
        Assert.Equal(2, Data.self.saveDiamond);
        Assert.Equal(2, PlayerPrefs.GetInt("saveDiamond"));
    }

    [Fact]
    public void CdKeyCreditsItsItemsOrFailsAndClosesThePanel()
    {
        Load();
        Run("click " + StartUI + "CdKeyBtn");
        // On success the diamond entry credits 50 and the 3_-1 entry is expected to set passed
        // chapter 29 and current chapter 30; success ("redeemed!") and failure ("redeem failed")
        // both close the panel with a tip.
        Send("getCdkeyBack", "{\"status\":1,\"data\":[\"1_1_50\",\"3_-1\"]}");
        Assert.Equal(new[] { 50, 29, 30 }, new[] { Data.self.saveDiamond, Data.self.savePassChapterI, Data.self.curChapterI });
        Assert.Equal(29, PlayerPrefs.GetInt("savePassChapterI"));
        Assert.Equal("兑换成功！", TextOf("Canvas/TipPanel/Text"));
        Assert.False(Shown(StartUI + "CdKeyPanel"));
        Run("click " + StartUI + "CdKeyBtn");
        Send("getCdkeyBack", "{\"status\":0}");
        Assert.Equal("兑换失败", TextOf("Canvas/TipPanel/Text"));
        Assert.False(Shown(StartUI + "CdKeyPanel"));
    }

    [Fact]
    public void UnreadMailShowsTheMailTip()
    {
        Load();
        Run("send AldeniaSDKCallback GetNeverReadMailNum");
        Assert.True(Shown(StartUI + "MailBtn/UnReadTip"));
    }

    [Fact]
    public void DiscountGiftAsksPaymentAndCreditsOnlyWhenPaid()
    {
        Load();
        // Unpaid, the discount only asks payment for its chargeId; once the payment SDK answers
        // paid, both entries of data are credited and a charge log is written.
        Assert.Contains("payment asked for chargeId 32: unpaid", Send("discount", "{\"chargeId\":32,\"data\":\"1_1_10\"}"));
        Assert.Equal(0, Data.self.saveDiamond);
        PaymentSDK.getInstance.answerPaid = true;
        Assert.Contains("[charge log] charge chargeId=32", Send("discount", "{\"chargeId\":32,\"data\":\"1_1_10,1_0_7\"}"));
        Assert.Equal(new[] { 10, 7 }, new[] { Data.self.saveDiamond, Data.self.saveCoin });
    }

    [Fact]
    public void MissedOrdersCreditWhatEachChargeGivesAndSave()
    {
        Load(save: () => { Own("savePlayer1", "3_0_1_-1"); Own("savePetLevels", "2_0_0_0_0"); });
        // MissionOrders is called on the component directly; the same message sent through the
        // callback object is refused, as the next test shows.
        var sdk = Find("AldeniaSDKCallback").GetComponent<DefaultSDKInfImpl>();
        // The JSON maps chargeIds to counts; hero 1 goes from level 3 to 50 and pet 0 stays at 2,
        // and the asserts expect the totals all seven charges give together.
        sdk.MissionOrders("{\"11\":2,\"15\":1,\"17\":1,\"29\":1,\"30\":1,\"36\":1,\"33\":1}");
        Data d = Data.self;
        Assert.Equal(new[] { 40000, 600 }, new[] { d.saveCoin, d.saveDiamond });
        Assert.True(d.saveIsVip3 && d.saveNormalWings[2].stageLevel == 1);
        Assert.Equal(new[] { 2, 1, 1, 1, 1 }, d.savePetLevels);
        Assert.Equal(new[] { 1, 50, 0 }, new[] { d.savePlayers[0].level, d.savePlayers[1].level, d.savePlayers[2].level });
        Assert.True(d.isPlayer1Skill4Buyed && !d.isPlayer0Skill4Buyed && !d.isPlayer2Skill4Buyed);
        Assert.Equal(40000, PlayerPrefs.GetInt("saveCoin"));
        // Charge 35 is the hero-two pack of the shop tests: it grants hero 2, wing 3 and pet 3 at
        // level 1.
        sdk.MissionOrders("{\"35\":1}");
        Assert.Equal(new[] { 1, 1, 1 }, new[] { d.savePlayers[2].level, d.saveNormalWings[3].stageLevel, d.savePetLevels[3] });
    }

    [Fact]
    public void TheStartRefusesMissedOrdersAndCreditsNothing()
    {
        Load();
        Assert.Contains("refused: missed orders come only from the billing SDK", Send("MissionOrders", "{\"13\":2}"));
        Assert.Equal(0, Data.self.saveDiamond);
    }

    [Fact]
    public void RewardedVideoPausesTimeAndMusicUntilTheRewardRuns()
    {
        Load();
        float[] during = null;
        // PlayVideo runs the reward callback before it returns, with time scale and background
        // volume held at 0, and both are back to 1 afterwards.
        VideoPlayManager.PlayVideo(-3, () => during = new[] { Time.timeScale, Data.self.bgAudioSource.volume });
        Assert.Equal(new[] { 0f, 0f }, during);
        Assert.Equal(new[] { 1f, 1f }, new[] { Time.timeScale, Data.self.bgAudioSource.volume });
        // In the Windows editor no ad is played, yet the reward still runs with time stopped.
        Application.platform = RuntimePlatform.WindowsEditor;
        during = null;
        Assert.DoesNotContain("[ads]", Capture(() => VideoPlayManager.PlayVideo(-3, () => during = new[] { Time.timeScale })));
        Assert.Equal(new[] { 0f }, during);
    }

    /// <summary>
    /// The tips read: daily video limit reached, come back tomorrow; watch the whole video to get
    /// diamonds; playback failed, try again later, the last one expected for code 9.
    /// </summary>
    [Theory]
    [InlineData(AdPlayResultCode.ADVERT, "今天观看视频次数已达上限，请明天再来！")]
    [InlineData(AdPlayResultCode.GIFT_PARKAGE_VIDEO_NOT_READY, "看完视频才能领取钻石！")]
    [InlineData((AdPlayResultCode)9, "当前视频播放失败，请稍后再试！")]
    public void UnfinishedVideosShowTheirTipAndGiveNothing(AdPlayResultCode code, string tip)
    {
        Load();
        JALDELIXControl.QUARORIOControl.getPushImpl().answerCode = code;
        Run("click " + StartUI + "FreeBtn");
        Assert.Equal(tip, TextOf("Canvas/TipPanel/Text"));
        Assert.Equal(0, Data.self.saveDiamond);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ChannelSdksInitOnlyOnTheirChannel()
    {
        // A load on a channel inits that channel's SDK by a Java call; a default load, the pause
        // helper after it and the 360 button make no Java call.
        string output = Load(channel: ChannelType.BaiDu);
        Assert.Contains("[java] com.dorteza.baidusdk.api.BaiDuSDKAPI.init(com.unity3d.player.UnityPlayer.currentActivity, True)", output);
        Assert.Contains("BaiDuSDKAPI.gamePause()", Capture(() => BaiDuSDKMgr.self.SetGamePause()));
        Assert.Contains("[java] com.dorteza.anzhisdk.AnZhiSDK.init(com.unity3d.player.UnityPlayer.currentActivity)", Load(channel: ChannelType.AnZhi));
        Assert.DoesNotContain("[java]", Load() + Capture(() => BaiDuSDKMgr.self.SetGamePause()) + Run("click " + StartUI + "360Btn"));
    }

    [Fact]
    public void NativeResultListenersHandOnTheResultAndGoAway()
    {
        Load();
        var results = new List<object>();
        // Data "1" gives true and "0", empty and "x" give false; each listener's object is
        // destroyed once it has answered.
        foreach (string data in new[] { "1", "0", "", "x" })
        {
            var share = new GameObject("share").AddComponent<OnShareResult>();
            share.callback = ok => results.Add(ok);
            share.gameObject.SendMessage("OnResult", data);
            Assert.False(share.gameObject);
        }
        Assert.Equal(new object[] { true, false, false, false }, results);
        // A string listener on an object named SDKLinkUI removes only itself and keeps the object;
        // on the object named other the object goes.
        var link = new GameObject("SDKLinkUI").AddComponent<OnStringResult>();
        link.callback = text => results.Add(text);
        link.gameObject.SendMessage("OnResult", "abc");
        Assert.True(link.gameObject && link.gameObject.GetComponent<OnStringResult>() == null);
        var other = new GameObject("other").AddComponent<OnStringResult>();
        other.callback = text => results.Add(text);
        other.OnResult("def");
        Assert.False(other.gameObject);
        Assert.Equal(new object[] { "abc", "def" }, results.GetRange(4, 2));
    }

    [Fact]
    public void ExtendScriptHelpersBehaveAsTheirCommentsSay()
    {
        Assert.Equal(new[] { 1, -2, 3 }, "1_-2_3".ToIntArray('_'));
        Assert.Empty(((string)null).ToIntArray('_'));
        Assert.Throws<System.FormatException>(() => "1__2".ToIntArray('_'));
        Assert.Equal(new[] { 1.5f, 2f }, "1.5,2".ToFloatArray(','));
        Assert.Equal("1_2_3", new[] { 1, 2, 3 }.ArrayToString('_'));
        Assert.Equal("", new int[0].ArrayToString('_'));
        Assert.Equal("4,5", new List<int> { 4, 5 }.ListToString(','));
        // By mode, 2.5 gives 2 for 0, 3 for none and 1, 2 for 3 and 0 for 7; mode 1 turns 3 into
        // 4, so it adds one to the whole part.
        Assert.Equal(new[] { 2, 3, 3, 2, 4, 0 }, new[] { 2.5f.FloatToInt(0), 2.5f.FloatToInt(), 2.5f.FloatToInt(1), 2.5f.FloatToInt(3), 3f.FloatToInt(1), 2.5f.FloatToInt(7) });
        Assert.Equal("a̶b̶", "ab".SetDeletLine());
        Assert.True("".IsNull() && ((string)null).IsNull() && !" ".IsNull());
        Assert.Equal(1, new object[] { "a", "b" }.IndexOf("b"));
        bool ran = false;
        Assert.Null(((object)null).NotNull(() => ran = true));
        Assert.False(ran);
        Assert.Equal(42, "42".AStringToInt());
        Assert.Equal(7, 7.ADebug(" seen"));
        Color color = new Color();
        color.SetColor("a", 0.5f);
        Assert.Equal(0.5f, color.a);

        Image image = new GameObject("image").AddComponent<Image>();
        // SetSprite keeps the aspect and scales by the smaller box-to-sprite ratio: 400×100 in
        // 200×200 gives 0.5, so 200×50; 50×100 in 200×100 gives 1; 50×20 gives 4, so 200×80.
        image.SetSprite(new Sprite { size = new Vector2(400, 100) }, new Vector2(200, 200));
        Assert.Equal(new[] { 200f, 50f }, new[] { image.rectTransform.sizeDelta.x, image.rectTransform.sizeDelta.y });
        image.SetSprite(new Sprite { size = new Vector2(50, 100) }, new Vector2(200, 100), true);
        Assert.Equal(new[] { 50f, 100f }, new[] { image.rectTransform.sizeDelta.x, image.rectTransform.sizeDelta.y });
        image.SetSprite(new Sprite { size = new Vector2(50, 20) }, new Vector2(200, 100), true);
        Assert.Equal(new[] { 200f, 80f }, new[] { image.rectTransform.sizeDelta.x, image.rectTransform.sizeDelta.y });
        Assert.Equal("12", new GameObject("t").AddComponent<Text>().SetText(12).text);
    }
}
