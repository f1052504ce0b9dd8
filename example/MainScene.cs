// The Main scene as a scene file would hold it: the data, UI manager and SDK objects, the start
// screen, the hero select screen, the tutorial, the shop and packs, and the other panels.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host;

public static class MainScene
{
    /// <summary>
    /// Order matters: TeachScene.Build reads ui.selectRolePanel, so the hero select screen must be
    /// built first. Prefabs and UI clips are set on the UI manager before the canvas is filled.
    /// </summary>
    public static void Build(ChannelType channel)
    {
        // The Data object is kept only as a scene object here; none of the battle fields
        // BattleScene sets are filled in.
        AddData(channel);
        UiMgr ui = Add<UiMgr>("UiMgr");

        // The SDK object, addressed by the native side as "AldeniaSDKCallback".
        GameObject sdk = Go("AldeniaSDKCallback");
        // All SDK-related components share one object, so a SendMessage to it by name reaches
        // whichever of them has the method.
        sdk.AddComponent<AldeniaSDKCallback>();
        sdk.AddComponent<DefaultSDKInfImpl>();
        sdk.AddComponent<VideoPlayManager>();
        sdk.AddComponent<AldeniaSDKMgr>();
        sdk.AddComponent<_360SDKMgr>();
        sdk.AddComponent<BaiDuSDKMgr>();
        sdk.AddComponent<AnZhiSDKMgr>();

        // Three button click clips, plus the back button clip and the music clip below.
        ui.uiBtnAudioClip = new[] { Clip("btn0"), Clip("btn1"), Clip("btn2") };
        ui.uiBackBtnAudioClip = Clip("back");
        ui.uiBgAudioClip = Clip("bgm");
        BuildPrefabs(ui);

        Transform canvas = Go("Canvas").transform;
        // The start panel is created active, while the other canvas children built here start
        // inactive.
        ui.startPanel = BuildStart(canvas);
        ui.giftIcon = Go("GiftIcon", canvas, false);
        ui.doubleGiftPanel = Panel<Transform>("DoubleGiftPanel", canvas).gameObject;
        ui.selectRolePanel = SelectRoleScene.Build(canvas, ui);
        ui.shopPanel = ShopScene.BuildShop(canvas);
        ui.player2ShopPanel = ShopScene.BuildPlayer2Shop(canvas);
        ui.wingUpPanel = Panel<WingUpPanel.WingUpPanel>("WingUpPanel", canvas);
        ui.wingUpPanel.wingselect = Add<WingUpPanel.WingSelect>("WingSelect", ui.wingUpPanel.transform);
        // Five hidden "owned" markers, one per wing index 0 to 4, matching the five wing prefabs.
        ui.wingUpPanel.wingselect.alreadHaveImas = Enumerable.Range(0, 5).Select(i => Go("Wing" + i + "Owned", ui.wingUpPanel.wingselect.transform, false)).ToArray();
        WingUpPanel.Pet wingPet = Add<WingUpPanel.Pet>("Pet", ui.wingUpPanel.transform);
        // The pet's parent transform is the Pet object itself; the mid pet's avatar parent below
        // follows the same pattern.
        wingPet.petParentTF = wingPet.transform;
        ui.PetPanelTF = Panel<PetPanel.PetPanel>("PetPanel", canvas);
        ui.PetPanelTF.midPetCtl = Add<PetPanel.MidPetCtl>("MidPet", ui.PetPanelTF.transform);
        ui.PetPanelTF.midPetCtl.avatarParentTF = ui.PetPanelTF.midPetCtl.transform;
        PetPanel.Fight fight = Add<PetPanel.Fight>("FightBtn", ui.PetPanelTF.transform);
        // The fight button and the pet panel share one MidPetCtl instance.
        fight.midPetCtl = ui.PetPanelTF.midPetCtl;
        ui.WeaponUpPanelTF = Panel<WeaponUpPanel>("WeaponUpPanel", canvas);
        ui.capterPanel = Panel<Transform>("CapterPanel", canvas);
        ui.giftPanel = Panel<Transform>("GiftPanel", canvas);
        ui.greenBag = Panel<GreenBag>("GreenBag", canvas);
        ui.saleBag = Panel<SaleBag>("SaleBag", canvas);
        ui.heroBag = Panel<HeroBag>("HeroBag", canvas);
        ui.oneVipPanel = Panel<OneVipPanel>("OneVipPanel", canvas);
        ui.treasureBuyBag = Panel<TreasureBuyBag>("TreasureBuyBag", canvas);
        ui.playerBuyBag = Panel<PlayerBuyBag>("PlayerBuyBag", canvas);
        ui.wingBuyBag = Panel<Transform>("WingBuyBag", canvas);
        ui.petsBuyBag = Panel<Transform>("PetsBuyBag", canvas);
        ui.skill4BuyItemPanel = Panel<Skill4BuyItemPanel>("Skill4BuyItemPanel", canvas);
        ui.teachPanel = TeachScene.Build(canvas, ui);
        ui.tipPanel = Panel<TipPanel>("TipPanel", canvas);
        ui.tipPanel.tipText = Txt("Text", ui.tipPanel.transform);
        // The tip message and the achieve panel are added inactive without a close button, unlike
        // the Panel-made ones. AchievePanel hides itself after its timer runs out.
        ui.tipMessage = Add<TipMessage>("TipMessage", canvas, false);
        ui.tipMessage.tipText = Txt("Text", ui.tipMessage.transform);
        ui.tipMessage.sureBtn = Btn("SureBtn", ui.tipMessage.transform);
        ui.tipMessage.cancelBtn = Btn("CancelBtn", ui.tipMessage.transform);
        ui.achievePanel = Add<AchievePanel>("AchievePanel", canvas, false);
        ui.achievePanel.achieveText = Txt("Text", ui.achievePanel.transform);
    }

