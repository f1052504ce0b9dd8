using System;
using UnityEngine;
using UnityEngine.UI;

namespace ShopPanel
{
    /// <summary>
    /// The recommended pack's data: RecommendId holds the wing, hero and pet it sells, and
    /// RecommendPrice one price per item plus the pack's own at index 3.
    /// </summary>
    public class Recommend : MonoBehaviour
    {
        [Serializable]
        public class RecommendPriceClass
        {
            public int costCnt;
            public int sdkId;
        }

        public int[] RecommendId = new int[3];
        public RecommendPriceClass[] RecommendPrice;
        public GameObject[] haveObjs;
        public Text[] priceTexts;

        /// <summary>
        /// Shows for each recommended item whether it is owned, and the prices.
        /// </summary>
        public void ShowRecommend()
        {
            bool[] isHave =
            {
                Data.self.saveNormalWings[RecommendId[0]].stageLevel >= 1,
                Data.self.savePlayers[RecommendId[1]].level >= 1,
                Data.self.savePetLevels[RecommendId[2]] >= 1
            };
            for (int i = 0; i < isHave.Length; i++)
            {
                haveObjs[i].SetActive(isHave[i]);
            }
            for (int i = 0; i < priceTexts.Length; i++)
            {
                priceTexts[i].text = RecommendPrice[i].costCnt.ToString();
            }
        }
    }
}
