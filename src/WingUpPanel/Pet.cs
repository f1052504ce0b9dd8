/*
 * Shows the saved pet's model on the wing panel, replacing any model shown before.
 */
using UnityEngine;

namespace WingUpPanel
{
    /// <summary>
    /// The current pet shown on the wing panel.
    /// </summary>
    public class Pet : MonoBehaviour
    {
        public static Pet self;
        public Transform petParentTF;
        private Transform petTF;

        private void Awake()
        {
            self = this;
        }

        public void showPet()
        {
            if (petTF)
            {
                Destroy(petTF.gameObject);
            }
            // With no saved pet (-1), the last prefab is shown; for example, index 4 of five
            // prefabs.
            int petI = Data.self.savePetI >= 0 ? Data.self.savePetI : (UiMgr.self.petPrefs.Length - 1);
            petTF = Instantiate(UiMgr.self.petPrefs[petI]).transform;
            petTF.SetParent(petParentTF, false);
        }
    }
}
