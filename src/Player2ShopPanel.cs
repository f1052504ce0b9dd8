/*
 * Runs a gift-pack shop panel for player 2, wing 3 and pet 3, with prices that depend on the
 * channel. Each purchase handler first checks that its item is still unowned and writes a page
 * log. The single-item handlers open a separate purchase bag when PaymentSDK.GetBwc returns true;
 * otherwise, like the pack handler, they call Payment.SetBuy with a product id (35 pack, 34
 * player, 22 wing, 27 pet). That call's callback raises the item to level 1, saves, refreshes the
 * panel and logs the charge. OnEnable pushes a UI position and a close action onto UiMgr lists
 * that OnDisable pops, so enable and disable must stay paired. strictUILimit sets buy or receive
 * buttons once per enable, and SetRefreshUI, run every frame, then hides whatever is already
 * owned.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;


public class Player2ShopPanel : MonoBehaviour {

    public GameObject buyPackObj;
    public GameObject buyedPackObj;
    public Button packBtn;

    public Button buyPlayerBtn;
    public GameObject buyedPlayerObj;

    public Button buyWingBtn;
    public GameObject buyedWingObj;

    public Button buyPetBtn;
    public GameObject buyedPetObj;

    public Button closeBtn;
    public Transform playerModelPointTF;

    public AudioClip playerAC;
    /// <summary>
    /// Receive buttons call the same handlers as the buy buttons, so in non-strict UI a receive
    /// still goes through the purchase or purchase-bag flow for that item.
    /// </summary>
    void Awake() {
        packBtn.onClick.AddListener(SetBuyPack);
        buyPlayerBtn.onClick.AddListener(SetBuyPlayer);
        buyWingBtn.onClick.AddListener(SetBuyWing);
        buyPetBtn.onClick.AddListener(SetBuyPet);
        closeBtn.onClick.AddListener(SetClose);
        receivePlayerBtn.onClick.AddListener(SetBuyPlayer);
        receiveWingBtn.onClick.AddListener(SetBuyWing);
        receivePetBtn.onClick.AddListener(SetBuyPet);
    }
    public Text playerRMBText;
    public Text playerPackRMBText;
    public Text playerPackRMBText1;

    /// <summary>
    /// isSpecialUser is refreshed first because SetRefreshUI, called next, reads it to choose
    /// between the pack buy object and the receive button.
    /// </summary>
    void OnEnable() {
        UiMgr.self.isSpecialUser = PaymentSDK.getInstance.GetBwc();
        SetRefreshUI();
        strictUILimit();
        Data.self.SetPlaySpeakAC(playerAC);
        // Pushes this panel's position and a close action onto UiMgr's lists; OnDisable removes
        // the last entry of each, which matches these only if nothing else was added after them.
        UiMgr.self.UiPos.Add(LogUiPos.Player2Shop);
        UiMgr.self.PanelAction.Add(()=> {
            SetClose();
        });
        if (UiMgr.self.teachPanel.isTeaching) {
            UiMgr.self.teachPanel.gameObject.SetActive(false);
        }
        
    }

    public Transform NonStrictUI;
    public Transform buyBtn; 
    public Transform buyUUCBtn;
    public Transform receiveBtn;

    public Button receivePlayerBtn;
    public Button receiveWingBtn;
    public Button receivePetBtn;

    /// <summary>
    /// Strict UI shows the buy buttons (a separate buy button on the UUC channel) and hides every
    /// receive button; non-strict UI does the reverse. In both modes the pack price reads 20 on UUC
    /// and 29 otherwise, and SetRefreshUI later hides buttons for owned items on top of this.
    /// </summary>
    private void strictUILimit() {
        if (GMGSDK.Data.isStrictUI) {
            if(Data.self.channelType == ChannelType.UUC) {
                buyBtn.gameObject.SetActive(false);
                buyUUCBtn.gameObject.SetActive(true);
            } else {
                buyBtn.gameObject.SetActive(true);
                buyUUCBtn.gameObject.SetActive(false);
            }

            NonStrictUI.gameObject.SetActive(true);

            if (Data.self.channelType == ChannelType.UUC) {
                playerPackRMBText.text = "20";
            }else {
                playerPackRMBText.text = "29";
            }
            receiveBtn.gameObject.SetActive(false);

            receivePlayerBtn.gameObject.SetActive(false);
            receiveWingBtn.gameObject.SetActive(false);
            receivePetBtn.gameObject.SetActive(false);

            buyPlayerBtn.gameObject.SetActive(true);
            buyWingBtn.gameObject.SetActive(true);
            buyPetBtn.gameObject.SetActive(true);
        } else {
            if (Data.self.channelType == ChannelType.UUC) {
                playerPackRMBText.text = "20";
            } else {
                playerPackRMBText.text = "29";
            }
            buyUUCBtn.gameObject.SetActive(false);
            buyBtn.gameObject.SetActive(false);

            receiveBtn.gameObject.SetActive(true);
            NonStrictUI.gameObject.SetActive(true);

            receivePlayerBtn.gameObject.SetActive(true);
            receiveWingBtn.gameObject.SetActive(true);
            receivePetBtn.gameObject.SetActive(true);

            buyPlayerBtn.gameObject.SetActive(false);
            buyWingBtn.gameObject.SetActive(false);
            buyPetBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Pops the entries OnEnable pushed; closing through SetClose or through the UiMgr close action
    /// both arrive here.
    /// </summary>
    void OnDisable() {
        UiMgr.self.UiPos.RemoveAt(UiMgr.self.UiPos.Count - 1);
        UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
    }
    /// <summary>
    /// Start runs once, after the first OnEnable, so on XiaoMi its "14" pack price replaces the
    /// "29" that strictUILimit wrote on that first show; later enables run only strictUILimit.
    /// </summary>
    void Start() {
        if (Data.self.channelType == ChannelType.XiaoMi) {
            playerRMBText.text = "13";
            playerPackRMBText.text = "14";
            playerPackRMBText1.text = "14元购买";
            player2PriceOnlyText.text = "13";
        }else if(Data.self.channelType == ChannelType.UUC) {
            playerRMBText.text = "14";
            playerPackRMBText.text = "20";
            playerPackRMBText1.text = "20元购买";
            player2PriceOnlyText.text = "14";
        }

        // Builds the preview once: role 2's model under playerModelPointTF, then weapon 4 and wing
        // 3 attached to the returned role transform.
        Transform playerTF = UiMgr.self.CloneRole(2, playerModelPointTF, transform);
        UiMgr.self.CloneWeapon(2, 4, playerTF, transform);
        UiMgr.self.CloneWing(2, 3, playerTF, transform);
    }
    /// <summary>
    /// Refreshing every frame makes ownership granted elsewhere, such as through the purchase bags,
    /// show here within a frame.
    /// </summary>
    void Update() {
        SetRefreshUI();
    }
    public Text wingPriceOnlyText;//羽翼价格
    public Text player2PriceOnlyText;
    public Text pet4PriceOnlyText;

    public Text wingPriceOnlyYuanText;//元
    public Text player2PriceOnlyYuanText;
    public Text pet4PriceOnlyYuanText;
    /// <summary>
    /// Price texts are switched on in both UI modes; the rest toggles the pack and item controls
    /// from the current save data.
    /// </summary>
    void SetRefreshUI() {
        if (GMGSDK.Data.isStrictUI) {
            wingPriceOnlyText.gameObject.SetActive(true);
            player2PriceOnlyText.gameObject.SetActive(true);
            pet4PriceOnlyText.gameObject.SetActive(true);

            wingPriceOnlyYuanText.gameObject.SetActive(true);
            player2PriceOnlyYuanText.gameObject.SetActive(true);
            pet4PriceOnlyYuanText.gameObject.SetActive(true);
        }else {
            wingPriceOnlyText.gameObject.SetActive(true);
            player2PriceOnlyText.gameObject.SetActive(true);
            pet4PriceOnlyText.gameObject.SetActive(true);

            wingPriceOnlyYuanText.gameObject.SetActive(true);
            player2PriceOnlyYuanText.gameObject.SetActive(true);
            pet4PriceOnlyYuanText.gameObject.SetActive(true);
        }
        // The pack counts as unbought while any one of the three is missing: with player 2 and
        // wing 3 owned but pet 3 at level 0, the pack offer still shows. Non-strict UI shows the
        // receive button instead, unless isSpecialUser is set, which switches back to the pack buy
        // object.
        if (Data.self.savePlayers[2].level < 1 
            || Data.self.saveNormalWings[3].stageLevel < 1
            || Data.self.savePetLevels[3] < 1) {
            if (GMGSDK.Data.isStrictUI) {
                buyPackObj.SetActive(true);
                buyedPackObj.SetActive(false);
            }else {
                receiveBtn.gameObject.SetActive(true);
                if (UiMgr.self.isSpecialUser) {
                    buyPackObj.SetActive(true);
                    buyedPackObj.SetActive(false);
                    receiveBtn.gameObject.SetActive(false);
                }
            }
        } else {
            // All three are owned: hide the receive button, the pack buy object and the pack price
            // text, and show the bought marker.
            receiveBtn.gameObject.SetActive(false);
            buyPackObj.SetActive(false);
            playerPackRMBText1.gameObject.SetActive(false);
            buyedPackObj.SetActive(true);
        }

        // An unowned item shows its buy button only in strict UI, and its receive button keeps the
        // state strictUILimit gave it. An owned item hides both buttons and shows its owned
        // marker.
        if(Data.self.savePlayers[2].level < 1) {
            if (GMGSDK.Data.isStrictUI) {
                buyPlayerBtn.gameObject.SetActive(true);

            } else {
                buyPlayerBtn.gameObject.SetActive(false);
            }
                buyedPlayerObj.gameObject.SetActive(false);

        }else {
            buyPlayerBtn.gameObject.SetActive(false);
            receivePlayerBtn.gameObject.SetActive(false);
            buyedPlayerObj.gameObject.SetActive(true);
        }

        if (Data.self.saveNormalWings[3].stageLevel < 1) {
            if (GMGSDK.Data.isStrictUI) {
                buyWingBtn.gameObject.SetActive(true);

            } else {
                buyWingBtn.gameObject.SetActive(false);
            }
                buyedWingObj.SetActive(false);
        }else {
            buyWingBtn.gameObject.SetActive(false);
            receiveWingBtn.gameObject.SetActive(false);
            buyedWingObj.SetActive(true);
        }

        if (Data.self.savePetLevels[3] < 1) {
            if (GMGSDK.Data.isStrictUI) {
                buyPetBtn.gameObject.SetActive(true);

            } else {
                buyPetBtn.gameObject.SetActive(false);
            }
                buyedPetObj.SetActive(false);
        }else {
            buyPetBtn.gameObject.SetActive(false);
            receivePetBtn.gameObject.SetActive(false);
            buyedPetObj.SetActive(true);
        }
    }

    /// <summary>
    /// Charges product 35 for the whole pack only while at least one of the three is missing;
    /// nothing happens once all are owned.
    /// </summary>
    void SetBuyPack() {
        if (Data.self.savePlayers[2].level < 1
            || Data.self.saveNormalWings[3].stageLevel < 1
            || Data.self.savePetLevels[3] < 1) {
            PageLog pageLogData = new PageLog();
            pageLogData.type = 1;
            pageLogData.OriPage = "雅塔莱斯礼包界面";
            pageLogData.GoalPage = "雅塔莱斯礼包购买";
            pageLogData.remark = string.Empty;
            Logment.self.setPageGoto(pageLogData);
            // The callback grants only what is still missing, then saves, refreshes, logs the
            // charge and queues achievements for pet 3, wing 3 and player 2.
            Payment.self.SetBuy(35, () => {
                PageLog pageLogDatatmp = new PageLog();
                pageLogDatatmp.type = 1;
                // The follow-up page log names the role-select screen as its origin when
                // isFromSelectRole is set, and endless mode otherwise.
                if (UiMgr.self.isFromSelectRole) {
                    pageLogDatatmp.OriPage = "选人界面";
                } else {
                    pageLogDatatmp.OriPage = "无尽模式";
                }
                pageLogDatatmp.GoalPage = "雅塔莱斯礼包";
                pageLogDatatmp.remark = string.Empty;
                Logment.self.setPageGoto(pageLogDatatmp);

                // Each check leaves levels already at 1 or above untouched, so an owned item is
                // never reset.
                if (Data.self.savePlayers[2].level < 1) {
                    Data.self.savePlayers[2].level = 1;
                }
                if (Data.self.saveNormalWings[3].stageLevel < 1) {
                    Data.self.saveNormalWings[3].stageLevel = 1;
                }
                if (Data.self.savePetLevels[3] < 1) {
                    Data.self.savePetLevels[3] = 1;
                }
                Data.self.SetSaveData();
                SetRefreshUI();
                ChargeLog chargeLog = new ChargeLog(35);
                Logment.self.setCharge(chargeLog);

                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Pet, 1, 3);
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Wing, 1, 3);
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Player, 1, 2);
                UiMgr.self.achievePanel.SetHideAchieve();


            });
        }
    }
    /// <summary>
    /// With GetBwc true, the player purchase is handed to playerBuyBag after setting curPlayerI to
    /// 2 and its sdkId to 34; otherwise product 34 is charged directly.
    /// </summary>
    void SetBuyPlayer() {
        if (Data.self.savePlayers[2].level <1 ) {
            PageLog pageLogData = new PageLog();
            pageLogData.type = 1;
            pageLogData.OriPage = "雅塔莱斯礼包界面";
            pageLogData.GoalPage = "雅塔莱斯购买";
            pageLogData.remark = string.Empty;
            Logment.self.setPageGoto(pageLogData);
            if (PaymentSDK.getInstance.GetBwc()) {
                Data.self.curPlayerI = 2;
                UiMgr.self.playerBuyBag.sdkId = 34;
                UiMgr.self.playerBuyBag.gameObject.SetActive(true);
            } else {
                Payment.self.SetBuy(34, () => {
                    PageLog pageLogDatatmp = new PageLog();
                    pageLogDatatmp.type = 1;
                    if (UiMgr.self.isFromSelectRole) {
                        pageLogDatatmp.OriPage = "选人界面";
                    } else {
                        pageLogDatatmp.OriPage = "无尽模式";
                    }
                    pageLogDatatmp.GoalPage = "雅塔莱斯";
                    pageLogDatatmp.remark = string.Empty;
                    Logment.self.setPageGoto(pageLogDatatmp);
                    if (Data.self.savePlayers[2].level < 1) {
                        Data.self.savePlayers[2].level = 1;
                    }
                    Data.self.SetSaveData();
                    SetRefreshUI();
                    ChargeLog chargeLog = new ChargeLog(34);
                    Logment.self.setCharge(chargeLog);

                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Player, 1, 2);
                    UiMgr.self.achievePanel.SetHideAchieve();

                }
                );
            }
        }
    }
    /// <summary>
    /// With GetBwc true, selects player 2 and writes wing 3 into that player's normalWingI before
    /// opening wingBuyBag; otherwise product 22 is charged directly.
    /// </summary>
    void SetBuyWing() {
        if (Data.self.saveNormalWings[3].stageLevel < 1) {
            PageLog pageLogData = new PageLog();
            pageLogData.type = 1;
            pageLogData.OriPage = "雅塔莱斯礼包界面";
            pageLogData.GoalPage = "断罪血翼购买";
            pageLogData.remark = string.Empty;
            Logment.self.setPageGoto(pageLogData);
            if (PaymentSDK.getInstance.GetBwc()) {
                Data.self.curPlayerI = 2;
                Data.self.savePlayers[Data.self.curPlayerI].normalWingI = 3;
                UiMgr.self.wingBuyBag.gameObject.SetActive(true);
            } else {
                Payment.self.SetBuy(22, () => {
                    PageLog pageLogDatatmp = new PageLog();
                    pageLogDatatmp.type = 1;
                    if (UiMgr.self.isFromSelectRole) {
                        pageLogDatatmp.OriPage = "选人界面";
                    } else {
                        pageLogDatatmp.OriPage = "无尽模式";
                    }
                    pageLogDatatmp.GoalPage = "断罪血翼";
                    pageLogDatatmp.remark = string.Empty;
                    Logment.self.setPageGoto(pageLogDatatmp);
                    if (Data.self.saveNormalWings[3].stageLevel < 1) {
                        Data.self.saveNormalWings[3].stageLevel = 1;
                    }
                    Data.self.SetSaveData();
                    SetRefreshUI();
                    ChargeLog chargeLog = new ChargeLog(22);
                    Logment.self.setCharge(chargeLog);

                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Wing, 1, 3);
                    UiMgr.self.achievePanel.SetHideAchieve();
                }
                );
            }
        }
    }
    /// <summary>
    /// Unlike the player and wing handlers, this one sets no curPlayerI. It writes its purchase
    /// page log after starting payment or opening petsBuyBag rather than before.
    /// </summary>
    void SetBuyPet() {
        if (Data.self.savePetLevels[3] < 1) {
            if (PaymentSDK.getInstance.GetBwc()) {
                UiMgr.self.petSelect = 3;
                UiMgr.self.petsBuyBag.gameObject.SetActive(true);
            } else {
                // Product 27 grants pet 3 only while it is below level 1, then saves, refreshes
                // and logs the charge.
                Payment.self.SetBuy(27, () => {
                    PageLog pageLogDatatmp = new PageLog();
                    pageLogDatatmp.type = 1;
                    if (UiMgr.self.isFromSelectRole) {
                        pageLogDatatmp.OriPage = "选人界面";
                    } else {
                        pageLogDatatmp.OriPage = "无尽模式";
                    }
                    pageLogDatatmp.GoalPage = "雷影貅";
                    pageLogDatatmp.remark = string.Empty;
                    Logment.self.setPageGoto(pageLogDatatmp);
                    if (Data.self.savePetLevels[3] < 1) {
                        Data.self.savePetLevels[3] = 1;
                    }
                    Data.self.SetSaveData();
                    SetRefreshUI();
                    ChargeLog chargeLog = new ChargeLog(27);
                    Logment.self.setCharge(chargeLog);
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Pet, 1, 3);
                    UiMgr.self.achievePanel.SetHideAchieve();
                }
                );
            }
            PageLog pageLogData = new PageLog();
            pageLogData.type = 1;
            pageLogData.OriPage = "雅塔莱斯礼包界面";
            pageLogData.GoalPage = "雷影貅购买";
            pageLogData.remark = string.Empty;
            Logment.self.setPageGoto(pageLogData);
        }
    }
    /// <summary>
    /// Deactivating triggers OnDisable, which pops this panel's UiMgr entries.
    /// </summary>
    void SetClose() {
        gameObject.SetActive(false);
    }
}
