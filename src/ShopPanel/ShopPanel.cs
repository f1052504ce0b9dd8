using UnityEngine;

namespace ShopPanel
{
    /// <summary>
    /// The shop: coin and diamond packs and the recommended pack.
    /// </summary>
    public class ShopPanel : MonoBehaviour
    {
        public Recommend recommend;

        public void SetShowShop()
        {
            gameObject.SetActive(true);
            recommend.ShowRecommend();
        }
    }
}
