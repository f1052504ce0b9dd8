using System;
using UnityEngine;

namespace PetPanel
{
    /// <summary>
    /// Shows one pet's model in the middle of the pet panel.
    /// </summary>
    public class MidPetCtl : MonoBehaviour
    {
        public Transform avatarParentTF;
        [NonSerialized] public int curPetI = -1;
        private Transform avatarTF;

        public void showAvatar(int petI)
        {
            curPetI = petI;
            if (avatarTF)
            {
                Destroy(avatarTF.gameObject);
            }
            avatarTF = Instantiate(UiMgr.self.petPrefs[petI]).transform;
            avatarTF.SetParent(avatarParentTF, false);
        }
    }
}
