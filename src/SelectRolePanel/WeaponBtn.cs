/*
 * Keeps the weapon button area of the role screen up to date. It shows the button that belongs to
 * the current role, plus a tip when that role's weapon can be upgraded with the coins or diamonds
 * on hand. Update compares a cached snapshot of role, coins, diamonds, role level and weapon level
 * with Data.self, and refreshes only when one of them has changed. GoWeapon logs the jump and
 * opens the weapon upgrade screen, or a shop while the role is locked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SelectRolePanel
{
    public class WeaponBtn : MonoBehaviour
    {
        public Image weaponUpTipIma;
        public Button[] WeaponBtnNew;
        /// <summary>
        /// Starts at -1, so the first Update always refreshes, because -1 never equals a valid role
        /// index.
        /// </summary>
        private int CurRoleI = -1;
        private int CurCoinNum;
        private int CurDiamondNum;
        private int CurRoleLevel = -1;
        private int CurWeaponLevel = -1;

        void Update()
        {
            CheckRoleI();
        }

        private void CheckRoleI()
        {
            if (CurRoleI != Data.self.curPlayerI 
                || CurCoinNum != Data.self.saveCoin 
                || CurDiamondNum != Data.self.saveDiamond
                || CurRoleLevel != Data.self.savePlayers[Data.self.curPlayerI].level 
                || CurWeaponLevel != Data.self.savePlayers[Data.self.curPlayerI].weaponsLevel)
            {
                CurRoleI = Data.self.curPlayerI;
                CurCoinNum = Data.self.saveCoin;
                CurDiamondNum = Data.self.saveDiamond;
                CurRoleLevel = Data.self.savePlayers[Data.self.curPlayerI].level;
                CurWeaponLevel = Data.self.savePlayers[Data.self.curPlayerI].weaponsLevel;

                // 武器按钮
                showWeaponBtnNew(CurRoleI);
                // 显是升级提示
                showWeaponUpIma(CurRoleI);
            }
        }

        /// <summary>
        /// Shows only entry num, so WeaponBtnNew needs an entry for every role index.
        /// </summary>
        private void showWeaponBtnNew(int num)
        {
            for (int i = 0; i < WeaponBtnNew.Length; i++)
            {
                WeaponBtnNew[i].gameObject.SetActive(false);
            }
            WeaponBtnNew[num].gameObject.SetActive(true);
        }

        /*专属武器升级按钮块*/
        private void showWeaponUpIma(int curRoleI)
        {
            int curWeaponIType = Data.self.savePlayers[curRoleI].weaponI; 
            int Curweaponlevel = Data.self.savePlayers[curRoleI].weaponsLevel; //当前角色的武器等级

            // Locked roles, and weapons at the top level of 25, get no tip.
            if (Data.self.savePlayers[curRoleI].level == 0 || Curweaponlevel == 25)
            {
                /* 未解锁 或者 满级的不显示*/
                weaponUpTipIma.gameObject.SetActive(false);
                return;
            }

            // Levels run in blocks of five. A weapon at level 5, 10, 15 or 20 gives 4, and its
            // next step costs diamonds. Other levels cost coins that grow within the block.
            // Example: level 7 gives 1 and costs CoinBase + CoinAddWithLevel coins; level 9 gives
            // 3 and costs CoinBase + 3 × CoinAddWithLevel.
            int Purlevel = (Curweaponlevel - 1) % 5;
            //第5级升级时判断钻石
            if (Purlevel == 4)
            {
                int DiamondMoney =
                    UiMgr.self.weaponUpCost[curRoleI].Cost[curWeaponIType]
                        .advanceNeedJewel; //下一级需要的钻石

                if (Data.self.saveDiamond >= DiamondMoney)
                {
                    weaponUpTipIma.gameObject.SetActive(true);
                }
                else
                {
                    weaponUpTipIma.gameObject.SetActive(false);
                }
            }
            else
            {
                int CoinNum =
                    UiMgr.self.weaponUpCost[curRoleI].Cost[curWeaponIType]
                        .CoinBase + Purlevel *
                    UiMgr.self.weaponUpCost[curRoleI].Cost[curWeaponIType]
                        .CoinAddWithLevel; //下一级的需要金币

                if (Data.self.saveCoin >= CoinNum)
                {
                    weaponUpTipIma.gameObject.SetActive(true);
                }
                else
                {
                    weaponUpTipIma.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// isFromSelectRole is set true first, so the logged origin page always takes the first
        /// branch. The rest uses the same lock check as Skill4Buy: locked roles go to a shop and
        /// unlocked ones go to the weapon upgrade panel.
        /// </summary>
        public void GoWeapon()
        {
            UiMgr.self.isFromSelectRole = true;
            UiMgr.self.isFromWeaponUp = true;
            //记录发生跳转
            PageLog pageLog = new PageLog();
            pageLog.type = 1;
            if (UiMgr.self.isFromSelectRole)
            {
                pageLog.OriPage = "选人界面";
            }
            else if (UiMgr.self.isFromStrong)
            {
                pageLog.OriPage = "我要变强";
            }
            else if (UiMgr.self.isFromChapterSelect)
            {
                pageLog.OriPage = "选关界面";
            }
            else
            {
                pageLog.OriPage = "升级";
            }

            pageLog.GoalPage = "武器升级界面";
            pageLog.remark = "专属武器";
            Logment.self.setPageGoto(pageLog);

            int curPlayerI = Data.self.curPlayerI;
            Data.self.SetPlayEffectAC(UiMgr.self.uiBtnAudioClip[2]);
            UiMgr.self.isFromStrong = false;
            if (Data.self.savePlayers[curPlayerI].level <= 0)
            {
                if (curPlayerI == 1)
                {
                    UiMgr.self.shopPanel.SetShowShop();
                }
                else
                {
                    UiMgr.self.player2ShopPanel.gameObject.SetActive(true);
                }
            }
            else
            {
                UiMgr.self.WeaponUpPanelTF.showWeaponPanelNormal();
            }
        }
    }
}
