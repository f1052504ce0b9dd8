/*
 * Sells one bundle of the recommended wing, player and pet, whose indices come from slots 0, 1 and
 * 2 of shopPanel.recommend.RecommendId. OnEnable picks which purchase object shows from the
 * strict-UI flag and isSpecialUser. ShowBtn, polled every frame, switches to the bought marker
 * once all three are owned. A click optionally asks for confirmation, then pays with the sdkId in
 * RecommendPrice[3]. The payment callback runs PayBuyPack, which grants whatever is missing,
 * updates any open panel that shows it, records achievements, saves and redraws the
 * recommendation.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;


namespace ShopPanel {
    public class Pack : MonoBehaviour {
        // 游戏物体
        public GameObject[] packBuyObjs;
        public Button PackBtn;
        public Text playerPackRMBText;
        public Text playerPackRMBText1;

        void Awake() {
            PackBtn.onClick.AddListener(SetBuyPackItem);
        }
        void OnEnable() {
            // isSpecialUser is refreshed here and overrides the strict-UI choice: a special user
            // gets packBuyObjs[1] and not [3].
            UiMgr.self.isSpecialUser = PaymentSDK.getInstance.GetBwc();
            packBuyObjs[0].SetActive(false);
            if (GMGSDK.Data.isStrictUI) {
                packBuyObjs[1].SetActive(true);
                packBuyObjs[3].SetActive(false);
            } else {
                packBuyObjs[1].SetActive(false);
                packBuyObjs[3].SetActive(true);
            }
            if (UiMgr.self.isSpecialUser) {
                packBuyObjs[1].SetActive(true);
                packBuyObjs[3].SetActive(false);
            }
        }
        void Start() {
            if (Data.self.channelType == ChannelType.XiaoMi) {
                playerPackRMBText.text = "14";
            }else if (Data.self.channelType == ChannelType.UUC) {
                playerPackRMBText.text = "20";
            }
        }
        void Update() {
            ShowBtn();
        }
        void ShowBtn() {
            // Only when all three are owned does this show the bought marker [0], hide [1] to [3]
            // and disable the Button component so further clicks do nothing. Until then,
            // OnEnable's choice stands.
            if (Data.self.saveNormalWings[UiMgr.self.shopPanel.recommend.RecommendId[0]].stageLevel >= 1
                && Data.self.savePlayers[UiMgr.self.shopPanel.recommend.RecommendId[1]].level >= 1
                && Data.self.savePetLevels[UiMgr.self.shopPanel.recommend.RecommendId[2]] >= 1) {

                packBuyObjs[0].SetActive(true);
                packBuyObjs[1].SetActive(false);
                packBuyObjs[2].SetActive(false);
                packBuyObjs[3].SetActive(false);
                PackBtn.enabled = false;
            }
        }

        // 设置购买礼包条目
        public void SetBuyPackItem() {
            // Slot 3 of RecommendPrice holds the bundle's price and product; the confirmation tip
            // is shown only when isShowSecondMoney is set.
            int costNum = UiMgr.self.shopPanel.recommend.RecommendPrice[3].costCnt;
            int sdkId = UiMgr.self.shopPanel.recommend.RecommendPrice[3].sdkId;
            Data.self.SetPlayEffectAC(UiMgr.self.uiBtnAudioClip[2]);
            if (UiMgr.self.isShowSecondMoney) {
                UiMgr.self.tipMessage.showTips("确认花费" + costNum + "元打包购买所有物品？", () =>
                  {
                    
                      buyAllItem(sdkId);

                  }, null);
            } else {
                buyAllItem(sdkId);
            }
        }


        private void buyAllItem(int sdkId) {
            PageLog pageLogData = new PageLog();
            pageLogData.type = 1;
            pageLogData.OriPage = "拿瓦礼包界面";
            pageLogData.GoalPage = "立即购买";
            pageLogData.remark = string.Empty;
            Logment.self.setPageGoto(pageLogData);

            Payment.self.SetBuy(sdkId, () => {
                PageLog pageLogDatatmp = new PageLog();
                pageLogDatatmp.type = 1;
                // The origin is taken in this order: chapter select, then role select, then the
                // pack page itself.
                if (UiMgr.self.isFromChapterSelect) {
                    pageLogDatatmp.OriPage = "选关界面";
                }else if (UiMgr.self.isFromSelectRole) {
                    pageLogDatatmp.OriPage = "选人界面";
                } else {
                    pageLogDatatmp.OriPage = "拿瓦礼包界面";
                }
                pageLogDatatmp.GoalPage = "立即购买";
                pageLogDatatmp.remark = "拿瓦礼包";
                Logment.self.setPageGoto(pageLogDatatmp);
                PayBuyPack();
                ChargeLog chargeLog = new ChargeLog(sdkId);
                Logment.self.setCharge(chargeLog);
            });
        }
        
        public void PayBuyPack() {
            // Each item is granted only if its level is below 1, so owned items keep their levels;
            // each grant also refreshes the matching panel if that panel is open.
            if (Data.self.saveNormalWings[UiMgr.self.shopPanel.recommend.RecommendId[0]].stageLevel < 1) {
                Data.self.saveNormalWings[UiMgr.self.shopPanel.recommend.RecommendId[0]].stageLevel++;
                if(UiMgr.self.wingUpPanel.gameObject.activeSelf) {
                    UiMgr.self.wingUpPanel.wingselect.showAlreadHaveIma();
                }
            }
            if (Data.self.savePlayers[UiMgr.self.shopPanel.recommend.RecommendId[1]].level < 1) {
                Data.self.savePlayers[UiMgr.self.shopPanel.recommend.RecommendId[1]].level = 1;
                if (UiMgr.self.selectRolePanel.gameObject.activeSelf && ! UiMgr.self.teachPanel.isTeaching) {
                    UiMgr.self.selectRolePanel.roles.ShowRole(UiMgr.self.shopPanel.recommend.RecommendId[1]);
                }
            }
            if (Data.self.savePetLevels[UiMgr.self.shopPanel.recommend.RecommendId[2]] < 1) {
                Data.self.savePetLevels[UiMgr.self.shopPanel.recommend.RecommendId[2]] = 1;
                // With the pet panel open, the new pet is shown and sent to fight; otherwise it
                // becomes the saved current pet directly.
                if (UiMgr.self.PetPanelTF.gameObject.activeSelf) {
                    UiMgr.self.PetPanelTF.midPetCtl.showAvatar(UiMgr.self.shopPanel.recommend.RecommendId[2]);
                    PetPanel.Fight.self.GotoFight();
                } else {
                    Data.self.savePetI = UiMgr.self.shopPanel.recommend.RecommendId[2];
                }
                if (UiMgr.self.selectRolePanel.gameObject.activeSelf) {
                    UiMgr.self.selectRolePanel.showPet();
                }
                if (UiMgr.self.wingUpPanel.gameObject.activeSelf) {
                    WingUpPanel.Pet.self.showPet();
                }
            }
            
            // Achievements are shown for all three items even when some were already owned.
            UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Player,1,UiMgr.self.shopPanel.recommend.RecommendId[1]);
            UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Wing, 1,  UiMgr.self.shopPanel.recommend.RecommendId[0]);
            UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Pet,1,  UiMgr.self.shopPanel.recommend.RecommendId[2]);
            UiMgr.self.achievePanel.SetHideAchieve();
            // Saves after all grants and achievements, then redraws the recommendation so it
            // reflects the new ownership.
            Data.self.SetSaveData();

            UiMgr.self.shopPanel.recommend.ShowRecommend();
        }
    }
}
