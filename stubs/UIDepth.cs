// Stand-in for the UI depth library: it orders renderers of a model above a panel. There is no
// renderer here, so it changes nothing visible.
using UnityEngine;

namespace KV.UIDepth
{
    public class UIDepthMgr
    {
        public static readonly UIDepthMgr self = new UIDepthMgr();
        public void SetRendersDepth(GameObject panel, GameObject target) { }
    }
}
