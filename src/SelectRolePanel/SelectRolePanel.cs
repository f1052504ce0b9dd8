/*
 * Drives the role selection screen that hosts the Roles carousel. While enabled it keeps
 * multi-touch off, registers its screen position and a back action with UiMgr, starts the matching
 * teaching step, and may offer one of three purchase bags. Each frame it enables or hides the next
 * and choose-role buttons by teaching state. Button handlers leave for the wing, shop, gift, pet
 * or start screens, logging page jumps, and one grants diamonds after a video. OnDisable removes
 * the last screen position and back action, so it relies on those being the entries OnEnable
 * pushed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

namespace SelectRolePanel
{
    public class SelectRolePanel : MonoBehaviour
    {
        [System.NonSerialized] public RectTransform thisRTF;
        public int pageId = 2;


        public Transform vipPanel;
        public Transform oneVipBtn;

        public Transform petsParentTF;
        public Transform weaponTF;

        public Transform nextBtnTF;
        public Transform chooseRoleBtnTF;

        /// <summary>
        /// Pet model currently shown; showPet destroys it before cloning a new one.
        /// </summary>
        private Transform petTF;

        public int[] PlayerItemId;

        public Roles roles;

        void Awake()
        {
            thisRTF = GetComponent<RectTransform>();
            // Multi-touch is off while this panel is shown so the swipe code sees one touch;
            // OnEnable turns it off again and OnDisable turns it back on.
            Input.multiTouchEnabled = false;
            Data.self.isInVipCoin = false;
        }

        void OnEnable()
        {
            Input.multiTouchEnabled = false;
            UiMgr.self.isSpecialUser = PaymentSDK.getInstance.GetBwc();
            Data.self.isInVipCoin = false;
            Data.self.isInMainAttack = false;
            // These two pushes are paired with the RemoveAt calls in OnDisable.
            UiMgr.self.UiPos.Add(LogUiPos.SelectRole);
            UiMgr.self.PanelAction.Add(() => { this.Back(); });
            Tool.SetCoroutine(this, () => { gameTeach(); });
            showOneVipBtn();
            
            DoubleGiftBoxManager.Instance.TryShow(GiftPushPageId.RoleSelect);
            // Only one bag kind is considered per enable. A later branch is tried only when an
            // earlier branch's conditions fail, not when its roll fails. Random.Range(1, 100) on
            // ints yields 1 to 99, so a probability of 30 shows the bag for 30 of 99 values. The
            // show counter grows only when the bag appears, capping showings at the max count.
            if (Data.self.savePassChapterI > 0)
            {
                if (!Data.self.isGreenBagBuyed && UiMgr.self.isShowGreenBagRole &&
                    Data.self.greenBagShowTimesRole < Data.self.greenBagShowMaxTimesRole)
                {
                    int isShow = UnityEngine.Random.Range(1, 100);
                    if (isShow <= Data.self.greenBagRoleProbability)
                    {
                        Data.self.greenBagShowTimesRole++;
                        UiMgr.self.greenBag.showGreenBag(true);
                    }
                }
                else if (!Data.self.isSaleBagBuyed && UiMgr.self.isShowSaleBagRole &&
                    Data.self.saleBagShowTimesRole < Data.self.saleBagShowMaxTimesRole)
                {
                    int isShow = UnityEngine.Random.Range(1, 100);
                    if (isShow <= Data.self.saleBagRoleProbability)
                    {
                        Data.self.saleBagShowTimesRole++;
                        UiMgr.self.saleBag.showSaleBag(true);
                    }
                }
                else if (!Data.self.isHeroBagBuyed && UiMgr.self.isShowHeroBagRole &&
                    Data.self.heroBagShowTimesRole < Data.self.heroBagShowMaxTimesRole)
                {
                    int isShow = UnityEngine.Random.Range(1, 100);
                    if (isShow <= Data.self.heroBagRoleProbability)
                    {
                        Data.self.heroBagShowTimesRole++;
                        UiMgr.self.heroBag.showHeroBag(true);
                    }
                }
            }
            // The weapon entry is hidden during the first teaching, which a negative chapter value
            // marks.
            if (Data.self.savePassChapterI < 0)//教学
            {
                weaponTF.gameObject.SetActive(false);
            }
            else
            {
                weaponTF.gameObject.SetActive(true);
            }

            UiMgr.self.ShowGift(true); //展示礼包图标
            
            //主页视频
            GMGSDK.ShowAdAndVideo(2, (boo, data, code, remainTime) =>
            {
                if (data == PushType.NoPush)
                {
                    return;
                }
            });
        }

        /// <summary>
        /// Re-evaluated every frame. The next button's Button component is off only while teaching
        /// with a role other than 0 chosen. The choose-role button's final state comes from the
        /// second check, which hides it whenever teaching is on.
        /// </summary>
        void Update()
        {
            if (Data.self.curPlayerI != 0 && UiMgr.self.teachPanel.isTeaching)
            {
                nextBtnTF.gameObject.GetComponent<Button>().enabled = false;
                chooseRoleBtnTF.gameObject.SetActive(false);
            }
            else
            {
                nextBtnTF.gameObject.GetComponent<Button>().enabled = true;
                chooseRoleBtnTF.gameObject.SetActive(true);
            }

            if (UiMgr.self.teachPanel.isTeaching)
            {
                chooseRoleBtnTF.gameObject.SetActive(false);
            }
            else
            {
                chooseRoleBtnTF.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Hidden on one channel. On the others it is shown until the first normal wing has a stage
        /// level above 0.
        /// </summary>
        public void showOneVipBtn()
        {
            if (Data.self.channelType == ChannelType.UUC)
            {
                oneVipBtn.gameObject.SetActive(false);
                return;
            }

            oneVipBtn.gameObject.SetActive(Data.self.saveNormalWings[0].stageLevel <= 0);
        }

        /// <summary>
        /// A negative chapter value starts the Start teaching and chapter 0 starts the
        /// second-chapter teaching. Higher values start none.
        /// </summary>
        private void gameTeach()
        {
            if (Data.self.savePassChapterI < 0)
            {
                UiMgr.self.teachPanel.SetStartTeach(TeachPanel.TeachEnum.Start);
                return;
            }

            if (Data.self.savePassChapterI < 1)
            {
                UiMgr.self.teachPanel.SetStartTeach(TeachPanel.TeachEnum.SecondCapter);
            }
        }

        private void teachWingExperience()
        {
            if (Data.self.savePassChapterI == 2 && Data.self.saveIsShowNewChapter == true)
            {
                UiMgr.self.teachPanel.SetStartTeach(TeachPanel.TeachEnum.WingExperience);
            }
        }

        /// <summary>
        /// A negative savePetI falls back to the last entry of petPrefs. The new model is placed
        /// under petsParentTF with its local transform kept.
        /// </summary>
        public void showPet()
        {
            if (petTF)
            {
                Destroy(petTF.gameObject);
            }

            int petI = Data.self.savePetI >= 0 ? Data.self.savePetI : (UiMgr.self.petPrefs.Length - 1); //兼容没有宠物的时候
            petTF = Instantiate(UiMgr.self.petPrefs[petI]).transform;
            petTF.SetParent(petsParentTF, false);
            KV.UIDepth.UIDepthMgr.self.SetRendersDepth(this.gameObject, petTF.gameObject);
        }

        void OnDisable()
        {
            oneVipBtn.gameObject.SetActive(false);
            // The count checks keep RemoveAt from throwing when a list is empty.
            if (UiMgr.self.UiPos.Count >= 1)
            {
                UiMgr.self.UiPos.RemoveAt(UiMgr.self.UiPos.Count - 1);
            }

            if (UiMgr.self.PanelAction.Count >= 1)
            {
                UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
            }

            Input.multiTouchEnabled = true;
        }

        /// <summary>
        /// Routes by progress. During the first teaching (negative chapter) this screen closes and
        /// the chapter screen opens. An unlocked role (level above 0) goes to the wing upgrade
        /// screen. A locked role opens a shop instead, with the jump logged: role 1 gets the main
        /// shop and any other role the second shop.
        /// </summary>
        public void showWingPanel()
        {
            Data.self.SetPlayEffectAC(UiMgr.self.uiBtnAudioClip[2]);
            UiMgr.self.isFromStrong = false;

            int level = Data.self.savePlayers[Data.self.curPlayerI].level;
            if (Data.self.savePassChapterI < 0)
            {
                gameObject.SetActive(false);
                UiMgr.self.capterPanel.gameObject.SetActive(true);
                return;
            }

            if (level > 0)
            {
                gameObject.SetActive(false);
                UiMgr.self.wingUpPanel.gameObject.SetActive(true);
            }
            else
            {
                if (Data.self.curPlayerI == 1)
                {
                    //记录发生跳转
                    PageLog pageLog = new PageLog();
                    pageLog.type = 1;
                    pageLog.OriPage = "选人界面";
                    pageLog.GoalPage = "拿瓦礼包界面";
                    pageLog.remark = string.Empty;
                    Logment.self.setPageGoto(pageLog);
                    UiMgr.self.shopPanel.SetShowShop();
                }
                else
                {
                    //记录发生跳转
                    PageLog pageLog = new PageLog();
                    pageLog.type = 1;
                    pageLog.OriPage = "选人界面";
                    pageLog.GoalPage = "雅塔莱斯礼包界面";
                    pageLog.remark = string.Empty;
                    Logment.self.setPageGoto(pageLog);
                    UiMgr.self.player2ShopPanel.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Ignored while teaching; this is also the action OnEnable registers with UiMgr.
        /// </summary>
        public void Back()
        {
            if (UiMgr.self.teachPanel.isTeaching)
            {
                return;
            }

            UiMgr.self.isFromStrong = false;
            UiMgr.self.isFromSelectRole = false;
            gameObject.SetActive(false);
            UiMgr.self.startPanel.gameObject.SetActive(true);
            Data.self.SetPlayEffectAC(UiMgr.self.uiBackBtnAudioClip);
        }

        public void GoPet()
        {
            UiMgr.self.PetPanelTF.gameObject.SetActive(true);
            Data.self.SetPlayEffectAC(UiMgr.self.uiBtnAudioClip[2]);
        }

        /// <summary>
        /// Marks the gift screen as entered from role selection, then logs the jump and opens it.
        /// </summary>
        public void goGift()
        {
            UiMgr.self.isFromSelectRole = true;
            //记录发生跳转
            PageLog pageLog = new PageLog();
            pageLog.type = 1;
            pageLog.OriPage = "选人界面";
            pageLog.GoalPage = "尊贵VIP特权页面";
            pageLog.remark = string.Empty;
            Logment.self.setPageGoto(pageLog);
            UiMgr.self.isFromStrong = false;
            Data.self.SetPlayEffectAC(UiMgr.self.uiBtnAudioClip[2]);
            UiMgr.self.giftPanel.gameObject.SetActive(true);
        }

        public void showOneVipPanel()
        {
            UiMgr.self.oneVipPanel.showOneVip(false);
        }

        /// <summary>
        /// The reward is granted only in the video callback: 10 diamonds are added and saved, then
        /// shown as an achievement.
        /// </summary>
        public void BtnOfFree()
        {
            
            VideoPlayManager.PlayVideo(-1, () => {//这里是值是-1
                Data.self.saveDiamond += 10;
                Data.self.SetSaveData();
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Diamond, 10);
                UiMgr.self.achievePanel.SetHideAchieve();
            });
        }
    }
}
