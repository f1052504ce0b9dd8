// The shop and the hero-2 pack panel of the Main scene, as a scene file would hold them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host;
using CoinDiamondClass = ShopPanel.CoinDiamond.CoinDiamondClass;
using CoinDiamondEnum = ShopPanel.CoinDiamond.CoinDiamondEnum;

public static class ShopScene
{
    public static ShopPanel.ShopPanel BuildShop(Transform canvas)
    {
        ShopPanel.ShopPanel shop = Panel<ShopPanel.ShopPanel>("ShopPanel", canvas);
        Transform t = shop.transform;
        // The recommended pack is hero 1's: wing 4, hero 1 and pet 4 (charges 23, 18, 28; pack 19).
        shop.recommend = Add<ShopPanel.Recommend>("Recommend", t);
        shop.recommend.RecommendId = new[] { 4, 1, 4 };
        shop.recommend.RecommendPrice = new[] { Price(12, 23), Price(15, 18), Price(10, 28), Price(29, 19) };
        // The owned markers and price texts are parallel to the ids and prices: wing, hero and
        // pet, then the pack price text.
        shop.recommend.haveObjs = new[] { "WingOwned", "HeroOwned", "PetOwned" }.Select(n => Go(n, shop.recommend.transform, false)).ToArray();
        shop.recommend.priceTexts = new[] { "WingPrice", "HeroPrice", "PetPrice", "PackPrice" }.Select(n => Txt(n, shop.recommend.transform)).ToArray();

        ShopPanel.CoinDiamond coinDiamond = Add<ShopPanel.CoinDiamond>("CoinDiamond", t);
        // Each item holds type, price, a second price, gain and id. The second coin item, for
        // example, costs 25 (10 in the second price), gives 50000 coins and has id 12.
        coinDiamond.CoinDiamondItems = new[]
        {
            Item(CoinDiamondEnum.Coin, 6, 2, 10000, 11), Item(CoinDiamondEnum.Coin, 25, 10, 50000, 12),
            Item(CoinDiamondEnum.Diamond, 6, 4, 50, 13), Item(CoinDiamondEnum.Diamond, 15, 10, 150, 14), Item(CoinDiamondEnum.Diamond, 30, 20, 400, 15),
        };
        // One button per item, named "0" to "4", each with a "Price" text showing that item's
        // PriceNum, so moneyTexts[i] matches CoinDiamondItems[i].
        coinDiamond.moneyTexts = Enumerable.Range(0, 5).Select(i => Txt("Price", Btn(i.ToString(), coinDiamond.transform).transform, coinDiamond.CoinDiamondItems[i].PriceNum.ToString())).ToArray();
        // Index 0 is the first coin item and index 2 the first diamond item, so both texts start
        // as "6".
        coinDiamond.coinRMBText = coinDiamond.moneyTexts[0];
        coinDiamond.diamondRMBText = coinDiamond.moneyTexts[2];

        ShopPanel.Pack pack = Add<ShopPanel.Pack>("Pack", t);
        // The order is Owned (hidden), BuyLayout, Discount, ReceiveLayout; the two price texts go
        // under entries 1 and 3.
        pack.packBuyObjs = new[] { Go("Owned", pack.transform, false), Go("BuyLayout", pack.transform), Go("Discount", pack.transform), Go("ReceiveLayout", pack.transform) };
        pack.PackBtn = Btn("PackBtn", pack.transform);
        pack.playerPackRMBText = Txt("Price", pack.packBuyObjs[1].transform, "29");
        pack.playerPackRMBText1 = Txt("Price", pack.packBuyObjs[3].transform, "29元领取");

        DoShopMove move = Add<DoShopMove>("Goods", t);
        // The goods sit at x -276 with y at 100, 50, 0, -50 and -100.
        move.GoodsItems = Enumerable.Range(0, 5).Select(i => (RectTransform)Go("Good" + i, move.transform, true, -276, 100 - 50 * i).transform).ToArray();
        return shop;
    }

    public static Player2ShopPanel BuildPlayer2Shop(Transform canvas)
    {
        // Built inactive without Panel, so its CloseBtn is assigned to closeBtn and gets no
        // listener here.
        Player2ShopPanel p = Add<Player2ShopPanel>("Player2ShopPanel", canvas, false);
        Transform t = p.transform;
        p.playerAC = Clip("voice2");
        p.playerModelPointTF = Go("ModelPoint", t).transform;
        p.closeBtn = Btn("CloseBtn", t);
        p.buyPackObj = Go("BuyPack", t);
        p.packBtn = Btn("PackBtn", p.buyPackObj.transform);
        // The Buy, BuyUUC and Receive markers are children of the pack button.
        p.buyBtn = Go("Buy", p.packBtn.transform).transform;
        p.buyUUCBtn = Go("BuyUUC", p.packBtn.transform).transform;
        p.receiveBtn = Go("Receive", p.packBtn.transform).transform;
        p.playerPackRMBText = Txt("PackPrice", p.packBtn.transform, "29");
        p.playerPackRMBText1 = Txt("PackPriceLabel", p.packBtn.transform, "29元购买");
        p.buyedPackObj = Go("PackOwned", t, false);
        // The Items group holds the buy and receive buttons, the hidden owned markers and the
        // price texts for hero, wing and pet.
        p.NonStrictUI = Go("Items", t).transform;
        Transform items = p.NonStrictUI;
        p.buyPlayerBtn = Btn("BuyPlayerBtn", items);
        p.receivePlayerBtn = Btn("ReceivePlayerBtn", items);
        p.buyedPlayerObj = Go("PlayerOwned", items, false);
        p.playerRMBText = Txt("PlayerRMB", items, "15");
        p.player2PriceOnlyText = Txt("PlayerPrice", items, "15");
        p.player2PriceOnlyYuanText = Txt("PlayerYuan", items, "元");
        p.buyWingBtn = Btn("BuyWingBtn", items);
        p.receiveWingBtn = Btn("ReceiveWingBtn", items);
        p.buyedWingObj = Go("WingOwned", items, false);
        p.wingPriceOnlyText = Txt("WingPrice", items, "12");
        p.wingPriceOnlyYuanText = Txt("WingYuan", items, "元");
        p.buyPetBtn = Btn("BuyPetBtn", items);
        p.receivePetBtn = Btn("ReceivePetBtn", items);
        p.buyedPetObj = Go("PetOwned", items, false);
        p.pet4PriceOnlyText = Txt("PetPrice", items, "10");
        p.pet4PriceOnlyYuanText = Txt("PetYuan", items, "元");
        return p;
    }

    private static ShopPanel.Recommend.RecommendPriceClass Price(int costCnt, int sdkId) =>
        new ShopPanel.Recommend.RecommendPriceClass { costCnt = costCnt, sdkId = sdkId };

    /// <summary>
    /// ItemId is a copy of sdkId.
    /// </summary>
    private static CoinDiamondClass Item(CoinDiamondEnum type, int price, int uucPrice, int gain, int sdkId) =>
        new CoinDiamondClass { CoinDiamondType = type, PriceNum = price, uucPriceNum = uucPrice, GainNum = gain, sdkId = sdkId, ItemId = sdkId };
}
