using UnityEngine;

namespace PetPanel
{
    /// <summary>
    /// Fight button of the pet panel: the pet shown becomes the saved fighting pet.
    /// </summary>
    public class Fight : MonoBehaviour
    {
        public static Fight self;
        public MidPetCtl midPetCtl;

        private void Awake()
        {
            self = this;
        }

        public void GotoFight()
        {
            Data.self.savePetI = midPetCtl.curPetI;
            Data.self.SetSaveData();
        }
    }
}
