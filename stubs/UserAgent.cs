// Stand-in for the user-agreement pages of the operations SDK: prints the page the device
// would open.
using UnityEngine;

namespace UserAgent
{
    public static class UserJumpAPI
    {
        public static void jumpUserServerPage() => Debug.Log("[page] user agreement page opened");
        public static void jumpUserprivacyPage() => Debug.Log("[page] privacy policy page opened");
    }
}
