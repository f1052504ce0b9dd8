/*
 * Sells the coin and diamond packs described by CoinDiamondItems. Awake binds each child button,
 * found by using its index as its name, either to treasureBuyBag or to CoinDiamondBuy, depending
 * on isSpecialUser at that moment. CoinDiamondBuy logs the page and calls Payment.SetBuy with the
 * item's sdkId. Its callback looks the item up by sdkId again and adds its GainNum to the saved
 * coins or diamonds. The remaining helpers return a product's gain and price, or pick a product
 * that covers a shortfall.
 */
using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;


namespace ShopPanel {
    public class CoinDiamond : MonoBehaviour {
        public CoinDiamondClass[] CoinDiamondItems;
        [System.Serializable]
        public enum CoinDiamondEnum {
            Coin,
            Diamond
        }
        [System.Serializable]
        public class CoinDiamondClass {
            public CoinDiamondEnum CoinDiamondType;
            public int PriceNum;
            public int uucPriceNum;
            public int GainNum;
            public int sdkId;

            public int ItemId;
        }

        void Awake() {
            // Children must be named "0", "1" and so on, because Find returns null for any missing
            // name. The handler is picked once here, so a later change to isSpecialUser does not
            // rewire the buttons.
            for(int i = 0; i < this.transform.childCount; i++) {
                Transform transformTmp = this.transform.Find(i.ToString());
                // A for loop shares one variable across iterations, so the index is copied to give
                // each delegate its own value.
                int DelegateI = i;
                if (UiMgr.self.isSpecialUser) {
                    transformTmp.GetComponent<Button>().onClick.AddListener(delegate () {
                        UiMgr.self.treasureBuyBag.showTreasureBag(DelegateI,null);
                    });
                } else {
                    transformTmp.GetComponent<Button>().onClick.AddListener(delegate () {
                        CoinDiamondBuy(DelegateI);
                    });
                }
                
            }
        }
        public UnityEngine.UI.Text coinRMBText;
        public UnityEngine.UI.Text diamondRMBText;


        void Start() {
            // Only the UUC channel overrides the RMB labels; other channels keep the values
            // already set on the components.
            if (Data.self.channelType == ChannelType.UUC) {
                coinRMBText.text = "2";
                diamondRMBText.text = "4";
            }
        }

        public Text[] moneyTexts;
        public void CoinDiamondBuy(int i) {
            int payI = CoinDiamondItems[i].sdkId;
            PageLog pageLogData = new PageLog();
            pageLogData.type = 1;

            pageLogData.OriPage = "商城界面";
            // Only products 11 to 15 get a goal page; any other sdkId is logged without one.
            switch (payI) {
                case 11:
                    pageLogData.GoalPage = "10000金币";
                    pageLogData.remark = string.Empty;
                    break;
                case 12:
                    pageLogData.GoalPage = "50000金币";
                    pageLogData.remark = string.Empty;
                    break;
                case 13:
                    pageLogData.GoalPage = "50钻石";
                    pageLogData.remark = string.Empty;
                    break;
                case 14:
                    pageLogData.GoalPage = "150钻石";
                    pageLogData.remark = string.Empty;
                    break;
                case 15:
                    pageLogData.GoalPage = "400钻石";
                    pageLogData.remark = string.Empty;
                    break;
            }
            Logment.self.setPageGoto(pageLogData);
            Payment.self.SetBuy(payI, delegate () {
                CoinDiamondBuyBack(payI);
                ChargeLog chargeLog = new ChargeLog(payI);
                Logment.self.setCharge(chargeLog);
            });
            Data.self.SetPlayEffectAC(UiMgr.self.uiBtnAudioClip[1]);
        }

        public void CoinDiamondBuyBack(int SdkId) {
            int completeI = -1;

            // The first item with a matching sdkId wins; an unknown id leaves completeI at -1 and
            // grants nothing.
            for(int i = 0; i < CoinDiamondItems.Length; i++) {
                if(CoinDiamondItems[i].sdkId == SdkId) {
                    completeI = i;
                    break;
                }
            }
            if(completeI != -1) {
                ProcessData(completeI);
            }
        }
        private void ProcessData(int id) {
            if(CoinDiamondItems[id].CoinDiamondType == CoinDiamondEnum.Coin) {
                Data.self.saveCoin += CoinDiamondItems[id].GainNum;
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Coin, CoinDiamondItems[id].GainNum, 0);
                UiMgr.self.achievePanel.SetHideAchieve();
            } else if (CoinDiamondItems[id].CoinDiamondType == CoinDiamondEnum.Diamond) {
                Data.self.saveDiamond += CoinDiamondItems[id].GainNum;
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Diamond, CoinDiamondItems[id].GainNum, 0);
                UiMgr.self.achievePanel.SetHideAchieve();
            }
            Data.self.SetSaveData();
        }
        /// <summary>
        /// Returns {GainNum, price}, using uucPriceNum on UUC: an item with GainNum 50 and PriceNum
        /// 6 gives {50, 6}. An sdkId that matches nothing returns {0, 0}.
        /// </summary>
        public int[] GetPriceOfGoods(int payI) {
            int[] needNums = new int[2];
            for (int i = 0; i < CoinDiamondItems.Length; i++) {
                if (CoinDiamondItems[i].sdkId == payI) {
                    int cost = 0;
                    if (Data.self.channelType == ChannelType.UUC) {
                        cost = CoinDiamondItems[i].uucPriceNum;
                    } else {
                        cost = CoinDiamondItems[i].PriceNum;
                    }
                    needNums = new int[] { CoinDiamondItems[i].GainNum, cost };
                    break;
                }
            }
            return needNums;
        }


        /// <summary>
        /// Returns 1 or 2 rather than an sdkId: a shortfall up to item 0's gain gives 1, a
        /// shortfall up to item 1's gain gives 2, and anything larger also gives 2.
        /// </summary>
        public int GetPayCoinIndex(int lackCoinNum) {
            if(lackCoinNum <= CoinDiamondItems[0].GainNum) {
                return 1;
            }
            if (lackCoinNum <= CoinDiamondItems[1].GainNum) {
                return 2;
            }
            print("找不到");
            return 2;
        }
        /// <summary>
        /// Checks items 2 to 4 in order and returns the sdkId of the first whose gain covers the
        /// shortfall, so those items must be in ascending GainNum. A shortfall above item 4's gain
        /// returns 6.
        /// </summary>
        public int GetPayDiamondIndex(int lackDiamondNum) {
            if (lackDiamondNum <= CoinDiamondItems[2].GainNum) {
                return CoinDiamondItems[2].sdkId;
            }
            if (lackDiamondNum <= CoinDiamondItems[3].GainNum) {
                return CoinDiamondItems[3].sdkId;
            }
            if (lackDiamondNum <= CoinDiamondItems[4].GainNum) {
                return CoinDiamondItems[4].sdkId;
            }
            print("找不到");
            return 6;
        }
    }
}
