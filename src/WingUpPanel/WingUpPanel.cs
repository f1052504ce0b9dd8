using UnityEngine;

namespace WingUpPanel
{
    /// <summary>
    /// The wing panel; its wing list is wingselect.
    /// </summary>
    public class WingUpPanel : MonoBehaviour
    {
        public WingSelect wingselect;
    }
}
