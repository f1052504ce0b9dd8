/*
 * Drives the start screen's buttons and lifecycle. Awake decides whether the _360 button is shown.
 * Start sets the music and the player id text, then either sets up the payment operator or shows
 * the online-pack panel. StartGame hands over to the role-selection panel. OnEnable pushes a
 * LogUiPos.Start entry onto UiMgr.self.UiPos and SetExitGame onto UiMgr.self.PanelAction, and
 * OnDisable pops the last entry of each, so the two must stay paired. While enabled, Update keeps
 * checking for pending server gifts.
 */
namespace Start
{
    using System;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class StartPanel : MonoBehaviour
    {
        public ButtonClick buttonClick;
        public Transform AboutPanel;
        public Transform HelpPanel;
        public Transform CdKeyPanel;
        public Text uidText;
        public Button _360Btn;
        public GameObject Info;
        public Toggle selectToggle;
        public OnlinePackPanel onlinePackPanel;
        public Mail mail;
        public GameObject DeclareGo;

        private void Awake()
        {
            GMGSDK.Init(null);
            // The _360 button is wired and shown only for the _360 channel when saveIsSecondLogin
            // is false; in every other case it is hidden.
            if ((Data.self.channelType == ChannelType._360) && !Data.self.saveIsSecondLogin)
            {
                this._360Btn.onClick.AddListener(() => this.Set360Login(true));
                this._360Btn.gameObject.SetActive(true);
            }
            else
            {
                this._360Btn.gameObject.SetActive(false);
            }
        }

        public void BtnOfAgreeDeclare()
        {
            // Stores 1 under the PlayerPrefs key isDeclareGo, so the choice persists across
            // sessions, then hides the declaration object.
            PlayerPrefs.SetInt("isDeclareGo", 1);
            this.DeclareGo.SetActive(false);
        }

        public void BtnOfFree()
        {
            // The grant happens inside the callback, not when the button is pressed: it adds 10 to
            // saveDiamond, saves, and shows a diamond achievement of 10.
            VideoPlayManager.PlayVideo(-5, delegate {
                Data.self.saveDiamond = Data.self.saveDiamond + 10;
                Data.self.SetSaveData();
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Diamond, 10, 0);
                UiMgr.self.achievePanel.SetHideAchieve();
            });
        }

        public void BtnOfProtocol1()
        {
            Debug.Log("1");
            UserAgent.UserJumpAPI.jumpUserServerPage();
        }

        public void BtnOfProtocol2()
        {
            Debug.Log("2");
            UserAgent.UserJumpAPI.jumpUserprivacyPage();
        }

        private void OnDisable()
        {
            // Each list is popped only when non-empty, because RemoveAt(-1) on an empty list would
            // throw.
            if (UiMgr.self.UiPos.Count >= 1)
            {
                UiMgr.self.UiPos.RemoveAt(UiMgr.self.UiPos.Count - 1);
            }
            if (UiMgr.self.PanelAction.Count >= 1)
            {
                UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
            }
        }

        private void OnEnable()
        {
            this.Info.SetActive(false);
            Data.self.isInMainAttack = false;
            UiMgr.self.UiPos.Add(LogUiPos.Start);
            UiMgr.self.PanelAction.Add(this.SetExitGame);
            DoubleGiftBoxManager.Instance.TryShow(GiftPushPageId.Main);
            StepLoggerManager.Instance.SendStep(1);
            UiMgr.self.ShowGift(true);
        }

        private void Update()
        {
            // Runs every frame: while gifts are queued in showGifts and isShowedGiftServerControl
            // is false, it pushes another LogUiPos.Start and asks UiMgr to show them.
            if ((AldeniaSDKCallback.self.showGifts.Count > 0) && !UiMgr.self.isShowedGiftServerControl)
            {
                UiMgr.self.UiPos.Add(LogUiPos.Start);
                UiMgr.self.ShowGift(true);
            }
        }

        private void popGiftBox()
        {
            if ((AldeniaSDKCallback.self.showGifts.Count > 0) && !UiMgr.self.isShowedGiftServerControl)
            {
                UiMgr.self.UiPos.Add(LogUiPos.Start);
                UiMgr.self.ShowGift(true);
            }
        }

        private void Set360Login(bool isAcrossScreen)
        {
            _360SDKMgr.self.isLandScapeLogin(isAcrossScreen);
        }

        public void SetExitGame()
        {
            LogPageManager.Instance.Flush();
            Payment.self.ExitGame();
            Data.self.SetPlayEffectAC(UiMgr.self.uiBackBtnAudioClip);
        }

        public void SetHide360Btn()
        {
            this._360Btn.gameObject.SetActive(false);
        }

        private void Start()
        {
            Data.self.SetPlayBgAC(UiMgr.self.uiBgAudioClip);
            UiMgr.self.uId = AldeniaSDKMgr.self.GetUserId();
            this.uidText.text = "玩家ID：" + UiMgr.self.uId;
            // With either the saved online-pack flag or a live connection the payment operator is
            // initialised; with neither, onlinePackPanel is shown instead.
            if (Data.self.saveIsOnlinePack || PaymentSDK.getInstance.GetIsHaveInternet())
            {
                PaymentSDK.getInstance.SetInitOperator();
            }
            else
            {
                this.onlinePackPanel.gameObject.SetActive(true);
            }
        }

        public void StartGame()
        {
            // When selectToggle is off the game does not start and Info is shown instead.
            if (!this.selectToggle.isOn)
            {
                this.Info.SetActive(true);
            }
            else
            {
                // Deactivating this object runs OnDisable at once, which pops this panel's UiPos
                // and PanelAction entries before the role panel opens.
                base.gameObject.SetActive(false);
                UiMgr.self.selectRolePanel.gameObject.SetActive(true);
                UiMgr.self.selectRolePanel.roles.SetRandomRole();
                // The random pack panel is offered only once savePassChapterI is at least 1.
                if (Data.self.savePassChapterI >= 1)
                {
                    UiMgr.self.SetRandomShowPackPanel();
                }
                Data.self.SetPlayEffectAC(UiMgr.self.uiBtnAudioClip[2]);
            }
        }
    }
}
