/*
 * Each frame, shows a tip on the fourth-skill purchase button while the currently chosen role has
 * not bought that skill, and routes the button to a shop or the skill purchase panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SelectRolePanel
{
    public class Skill4Buy : MonoBehaviour
    {
        public Image weaponUpTipIma;
        public Button[] WeaponBtnNew;
        private int CurRoleI = -1;

        void Update()
        {
            showWeaponUpIma();
        }

        /// <summary>
        /// Each role has its own bought flag. A curPlayerI outside 0 to 2 leaves the tip as it was.
        /// </summary>
        private void showWeaponUpIma()
        {
            if (Data.self.curPlayerI == 0) //扎克
            {
                if (Data.self.isPlayer0Skill4Buyed)
                {
                    weaponUpTipIma.gameObject.SetActive(false);
                }
                else
                {
                    weaponUpTipIma.gameObject.SetActive(true);
                }
            }
            else if (Data.self.curPlayerI == 1) //雅塔莱斯
            {
                if (Data.self.isPlayer1Skill4Buyed)
                {
                    weaponUpTipIma.gameObject.SetActive(false);
                }
                else
                {
                    weaponUpTipIma.gameObject.SetActive(true);
                }
            }
            else if (Data.self.curPlayerI == 2) //蒂娜
            {
                if (Data.self.isPlayer2Skill4Buyed)
                {
                    weaponUpTipIma.gameObject.SetActive(false);
                }
                else
                {
                    weaponUpTipIma.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// A locked role (level 0 or below) opens a shop to unlock it: role 1 gets the main shop
        /// and the others get the second shop. An unlocked role opens the recommendation panel only
        /// when its skill is unbought. Otherwise nothing opens, though isFromSelectRole and
        /// isFromStrong are still set.
        /// </summary>
        public void buySkill4()
        {
            UiMgr.self.isFromSelectRole = true;
            
            int curPlayerI = Data.self.curPlayerI;
            UiMgr.self.isFromStrong = false;
            if (Data.self.savePlayers[curPlayerI].level <= 0)
            {
                if (curPlayerI == 1)
                {
                    Data.self.SetPlayEffectAC(UiMgr.self.uiBtnAudioClip[2]);
                    UiMgr.self.shopPanel.SetShowShop();
                }
                else
                {
                    Data.self.SetPlayEffectAC(UiMgr.self.uiBtnAudioClip[2]);
                    UiMgr.self.player2ShopPanel.gameObject.SetActive(true);
                }
            }
            else
            {
                if (Data.self.curPlayerI == 0)
                {
                    if (!Data.self.isPlayer0Skill4Buyed)
                    {
                        Data.self.SetPlayEffectAC(UiMgr.self.uiBtnAudioClip[2]);

                        UiMgr.self.skill4BuyItemPanel.showSkill4RecommdItem(); 
                    }
                }
                else if (Data.self.curPlayerI == 1)
                {
                    if (!Data.self.isPlayer1Skill4Buyed)
                    {
                        Data.self.SetPlayEffectAC(UiMgr.self.uiBtnAudioClip[2]);

                        UiMgr.self.skill4BuyItemPanel.showSkill4RecommdItem(); 
                    }
                }
                else if (Data.self.curPlayerI == 2)
                {
                    if (!Data.self.isPlayer2Skill4Buyed)
                    {
                        Data.self.SetPlayEffectAC(UiMgr.self.uiBtnAudioClip[2]);

                        UiMgr.self.skill4BuyItemPanel.showSkill4RecommdItem(); 
                    }
                }
            }
        }
    }
}