    private static Start.StartPanel BuildStart(Transform canvas)
    {
        Start.StartPanel start = Add<Start.StartPanel>("StartPanel", canvas);
        Transform t = start.transform;
        // The about, help and CD key panels start closed and are opened only by the three lambda
        // buttons below.
        start.AboutPanel = Panel<Transform>("AboutPanel", t);
        start.HelpPanel = Panel<Transform>("HelpPanel", t);
        start.CdKeyPanel = Panel<Transform>("CdKeyPanel", t);
        start.uidText = Txt("UidText", t);
        start._360Btn = Btn("360Btn", t);
        // Info and DeclareGo are Text objects handed over as plain GameObjects.
        start.Info = Txt("Info", t, "请先阅读并同意用户协议和隐私政策").gameObject;
        start.selectToggle = Add<Toggle>("AgreeToggle", t);
        Btn("StartBtn", t, start.StartGame);
        Btn("FreeBtn", t, start.BtnOfFree);
        Btn("Protocol1Btn", t, start.BtnOfProtocol1);
        Btn("Protocol2Btn", t, start.BtnOfProtocol2);
        Btn("AboutBtn", t, () => start.AboutPanel.gameObject.SetActive(true));
        Btn("HelpBtn", t, () => start.HelpPanel.gameObject.SetActive(true));
        Btn("CdKeyBtn", t, () => start.CdKeyPanel.gameObject.SetActive(true));
        start.mail = Add<Mail>("MailBtn", t);
        start.mail.unReadMailTip = Go("UnReadTip", start.mail.transform, false);
        start.onlinePackPanel = Panel<OnlinePackPanel>("OnlinePackPanel", t);
        start.DeclareGo = Txt("DeclarePanel", t, "用户协议与隐私政策声明").gameObject;
        // The agree button is a child of the declaration panel, so it is hidden whenever that
        // panel is.
        Btn("AgreeBtn", start.DeclareGo.transform, start.BtnOfAgreeDeclare);
        return start;
    }

    /// <summary>Hero, weapon, wing and pet models, kept out of the scene as prefab assets are.</summary>
    private static void BuildPrefabs(UiMgr ui)
    {
        ui.RolesPre = new Transform[3];
        ui.weaponPres = new UiMgr.RoleWeapons[3];
        ui.weaponUpCost = new WeaponUpCost[3];
        // Each of the three heroes gets five weapon prefabs and a five-entry cost table. Weapon w
        // = 2, for example, needs 70 jewels to advance and costs 1400 coins as its base, plus 500
        // per level, the same for every hero.
        for (int r = 0; r < 3; r++)
        {
            // Each hero is built as a scene object with an Animator and an Aura child, and roleI
            // records its index before it is turned into a prefab.
            RoleWeaAndWing hero = Add<RoleWeaAndWing>("Hero" + r);
            hero.roleI = r;
            hero.gameObject.AddComponent<Animator>();
            Add<ParticleSystem>("Aura", hero.transform);
            ui.RolesPre[r] = Engine.MakePrefab(hero.transform);
            ui.weaponPres[r] = new UiMgr.RoleWeapons { weapons = Enumerable.Range(0, 5).Select(w => Engine.MakePrefab(Go("Weapon" + r + "_" + w).transform).gameObject).ToArray() };
            ui.weaponUpCost[r] = new WeaponUpCost
            {
                Cost = Enumerable.Range(0, 5).Select(w => new WeaponUpCost.WeaponCost { advanceNeedJewel = 50 + 10 * w, CoinBase = 1000 + 200 * w, CoinAddWithLevel = 500 }).ToArray()
            };
        }
        // Five wing and five pet prefabs, indexed 0 to 4.
        ui.wingPres = Enumerable.Range(0, 5).Select(i => Engine.MakePrefab(Go("Wing" + i).transform).gameObject).ToArray();
        ui.petPrefs = Enumerable.Range(0, 5).Select(i => Engine.MakePrefab(Go("Pet" + i).transform).gameObject).ToArray();
    }
}
