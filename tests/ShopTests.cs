/*
 * Checks the shop panel and the hero-two pack panel: each buy button asks the payment SDK for its
 * chargeId, items are credited and saved only when it answers paid, special users get a buy bag
 * instead, prices follow the channel, and the recommended pack's layout follows strict UI, special
 * users and what is owned. OpenShop owns heroes 1 and 2, sets the payment answers, enters hero
 * selection, opens the shop and returns the output of one frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class ShopTests
{
    private const string Shop = "Canvas/ShopPanel/", P2 = "Canvas/Player2ShopPanel/";

    private static ShopPanel.CoinDiamond CoinDiamond => Find(Shop + "CoinDiamond").GetComponent<ShopPanel.CoinDiamond>();

    private static string OpenShop(ChannelType channel = ChannelType.General, bool paid = false, bool special = false)
    {
        Load(channel: channel, passChapter: 1, save: () =>
        {
            Own("savePlayer1", "1_0_1_-1");
            Own("savePlayer2", "1_0_1_-1");
            PaymentSDK.getInstance.answerPaid = paid;
            PaymentSDK.getInstance.specialUser = special;
        });
        EnterSelectRole();
        UiMgr.self.shopPanel.SetShowShop();
        return Run("frame 1");
    }

    [Fact]
    public void ShopButtonsAskPaymentForTheirItemAndCreditNothingUnpaid()
    {
        OpenShop();
        string[] goals = { "10000金币", "50000金币", "50钻石", "150钻石", "400钻石" };
        for (int i = 0; i < 5; i++)
        {
            // Button i asks chargeId 11 + i: 11 and 12 for 10000 and 50000 coins, 13 to 15 for 50,
            // 150 and 400 diamonds.
            string output = Run("click " + Shop + "CoinDiamond/" + i);
            Assert.Contains("[page log] page type=1 商城界面 -> " + goals[i], output);
            Assert.Contains("[billing] payment asked for chargeId " + (11 + i) + ": unpaid", output);
            Assert.Contains("[sound] EffectAudio: btn1", output);
        }
        Assert.Equal(0, Data.self.saveCoin + Data.self.saveDiamond);
        // Unpaid requests leave no charge record in the page log.
        Assert.DoesNotContain("charge", string.Join(",", LogPageManager.Instance.records));
    }

    [Fact]
    public void PaidShopItemsAreCreditedSavedAndLogged()
    {
        OpenShop(paid: true);
        // Both purchases are credited and the achievement text lists them one per line.
        Run("click " + Shop + "CoinDiamond/1");
        string output = Run("click " + Shop + "CoinDiamond/4");
        Assert.Contains("[charge log] charge chargeId=15", output);
        Assert.Equal(new[] { 50000, 400 }, new[] { Data.self.saveCoin, Data.self.saveDiamond });
        Assert.Equal(400, PlayerPrefs.GetInt("saveDiamond"));
        Assert.Equal("Coin x50000\nDiamond x400", TextOf("Canvas/AchievePanel/Text"));
    }

    [Fact]
    public void SpecialUsersGetTheTreasureBagInsteadOfPayment()
    {
        OpenShop(special: true);
        string output = Run("click " + Shop + "CoinDiamond/3");
        Assert.DoesNotContain("[billing]", output);
        Assert.True(Shown("Canvas/TreasureBuyBag"));
        Assert.Equal(3, UiMgr.self.treasureBuyBag.shopItemI);
    }

    [Fact]
    public void ChannelPricesOnUUCAndXiaoMi()
    {
        OpenShop(ChannelType.UUC);
        Assert.Equal(new[] { "2", "4" }, new[] { TextOf(Shop + "CoinDiamond/0/Price"), TextOf(Shop + "CoinDiamond/2/Price") });
        UiMgr.self.player2ShopPanel.gameObject.SetActive(true);
        Run("frame 1");
        Assert.Equal(new[] { "20", "14", "20元购买" }, new[] { TextOf(P2 + "BuyPack/PackBtn/PackPrice"), TextOf(P2 + "Items/PlayerRMB"), TextOf(P2 + "BuyPack/PackBtn/PackPriceLabel") });
        OpenShop(ChannelType.XiaoMi);
        UiMgr.self.player2ShopPanel.gameObject.SetActive(true);
        Run("frame 1");
        // The hero-two pack price, 14 on this channel, is also the shop's recommended pack price.
        Assert.Equal(new[] { "14", "13", "13" }, new[] { TextOf(P2 + "BuyPack/PackBtn/PackPrice"), TextOf(P2 + "Items/PlayerRMB"), TextOf(P2 + "Items/PlayerPrice") });
        Assert.Equal("14", TextOf(Shop + "Pack/BuyLayout/Price"));
    }

    [Fact]
    public void PriceAndPackLookUps()
    {
        OpenShop();
        // GetPriceOfGoods gives {amount, price} for a chargeId and {0, 0} for an unknown one;
        // chargeId 13 costs 6 by default and 4 on the channel of the later load.
        Assert.Equal(new[] { 50, 6 }, CoinDiamond.GetPriceOfGoods(13));
        Assert.Equal(new[] { 0, 0 }, CoinDiamond.GetPriceOfGoods(99));
        // The coin lookup gives 1 for 10000 and 2 above it, 60000 included; the diamond lookup
        // gives chargeIds 13, 14 and 15 for 50, 51 and 400, and 6 above 400.
        Assert.Equal(new[] { 1, 2, 2 }, new[] { 10000, 10001, 60000 }.Select(CoinDiamond.GetPayCoinIndex));
        Assert.Equal(new[] { 13, 14, 15, 6 }, new[] { 50, 51, 400, 401 }.Select(CoinDiamond.GetPayDiamondIndex));
        OpenShop(ChannelType.UUC);
        Assert.Equal(new[] { 50, 4 }, CoinDiamond.GetPriceOfGoods(13));
    }

    [Fact]
    public void RecommendedPackLayoutFollowsStrictUIAndSpecialUsers()
    {
        OpenShop();
        // Without strict UI the recommended pack shows the receive layout; ShowBtUI "1" or a
        // special user switches it to the buy layout.
        Assert.Equal(new[] { false, false, true }, new[] { "Owned", "BuyLayout", "ReceiveLayout" }.Select(n => Shown(Shop + "Pack/" + n)));
        Load(passChapter: 1);
        // This shop is opened without entering hero selection, after the strict-UI switch arrives.
        Run("send AldeniaSDKCallback getPacksListBack {\"param\":{\"ShowBtUI\":\"1\"}}");
        UiMgr.self.shopPanel.SetShowShop();
        Run("frame 1");
        Assert.Equal(new[] { false, true, false }, new[] { "Owned", "BuyLayout", "ReceiveLayout" }.Select(n => Shown(Shop + "Pack/" + n)));
        OpenShop(special: true);
        Assert.True(Shown(Shop + "Pack/BuyLayout"));
    }

    [Fact]
    public void RecommendedPackShowsOwnedOnceAllThreeAreOwned()
    {
        OpenShop();
        // With hero 1 already owned, owning wing 4 and pet 4 completes the pack: only Owned shows
        // and the pack button no longer responds.
        Data.self.saveNormalWings[4].stageLevel = 1;
        Data.self.savePetLevels[4] = 1;
        Run("frame 1");
        Assert.Equal(new[] { true, false, false, false }, new[] { "Owned", "BuyLayout", "Discount", "ReceiveLayout" }.Select(n => Shown(Shop + "Pack/" + n)));
        Assert.Contains("not an enabled button", Run("click " + Shop + "Pack/PackBtn"));
        UiMgr.self.shopPanel.SetShowShop();
        Assert.True(Shown(Shop + "Recommend/WingOwned") && Shown(Shop + "Recommend/PetOwned") && Shown(Shop + "Recommend/HeroOwned"));
    }

    [Fact]
    public void RecommendedPackAsksConfirmationFirstAndCancelDoesNothing()
    {
        OpenShop();
        // isShowSecondMoney puts a confirmation ("spend 29 yuan to buy everything as a pack?")
        // before payment; cancel closes it with no billing and sure asks chargeId 19.
        UiMgr.self.isShowSecondMoney = true;
        Run("click " + Shop + "Pack/PackBtn");
        Assert.Equal("确认花费29元打包购买所有物品？", TextOf("Canvas/TipMessage/Text"));
        Assert.DoesNotContain("[billing]", Run("click Canvas/TipMessage/CancelBtn"));
        Assert.False(Shown("Canvas/TipMessage"));
        Run("click " + Shop + "Pack/PackBtn");
        Assert.Contains("payment asked for chargeId 19", Run("click Canvas/TipMessage/SureBtn"));
    }

    [Fact]
    public void PaidRecommendedPackGrantsOnlyTheMissingItemsAndRefreshesOpenPanels()
    {
        // Hero 1 starts at level 7 and keeps it; only wing 4 and pet 4 are added, though the
        // achievement text lists all three pack items.
        Load(passChapter: 1, save: () => { Own("savePlayer1", "7_0_1_-1"); PaymentSDK.getInstance.answerPaid = true; });
        EnterSelectRole();
        Run("click Canvas/Player2ShopPanel/CloseBtn");
        // With the wing and pet panels open, the purchase is expected to refresh them: the wing
        // shows owned and both pet holders show pet 4.
        UiMgr.self.wingUpPanel.gameObject.SetActive(true);
        UiMgr.self.PetPanelTF.gameObject.SetActive(true);
        UiMgr.self.shopPanel.SetShowShop();
        string output = Run("click " + Shop + "Pack/PackBtn");
        Assert.Contains("[charge log] charge chargeId=19", output);
        Assert.Equal(new[] { 1, 7, 1 }, new[] { Data.self.saveNormalWings[4].stageLevel, Data.self.savePlayers[1].level, Data.self.savePetLevels[4] });
        Assert.True(Shown("Canvas/WingUpPanel/WingSelect/Wing4Owned"));
        Assert.Equal(new[] { 4, 4 }, new[] { UiMgr.self.PetPanelTF.midPetCtl.curPetI, Data.self.savePetI });
        Assert.Equal("Pet4(Clone)", Find("Canvas/WingUpPanel/Pet").transform.GetChild(0).gameObject.name);
        Assert.Equal("Pet4(Clone)", Find(Select + "PetsParent").transform.GetChild(0).gameObject.name);
        Assert.Equal("Player 1 x1\nWing 4 x1\nPet 4 x1", TextOf("Canvas/AchievePanel/Text"));
        // Pet levels are saved at once, with pet 4 at level 1.
        Assert.Equal("0_0_0_0_1", PlayerPrefs.GetString("savePetLevels"));
        Assert.True(Shown(Shop + "Pack/Owned"));
    }

    [Fact]
    public void ShopGoodsSlideInStaggeredAndSnapBackOnClose()
    {
        OpenShop();
        RectTransform first = (RectTransform)Find(Shop + "Goods/Good0").transform, last = (RectTransform)Find(Shop + "Goods/Good4").transform;
        // Goods slide in one after another: after 6 frames the first is home at 0 while the last
        // is still below -100, and 24 more frames bring the last home.
        Run("frame 6");
        Assert.Equal(0f, first.anchoredPosition.x, 2);
        Assert.True(last.anchoredPosition.x < -100);
        Run("frame 24");
        Assert.Equal(0f, last.anchoredPosition.x, 2);
        UiMgr.self.shopPanel.SetShowShop();
        // Closing snaps both the first and the last good back to the start position -276 within
        // three frames.
        Run("click " + Shop + "CloseBtn", "frame 3");
        Assert.Equal(new[] { -276f, -276f }, new[] { first.anchoredPosition.x, last.anchoredPosition.x });
    }

    [Fact]
    public void HeroTwoPackOpensWithVoiceAndModelAndItsLayoutFollowsStrictUI()
    {
        Load();
        // Opening the hero-two pack plays hero 2's voice at once; after a frame the model point
        // holds hero 2 with weapon 2_4 and wing 3 as its second and third children.
        Assert.Contains("[sound] SpeakAudio: voice2", Capture(() => UiMgr.self.player2ShopPanel.gameObject.SetActive(true)));
        Run("frame 1");
        Transform model = Find(P2 + "ModelPoint").transform.GetChild(0);
        Assert.Equal(new[] { "Hero2(Clone)", "Weapon2_4(Clone)", "Wing3(Clone)" }, new[] { model.gameObject.name, model.GetChild(1).gameObject.name, model.GetChild(2).gameObject.name });
        // Without strict UI the receive buttons show and the buy buttons hide; strict UI reverses
        // both.
        Assert.Equal(new[] { false, true, true, false }, new[] { "Items/BuyPlayerBtn", "Items/ReceivePlayerBtn", "BuyPack/PackBtn/Receive", "BuyPack/PackBtn/Buy" }.Select(n => Shown(P2 + n)));
        Run("key Escape");
        Assert.False(Shown("Canvas/Player2ShopPanel"));
        Data.isStrictUI = true;
        UiMgr.self.player2ShopPanel.gameObject.SetActive(true);
        Run("frame 1");
        Assert.Equal(new[] { true, false, false, true }, new[] { "Items/BuyPlayerBtn", "Items/ReceivePlayerBtn", "BuyPack/PackBtn/Receive", "BuyPack/PackBtn/Buy" }.Select(n => Shown(P2 + n)));
        Data.self.saveNormalWings[3].stageLevel = 1;
        Run("frame 1");
        Assert.True(Shown(P2 + "Items/WingOwned"));
        Assert.False(Shown(P2 + "Items/BuyWingBtn"));
        Run("click " + P2 + "CloseBtn");
        Assert.False(Shown("Canvas/Player2ShopPanel"));
    }

    [Fact]
    public void HeroTwoPackPurchasesAskTheirChargesAndSpecialUsersGoToBuyBags()
    {
        Load();
        UiMgr.self.player2ShopPanel.gameObject.SetActive(true);
        Run("frame 1");
        string[] buttons = { "BuyPack/PackBtn", "Items/ReceivePlayerBtn", "Items/ReceiveWingBtn", "Items/ReceivePetBtn" };
        // Pack, hero, wing and pet ask chargeIds 35, 34, 22 and 27; for a special user the last
        // three open buy bags set to hero 2's charge 34, wing 3 and pet 3.
        int[] charges = { 35, 34, 22, 27 };
        for (int i = 0; i < 4; i++)
            Assert.Contains("payment asked for chargeId " + charges[i] + ": unpaid", Run("click " + P2 + buttons[i]));
        PaymentSDK.getInstance.specialUser = true;
        Assert.DoesNotContain("[billing]", Run("click " + P2 + buttons[1], "click " + P2 + buttons[2], "click " + P2 + buttons[3]));
        Assert.True(Shown("Canvas/PlayerBuyBag") && Shown("Canvas/WingBuyBag") && Shown("Canvas/PetsBuyBag"));
        Assert.Equal(new[] { 34, 3, 3 }, new[] { UiMgr.self.playerBuyBag.sdkId, Data.self.savePlayers[2].normalWingI, UiMgr.self.petSelect });
    }

    [Fact]
    public void PaidHeroTwoPackGrantsTheMissingItemsAndShowsThemOwned()
    {
        Load(save: () => { PaymentSDK.getInstance.answerPaid = true; Own("saveNormalWings", "0_0_0_2_0"); });
        UiMgr.self.player2ShopPanel.gameObject.SetActive(true);
        Run("frame 1");
        Assert.Contains("[charge log] charge chargeId=35", Run("click " + P2 + "BuyPack/PackBtn"));
        // Wing 3 was at stage 2 and keeps it, while hero 2 and pet 3 reach level 1 and hero 2's
        // save string is written.
        Assert.Equal(new[] { 1, 2, 1 }, new[] { Data.self.savePlayers[2].level, Data.self.saveNormalWings[3].stageLevel, Data.self.savePetLevels[3] });
        Assert.True(Shown(P2 + "PackOwned") && Shown(P2 + "Items/PlayerOwned") && Shown(P2 + "Items/PetOwned"));
        Assert.False(Shown(P2 + "BuyPack"));
        Assert.Equal("1_0_1_-1", PlayerPrefs.GetString("savePlayer2"));
    }
}
