/*
 * Exposes the single instance through self, holding panel references, prefab arrays and flags that
 * other components read and set. Each frame, Update runs the newest PanelAction entry when Escape
 * is pressed; the entry is not removed there. The clone helpers instantiate role, weapon and wing
 * prefabs under a given parent and pass them to the UI depth manager with their panel.
 * SetRandomShowPackPanel picks at random among the packs of heroes 1 and 2 that are not yet owned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the UI panels, the shared UI assets and flags, and the page stacks: UiPos for the page
/// logs and PanelAction, whose last entry the back key (Escape) runs.
/// </summary>
public class UiMgr : MonoBehaviour
{
    public static UiMgr self;

    [Serializable]
    public class RoleWeapons
    {
        public GameObject[] weapons;
    }

    [NonSerialized] public List<LogUiPos> UiPos = new List<LogUiPos>();
    /// <summary>
    /// Used as a stack: Update calls the last entry, so the entry added last handles the back key.
    /// </summary>
    [NonSerialized] public List<Action> PanelAction = new List<Action>();

    //面板
    public Start.StartPanel startPanel;
    public SelectRolePanel.SelectRolePanel selectRolePanel;
    public TeachPanel teachPanel;
    public ShopPanel.ShopPanel shopPanel;
    public Player2ShopPanel player2ShopPanel;
    public WingUpPanel.WingUpPanel wingUpPanel;
    public PetPanel.PetPanel PetPanelTF;
    public WeaponUpPanel WeaponUpPanelTF;
    public Transform capterPanel;
    public Transform giftPanel;
    public GreenBag greenBag;
    public SaleBag saleBag;
    public HeroBag heroBag;
    public OneVipPanel oneVipPanel;
    public TreasureBuyBag treasureBuyBag;
    public PlayerBuyBag playerBuyBag;
    public Transform wingBuyBag;
    public Transform petsBuyBag;
    public Skill4BuyItemPanel skill4BuyItemPanel;
    public TipPanel tipPanel;
    public TipMessage tipMessage;
    public AchievePanel achievePanel;
    public GameObject giftIcon;
    public GameObject doubleGiftPanel;

    //资源
    public Transform[] RolesPre;
    public RoleWeapons[] weaponPres;
    public GameObject[] wingPres;
    public GameObject[] petPrefs;
    public WeaponUpCost[] weaponUpCost;
    public AudioClip[] uiBtnAudioClip;
    public AudioClip uiBackBtnAudioClip;
    public AudioClip uiBgAudioClip;

    [NonSerialized] public string uId;
    /// <summary>
    /// Page numbers split by ',' that DoubleGiftBoxManager.TryShow checks the page against.
    /// </summary>
    [NonSerialized] public string DoubleGiftStr;
    [NonSerialized] public int petSelect;
    [NonSerialized] public bool isSpecialUser, isShowSecondMoney, isShowedGiftServerControl;
    [NonSerialized] public bool isFromStrong, isFromSelectRole, isFromChapterSelect, isFromWeaponUp;
    [NonSerialized] public bool isShowBannerPlayer1, isShowBannerPlayer2, isShowBannerPet, isShowBannerVIP0;
    [NonSerialized] public bool isShowGreenBagRole, isShowGreenBagWing, isShowGreenBagPet, isShowGreenBagChapter;
    [NonSerialized] public bool isShowSaleBagRole, isShowSaleBagWing, isShowSaleBagPet, isShowSaleBagChapter;
    [NonSerialized] public bool isShowHeroBagRole, isShowHeroBagWing, isShowHeroBagPet, isShowHeroBagChapter;

    private void Awake()
    {
        self = this;
    }

    private void Update()
    {
        // 返回键
        if (Input.GetKeyDown(KeyCode.Escape) && PanelAction.Count > 0)
        {
            // The entry is only called, not removed; with an empty list the key does nothing.
            PanelAction[PanelAction.Count - 1]();
        }
    }

    /// <summary>
    /// Shows the gift icon once the server has sent its gifts; after that the server control is
    /// marked as done.
    /// </summary>
    public void ShowGift(bool isShow)
    {
        if (AldeniaSDKCallback.self.showGifts.Count == 0)
        {
            // With no server gifts, the icon is left as it is and isShowedGiftServerControl stays
            // unchanged.
            return;
        }
        giftIcon.SetActive(isShow);
        isShowedGiftServerControl = true;
    }

    /// <summary>
    /// Opens the pack of a hero not yet owned: hero 1's is in the shop, hero 2's is its own panel.
    /// </summary>
    public void SetRandomShowPackPanel()
    {
        List<Action> packs = new List<Action>();
        // A level below 1 means the hero is not owned, since the save gives new heroes level 0.
        if (Data.self.savePlayers[1].level < 1)
        {
            packs.Add(() => shopPanel.SetShowShop());
        }
        if (Data.self.savePlayers[2].level < 1)
        {
            packs.Add(() => player2ShopPanel.gameObject.SetActive(true));
        }
        if (packs.Count > 0)
        {
            // Random.Range with ints excludes the upper bound, so with two packs the index is 0 or
            // 1 at equal odds. When both heroes are owned, nothing opens.
            packs[UnityEngine.Random.Range(0, packs.Count)]();
        }
    }

    public Transform CloneRole(int roleI, Transform parentTF, Transform panelTF)
    {
        return SetClone(RolesPre[roleI].gameObject, parentTF, panelTF);
    }

    public Transform CloneWeapon(int roleI, int weaponI, Transform playerTF, Transform panelTF)
    {
        return SetClone(weaponPres[roleI].weapons[weaponI], playerTF, panelTF);
    }

    public Transform CloneWing(int roleI, int wingI, Transform playerTF, Transform panelTF)
    {
        // Wing prefabs are shared by all heroes; roleI is not used to pick one.
        return SetClone(wingPres[wingI], playerTF, panelTF);
    }

    private Transform SetClone(GameObject prefab, Transform parentTF, Transform panelTF)
    {
        Transform cloneTF = Instantiate(prefab).transform;
        // worldPositionStays false keeps the prefab's local position, rotation and scale relative
        // to the new parent.
        cloneTF.SetParent(parentTF, false);
        KV.UIDepth.UIDepthMgr.self.SetRendersDepth(panelTF.gameObject, cloneTF.gameObject);
        return cloneTF;
    }
}
