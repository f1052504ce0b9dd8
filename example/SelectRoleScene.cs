// The hero select screen of the Main scene, as a scene file would hold it.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host;

public static class SelectRoleScene
{
    /// <summary>
    /// The panel starts inactive. Its path is "Canvas/SelectRolePanel", so the Roles object, which
    /// takes drags, is at "Canvas/SelectRolePanel/Roles".
    /// </summary>
    public static SelectRolePanel.SelectRolePanel Build(Transform canvas, UiMgr ui)
    {
        var panel = Add<SelectRolePanel.SelectRolePanel>("SelectRolePanel", canvas, false);
        Transform t = panel.transform;
        SelectRolePanel.Roles roles = Add<SelectRolePanel.Roles>("Roles", t);
        panel.roles = roles;
        // One voice clip per hero; "voice2" is also the hero-2 pack panel's clip.
        roles.roleACs = new[] { Clip("voice0"), Clip("voice1"), Clip("voice2") };
        for (int i = 0; i < 3; i++)
        {
            // Left, center and right slot; hero 2 starts in the enlarged right one.
            Button role = Btn("Role" + i, roles.transform);
            // Slots 0, 1 and 2 sit at x -300, 0 and 300.
            role.transform.localPosition = new Vector3(-300 + 300 * i, 0, 0);
            // Each role button holds a Holder with a Stand child and a hidden Effect.
            Go("Stand", Go("Holder", role.transform).transform);
            Go("Effect", role.transform, false);
        }
        // Registers begin-drag and drag on the Roles object for the host's "drag" command.
        OnDrag(roles.gameObject, roles.SetBeginDrag, roles.SetDrag);
        panel.vipPanel = Go("VipPanel", t).transform;
        panel.oneVipBtn = Btn("OneVipBtn", t, panel.showOneVipPanel).transform;
        panel.petsParentTF = Go("PetsParent", t).transform;
        SelectRolePanel.WeaponBtn weapon = Add<SelectRolePanel.WeaponBtn>("Weapon", t);
        panel.weaponTF = weapon.transform;
        weapon.weaponUpTipIma = Add<Image>("UpTip", weapon.transform);
        weapon.WeaponBtnNew = Enumerable.Range(0, 3).Select(i => Btn("Weapon" + i, weapon.transform, weapon.GoWeapon)).ToArray();
        SelectRolePanel.Skill4Buy skill4 = Add<SelectRolePanel.Skill4Buy>("Skill4", t);
        // Skill4 gets a Button on its own object that calls buySkill4, and an empty WeaponBtnNew
        // array.
        skill4.gameObject.AddComponent<Button>().onClick.AddListener(skill4.buySkill4);
        skill4.weaponUpTipIma = Add<Image>("Tip", skill4.transform);
        skill4.WeaponBtnNew = new Button[0];
        // The wing button is stored as nextBtnTF; the tutorial's second stage points at it and at
        // the sibling created just before it.
        panel.nextBtnTF = Btn("WingBtn", t, panel.showWingPanel).transform;
        panel.chooseRoleBtnTF = Go("ChooseRoleBtn", t).transform;
        Btn("BackBtn", t, panel.Back);
        Btn("PetBtn", t, panel.GoPet);
        Btn("GiftBtn", t, panel.goGift);
        Btn("FreeBtn", t, panel.BtnOfFree);
        return panel;
    }
}
