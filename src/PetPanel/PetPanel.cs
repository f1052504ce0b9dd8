using UnityEngine;

namespace PetPanel
{
    /// <summary>
    /// The pet panel; the pet in the middle is midPetCtl.
    /// </summary>
    public class PetPanel : MonoBehaviour
    {
        public MidPetCtl midPetCtl;
    }
}
