using UnityEngine;

namespace WingUpPanel
{
    /// <summary>
    /// The wing list, with an owned mark per wing.
    /// </summary>
    public class WingSelect : MonoBehaviour
    {
        public GameObject[] alreadHaveImas;

        public void showAlreadHaveIma()
        {
            for (int i = 0; i < alreadHaveImas.Length; i++)
            {
                alreadHaveImas[i].SetActive(Data.self.saveNormalWings[i].stageLevel >= 1);
            }
        }
    }
}
