/*
 * Runs a three-slot role carousel for the role selection screen. Each of the first three children
 * of this object is a role button: its child 0 holds a cloned role model and its child 1 holds a
 * particle effect. Awake records the buttons' starting anchored positions as slots 0 to 2 and
 * clones the models into the holders. Clicks, swipes and ShowRole all turn the carousel through
 * Move, which tweens every button into a new slot, enlarges the one landing in slot 2 and writes
 * its index to MidNum and Data.self.curPlayerI. SetRoleAnimAndAudio then plays an animation, a
 * voice clip and particles for that role.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SelectRolePanel
{
    public class Roles : MonoBehaviour
    {
        /// <summary>
        /// Index of the role whose button sits in slot 2, the enlarged one. Role (MidNum + 1) % 3
        /// sits in slot 0 and role (MidNum + 2) % 3 in slot 1. It starts at 2 because each button
        /// begins at its own slot.
        /// </summary>
        [System.NonSerialized] public int MidNum;
        private Animator RoleAnimator;
        private Transform[] RolesBtn = new Transform[3];
        /// <summary>
        /// Anchored positions the three buttons have at Awake. Move uses them as the fixed targets
        /// of slots 0, 1 and 2.
        /// </summary>
        private Vector3[] RoleAnchPos = new Vector3[3];

        [System.NonSerialized] public Transform[] RolesClones = new Transform[3];
        /// <summary>
        /// Child 0 of each button. The cloned role model is parented here, and Move scales and
        /// offsets it.
        /// </summary>
        [System.NonSerialized] public RectTransform[] UIPlayer = new RectTransform[3];
        private Transform[] ParticalEffects = new Transform[3];
        public AudioClip[] roleACs;
        /// <summary>
        /// True until the first ShowRole. That first call can skip resetting the carousel because
        /// Awake leaves MidNum at 2.
        /// </summary>
        private bool isFirst;
        private Vector2 rotationVelocity;

        private void Awake()
        {
            isFirst = true;
            MidNum = 2;
            for (int i = 0; i < 3; i++)
            {
                // Copy of the loop variable, so each listener passes its own button index rather
                // than the final value of i.
                int temp = i;
                RolesBtn[temp] = transform.GetChild(temp);
                RolesBtn[temp].GetComponent<Button>().onClick.AddListener((() => { ClickRole(temp); }));
            }

            // Must run before CloneRoles, which parents the clones under the UIPlayer holders that
            // this call fills in.
            GetRolePos();
            CloneRoles();
        }

        private void OnEnable()
        {
        }

        /// <summary>
        /// Picks which role to feature when the screen opens. With a chapter passed, one channel
        /// shows the highest-index role whose level is above 0, and shows none if all levels are 0.
        /// Other channels roll Random.Range(0, 8): 0-1 gives role 0 (2 in 8), 2-4 gives role 1 and
        /// 5-7 gives role 2 (3 in 8 each). A negative chapter value features role 1 and zero
        /// features role 0.
        /// </summary>
        public void SetRandomRole()
        {
            if (Data.self.savePassChapterI > 0)
            {
                if (Data.self.channelType == ChannelType.XiaoMi) //展示等级高的角色
                {
                    for (var i = Data.self.savePlayers.Length - 1; i >= 0; i--)
                    {
                        if (Data.self.savePlayers[i].level <= 0)
                        {
                            continue;
                        }

                        ShowRole(i);
                        break;
                    }
                }
                else
                {
                    var r = Random.Range(0, 8);
                    if (r < 2)
                    {
                        ShowRole(0);
                    }
                    else if (r < 5)
                    {
                        ShowRole(1);
                    }
                    else
                    {
                        ShowRole(2);
                    }
                }

                AldeniaSDKMgr.self.showActivityPanel(ActivityUiPos.slectRole); //记录进入选人界面
            }
            else if (Data.self.savePassChapterI < 0)
            {
                ShowRole(1);
            }
            else
            {
                ShowRole(0);
            }
        }

        public void CloneRoles()
        {
            for (int i = 0; i < UIPlayer.Length; i++)
            {
                // Destroys a clone left from an earlier call, so each holder keeps a single model.
                if (RolesClones[i])
                    Destroy(RolesClones[i].gameObject);
                RolesClones[i] = Instantiate(UiMgr.self.RolesPre[i]);
                // Passing false keeps the prefab's local position, rotation and scale relative to
                // the holder.
                RolesClones[i].SetParent(UIPlayer[i], false);
                KV.UIDepth.UIDepthMgr.self.SetRendersDepth(this.gameObject, RolesClones[i].gameObject);
            }
        }

        private void GetRolePos()
        {
            for (int i = 0; i < RolesBtn.Length; i++)
            {
                RoleAnchPos[i] = RolesBtn[i].GetComponent<RectTransform>().anchoredPosition3D;
                UIPlayer[i] = RolesBtn[i].GetChild(0).GetComponent<RectTransform>();
                ParticalEffects[i] = RolesBtn[i].GetChild(1).GetComponent<Transform>();
            }
        }

        /// <summary>
        /// Brings the clicked role into slot 2: the role in slot 0 arrives with Move(false) and the
        /// role in slot 1 with Move(true). Clicking the role already in slot 2 moves nothing but
        /// still replays its animation and voice. Example with MidNum 2: clicking 0 gives
        /// Move(false) and MidNum 0, and clicking 1 gives Move(true) and MidNum 1.
        /// </summary>
        public void ClickRole(int i)
        {
            // While teaching, clicks are ignored when role 0 is featured. A click on the slot 0
            // role also does not turn the carousel during teaching.
            if (Data.self.curPlayerI == 0 && UiMgr.self.teachPanel.isTeaching) //教学
            {
                return;
            }

            int move2Cneter = (MidNum + 1) % 3;
            int move2Right = (move2Cneter + 1) % 3;
            if (i == move2Cneter)
            {
                if (!UiMgr.self.teachPanel.isTeaching)
                {
                    Move(false, 0.2f);
                }
            }
            else if (i == move2Right)
            {
                Move(true, 0.2f);
            }

            SetRoleAnimAndAudio();

            // The Start teaching step is passed only when role 0 is featured after the move. The
            // second-chapter step is passed on every click.
            if (Data.self.curPlayerI == 0)
            {
                UiMgr.self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.Start);
            }

            UiMgr.self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.SecondCapter);
        }

        /// <summary>
        /// Turns the carousel one step. IsLeft true sends slot 0 to 1, 1 to 2 and 2 to 0; false
        /// sends slot 0 to 2, 2 to 1 and 1 to 0. Example from MidNum 2: true gives MidNum (2 + 2) %
        /// 3 = 1, and false gives (2 + 1) % 3 = 0. An intervalTime of 0 jumps at once, and the
        /// clone flags go on to SetBlack.
        /// </summary>
        public void Move(bool IsLeft, float intervalTime, bool IsCloneWeapon = false, bool IsCloneWing = false)
        {
            int move2Cneter = (MidNum + 1) % 3;
            int move2Right = (move2Cneter + 1) % 3;
            int move2Left_Index = 0, move2Center_Index = 0, move2Right_Index = 0;
            // These three indices hold which role goes to slot 0, slot 1 and slot 2 respectively.
            if (IsLeft)
            {
                move2Left_Index = MidNum;
                move2Center_Index = move2Cneter;
                move2Right_Index = move2Right;
            }
            else
            {
                move2Left_Index = move2Right;
                move2Center_Index = MidNum;
                move2Right_Index = move2Cneter;
            }

            // SetUpdate(true) runs each sequence on unscaled time, so the turn still plays if
            // Time.timeScale is 0.
            Sequence seq1 = DOTween.Sequence();
            seq1.Append(RolesBtn[move2Left_Index].GetComponent<RectTransform>()
                    .DOAnchorPos3D(RoleAnchPos[0], intervalTime))
                .Join(UIPlayer[move2Left_Index].DOScale(Vector3.one * 0.9f, intervalTime))
                .Join(UIPlayer[move2Left_Index].DOAnchorPos3D(new Vector3(0, -20, -300), intervalTime))
                .SetEase(Ease.Linear)
                .SetUpdate(true);
            ParticalEffects[move2Left_Index].gameObject.SetActive(false);

            Sequence seq2 = DOTween.Sequence();
            seq2.Append(RolesBtn[move2Center_Index].GetComponent<RectTransform>()
                    .DOAnchorPos3D(RoleAnchPos[1], intervalTime))
                .Join(UIPlayer[move2Center_Index].DOScale(Vector3.one * 0.9f, intervalTime))
                .Join(UIPlayer[move2Center_Index].DOAnchorPos3D(new Vector3(0, -20, -300), intervalTime))
                .SetEase(Ease.Linear)
                .SetUpdate(true);
            ParticalEffects[move2Center_Index].gameObject.SetActive(false);

            Sequence seq3 = DOTween.Sequence();
            // Only the role arriving in slot 2 is scaled to 1.3, raised to y 40 and has its effect
            // switched on; the other two shrink to 0.9 with effects off.
            seq3.Append(RolesBtn[move2Right_Index].GetComponent<RectTransform>()
                    .DOAnchorPos3D(RoleAnchPos[2], intervalTime))
                .Join(UIPlayer[move2Right_Index].DOScale(Vector3.one * 1.3f, intervalTime))
                .Join(UIPlayer[move2Right_Index].DOAnchorPos3D(new Vector3(0, 40, -300), intervalTime))
                .SetEase(Ease.Linear)
                .SetUpdate(true);
            ParticalEffects[move2Right_Index].gameObject.SetActive(true);

            // MidNum and curPlayerI change at once, before the tweens finish, so a quick second
            // move starts from the new state.
            if (IsLeft)
            {
                MidNum = move2Right;
            }
            else
            {
                MidNum = move2Cneter;
            }

            Data.self.curPlayerI = MidNum;
            SetBlack(MidNum, IsCloneWeapon, IsCloneWing);
        }

        /// <summary>
        /// Features PlayerI with zero-duration moves starting from MidNum 2. Role 0 needs
        /// Move(false), role 1 needs Move(true), and role 2 needs Move(false) then Move(true). In
        /// every case the first call is the one that passes the weapon and wing clone flags. Other
        /// values move nothing but still play the animation and audio.
        /// </summary>
        public void ShowRole(int PlayerI)
        {
            if (!isFirst)
            {
                // Returns the carousel to MidNum 2, so the cases below start from the Awake
                // layout.
                SetInitPos();
            }

            isFirst = false;
            switch (PlayerI)
            {
                case 0:
                    Move(false, 0, true, true);
                    break;
                case 1:
                    Move(true, 0, true, true);
                    break;
                case 2:
                    Move(false, 0, true, true);
                    Move(true, 0);
                    break;
            }

            SetRoleAnimAndAudio();
        }

        /// <summary>
        /// Reads curPlayerI, which Move keeps equal to MidNum. Move(true) turns 0 into 2 and
        /// Move(false) turns 1 into 2; at 2 nothing is needed.
        /// </summary>
        private void SetInitPos()
        {
            switch (Data.self.curPlayerI)
            {
                case 0:
                    Move(true, 0);
                    break;
                case 1:
                    Move(false, 0);
                    break;
            }
        }

        /// <summary>
        /// Asks each role's child-1 RoleWeaAndWing to show dark for every role except Num, passing
        /// the clone flags on.
        /// </summary>
        private void SetBlack(int Num, bool IsCloneWeapon, bool IsCloneWing)
        {
            for (int i = 0; i < 3; i++)
            {
                UIPlayer[i].GetChild(1).GetComponent<RoleWeaAndWing>().ShowBlack(Num != i, IsCloneWeapon, IsCloneWing);
            }
        }

        private float LastMousePositionX;

        /// <summary>
        /// On Android the start point is recorded only for a single touch; on other platforms the
        /// mouse position is used.
        /// </summary>
        public void SetBeginDrag(BaseEventData baseEventData)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount == 1)
                {
                    LastMousePositionX = Input.GetTouch(0).position.x;
                }
            }
            else
            {
                LastMousePositionX = Input.mousePosition.x;
            }
        }

        /// <summary>
        /// Turns at most one step per drag event. The reference point is reset after every event,
        /// so the 100-pixel threshold must be crossed between two consecutive events; a drag of 60
        /// pixels per event never turns. Rightward (positive) movement calls Move(false) and
        /// leftward movement calls Move(true).
        /// </summary>
        public void SetDrag(BaseEventData baseEventData)
        {
            float NowPosX = 0;
            int lastMidNum = MidNum;
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount == 1)
                {
                    // 教學
                    if (UiMgr.self.teachPanel.isTeaching)
                    {
                        // Returning here also leaves LastMousePositionX unchanged while teaching.
                        return;
                    }

                    NowPosX = Input.GetTouch(0).position.x - LastMousePositionX;
                    print(NowPosX);
                    if (NowPosX >= 100)
                    {
                        Move(false, 0.2f);
                    }
                    else if (NowPosX <= -100)
                    {
                        Move(true, 0.2f);
                    }
                    LastMousePositionX = Input.GetTouch(0).position.x;
                }
            }
            else
            {
                // 教學
                if (UiMgr.self.teachPanel.isTeaching)
                {
                    return;
                }

                NowPosX = Input.mousePosition.x - LastMousePositionX;
                if (NowPosX >= 100)
                {
                    Move(false, 0.2f);
                }
                else if (NowPosX <= -100)
                {
                    Move(true, 0.2f);
                }
                LastMousePositionX = Input.mousePosition.x;
            }

            // Only a drag that turned the carousel animates and voices the new hero.
            if (MidNum != lastMidNum)
            {
                SetRoleAnimAndAudio();
            }
        }

        /// <summary>
        /// Random.Range(1, 5) on ints yields 1 to 4, so the animator gets one of the triggers named
        /// 1 to 4. Particle systems are searched including inactive ones, so any switched off
        /// earlier are found, and only the featured role's are enabled.
        /// </summary>
        public void SetRoleAnimAndAudio()
        {
            RoleAnimator = UIPlayer[MidNum].GetChild(1).GetComponent<Animator>();
            RoleAnimator.SetTrigger(Random.Range(1, 5).ToString());
            Data.self.SetPlaySpeakAC(roleACs[MidNum]);
            for (int i = 0; i < 3; i++)
            {
                ParticleSystem[] particals = UIPlayer[i].GetChild(1).GetComponentsInChildren<ParticleSystem>(true);
                for (int n = 0; n < particals.Length; n++)
                {
                    if (i == MidNum)
                    {
                        particals[n].gameObject.SetActive(true);
                    }
                    else
                    {
                        particals[n].gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
