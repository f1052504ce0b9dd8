/*
 * Takes string callbacks that carry JSON, splits their comma- and underscore-separated payloads,
 * and writes the results into game state reached through UiMgr.self, Data and Data.self. The
 * reward callbacks (giveUserReward, addUserItem, reduceUserItems, getCdkeyBack and discount) act
 * on entries whose first field is "1" and pass the two numbers after it to SetAddData, which
 * forwards them to the achieve panel and negates the second for reductions. getPacksListBack reads
 * a "param" object of switches. Those switches set the banner and strict-UI flags, replace
 * showGifts, and fill allGiftBox before setGiftBoxInfo copies it into display settings. Awake
 * publishes the instance in the static self.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;
using System.Runtime.InteropServices;
public class AldeniaSDKCallback : MonoBehaviour {

    #region 共同的数据与枚举声明
    //礼盒种类总称
    public enum giftType
    {
        green,
        sale,
        hero
    }
    //显示礼盒的面板
    public enum giftShowPanel
    {
        selectRolePanel,
        wingPanel,
        petPanel,
        chapterPanel
    };
    /// <summary>
    /// One entry of the ShowGiftsbox setting, filled by GetOneOrder; showType is -1 when the entry
    /// has no fourth field.
    /// </summary>
    public class Order
    {
        //	活动ID
        public int activityId;
        //	礼包ID
        public int giftId;
        //	首充礼包
        public int firstChargeGift;
        //显示的类型
        public int showType;
        public Order() { }
        public Order(int activityId, int giftId, int firstChargeGift, int showType)
        {
            this.activityId = activityId;
            this.giftId = giftId;
            this.firstChargeGift = firstChargeGift;
            this.showType = showType;
        }
    }
    /// <summary>
    /// One SpecialGiftBox entry. setGiftBoxInfo acts on giftId 0 to 2 and panelId 0 to 3, which
    /// line up with the member order of giftType and giftShowPanel, and ignores other values.
    /// </summary>
    public class giftDetail
    {
        public int panelId;
        public int giftId;
        public int maxShowTimes;
        public int probability;
    }
    #endregion

    #region 与SDK相关

    /// <summary>
    /// Assigned in Awake, so it stays null until this component has woken and then points at the
    /// most recently woken instance.
    /// </summary>
    public static AldeniaSDKCallback self;

    //	活动 列表
    [System.NonSerialized]
    public List<Order> showGifts = new List<Order>();


    private void Awake()
    {
        self = this;
    }

    /// <summary>
    /// Splits on commas and keeps each piece that GetOneOrder accepts, so "5_12_1_2,7_3" yields a
    /// single Order because "7_3" has too few fields. An empty string yields one empty piece, which
    /// is rejected, giving an empty list.
    /// </summary>
    List<Order> GetOrders(string jsonData)
    {
        List<Order> res = new List<Order>();
        string[] s = jsonData.Split(',');
        for (int i = 0; i < s.Length; i++)
        {
            Order o = GetOneOrder(s[i]);
            if (o != null)
            {
                res.Add(o);
            }
        }
        return res;
    }
    Order GetOneOrder(string str)
    {
        // Fields are activityId_giftId_firstChargeGift with an optional showType. Fewer than three
        // parts returns null, and a non-numeric field makes int.Parse throw, which aborts the
        // whole GetOrders call.
        string[] s = str.Split('_');
        Order res = new Order();
        if (s.Length <= 2)
            return null;
        res.activityId = int.Parse(s[0]);
        res.giftId = int.Parse(s[1]);
        res.firstChargeGift = int.Parse(s[2]);
        // Only exactly four parts set showType, so "5_12_1_2" gives showType 2, while "5_12_1" or
        // a five-part entry gives -1.
        if (s.Length == 4)
        {
            res.showType = int.Parse(s[3]);
        }
        else
        {
            res.showType = -1;
        }
        return res;
    }
    /*------------------------ SDK 回传方法 ------------------------------------*/
    public void giveUserReward(string backStr)
    {
        // Nothing is applied unless status is 1; the data string is a comma list, and an entry
        // "1_100_5" becomes SetAddData([100, 5]).
        JsonData json = JsonMapper.ToObject(backStr);
        int status = (int)json["status"];
        if (status == 1)
        {
            string data = json["data"].ToString();
            string[] dataStr = data.Split(',');
            foreach (string str in dataStr)
            {
                string[] dataChild = str.Split('_');
                // Both numbers are parsed before the type test, so every entry, whatever its type,
                // needs at least three fields with integers in the second and third; otherwise
                // parsing throws and the remaining entries are not processed.
                int[] nums = { int.Parse(dataChild[1]), int.Parse(dataChild[2]) };
                if (dataChild[0] == "1") //本地加币和钻石
                {
                    SetAddData(nums);
                }
            }
        }
    }

    /// <summary>
    /// Handles the same payload shape, under the same rules, as giveUserReward.
    /// </summary>
    public void addUserItem(string backStr)
    {
        JsonData json = JsonMapper.ToObject(backStr);
        int status = (int)json["status"];
        if (status == 1)
        {
            string data = json["data"].ToString();
            string[] dataStr = data.Split(',');
            foreach (string str in dataStr)
            {
                string[] dataChild = str.Split('_');
                int[] nums = { int.Parse(dataChild[1]), int.Parse(dataChild[2]) };
                if (dataChild[0] == "1") //本地加币和钻石
                {
                    SetAddData(nums);
                }
            }
        }
    }

    public void reduceUserItems(string backStr)
    {
        JsonData json = JsonMapper.ToObject(backStr);
        // Reads a single entry from "value" with no status check; "1_100_5" reaches SetAddData as
        // [100, 5] and is applied as [100, -5].
        string data = json["value"].ToString();
        string[] dataChild = data.Split('_');
        int[] nums = { int.Parse(dataChild[1]), int.Parse(dataChild[2]) };
        if (dataChild[0] == "1") //本地减币和钻石
        {
            SetAddData(nums, true);
        }
    }

    /// <summary>
    /// Takes no payload; it only asks the start panel's mail view to refresh its unread tip.
    /// </summary>
    public void GetNeverReadMailNum()
    {
        UiMgr.self.startPanel.mail.SetUnReadMailTip();
    }

    /// <summary>
    /// 获取活动开关的回调方法
    /// </summary>
    /// <param name="backStr"></param>
    public void getPacksListBack(string backStr)
    {
        // An empty or null payload leaves every flag and list untouched.
        if (string.IsNullOrEmpty(backStr))
        {
            return;
        }
        JsonData json = JsonMapper.ToObject(backStr);
        JsonData param = json["param"];
        // The Contains test on the raw text runs first, so param is indexed only when the key's
        // name appears, and && leaves the flag false otherwise. Only the exact value "1" turns a
        // flag on.
        UiMgr.self.isShowBannerPlayer1 = backStr.Contains("ShowBannerPlayer1") && param["ShowBannerPlayer1"].ToString() == "1";
        UiMgr.self.isShowBannerPlayer2 = backStr.Contains("ShowBannerPlayer2") && param["ShowBannerPlayer2"].ToString() == "1";
        UiMgr.self.isShowBannerPet = backStr.Contains("ShowBannerPet") && param["ShowBannerPet"].ToString() == "1";
        UiMgr.self.isShowBannerVIP0 = backStr.Contains("ShowBannerVIP0") && param["ShowBannerVIP0"].ToString() == "1"; ;


        #region 专有的功能
        if (backStr.Contains("ShowGiftsbox"))
        {
            Debug.Log("Contains the gift config!!");
            // An empty ShowGiftsbox value keeps the previous showGifts instead of clearing it.
            if (param["ShowGiftsbox"].ToString().Length != 0)
            {
                Debug.Log("gift config is:" + param["ShowGiftsbox"].ToString());
                showGifts = GetOrders(param["ShowGiftsbox"].ToString());
                Debug.Log("What is showGifts likes:" + showGifts.ToString());
            }
        }
        if (backStr.Contains("ShowBtUI"))
        {
            // An empty value, like a missing key below, makes the UI strict. Otherwise only "1"
            // does, and oppoSpecialHandle can still force it on afterwards.
            if (param["ShowBtUI"].ToString() == null || param["ShowBtUI"].ToString() == string.Empty)
            {
                Debug.Log("Null,Null,Null" + Data.isStrictUI);
                Data.isStrictUI = true;
            }
            else
            {
                Data.isStrictUI = param["ShowBtUI"].ToString() == "1";
                Debug.Log("has strictUI config!" + Data.isStrictUI);
                this.oppoSpecialHandle();
            }
        }
        else
        {
            Debug.Log("has no server data now");
            Data.isStrictUI = true;
        }

        if (backStr.Contains("DoubleGiftBox"))
        {
            if (param["DoubleGiftBox"].ToString().Length != 0)
            {
                UiMgr.self.DoubleGiftStr = param["DoubleGiftBox"].ToString();
            }
        }

        //枪锦囊数据 string格式  b_0_1 解析
        if (backStr.Contains("DeadGiftBox"))
        {
            if (param["DeadGiftBox"].ToString().Length != 0)
            {
                DeadGiftBoxDataManager.Instances.GetArgs(param["DeadGiftBox"].ToString());
            }
        }

        if (backStr.Contains("SpecialGiftBox"))
        {


            if (param["SpecialGiftBox"].ToString().Length != 0)
            {
                // Each comma entry is giftId_panelId_maxShowTimes_probability and needs four
                // integer fields. For example, "1_2_3_40" adds a detail that setGiftBoxInfo turns
                // into isShowSaleBagPet = true, saleBagShowMaxTimesPet = 3 and
                // saleBagPetProbability = 40. Details are appended without clearing allGiftBox
                // first.
                for (int i = 0; i < param["SpecialGiftBox"].ToString().Split(',').Length; i++)
                {
                    string[] str = param["SpecialGiftBox"].ToString().Split(',')[i].Split('_');
                    giftDetail detail = new giftDetail();
                    detail.giftId = int.Parse(str[0]);
                    detail.panelId = int.Parse(str[1]);
                    detail.maxShowTimes = int.Parse(str[2]);
                    detail.probability = int.Parse(str[3]);
                    allGiftBox.Add(detail);
                }
                // Runs once after all entries are added and walks the whole allGiftBox list.
                setGiftBoxInfo();
            }
        }
        #endregion
    }
    /// <summary>
    /// Filled only by getPacksListBack and read by setGiftBoxInfo; entries from earlier calls stay
    /// in the list.
    /// </summary>
    public List<giftDetail> allGiftBox = new List<giftDetail>();

    public void oppoSpecialHandle()
    {
        // Whatever ShowBtUI said, a channel id of "1142" from AldeniaSDKMgr ends with strict UI
        // on.
        if (AldeniaSDKMgr.self.getChannelID() == "1142")
        {
            Data.isStrictUI = true;
        }
    }
    public void setGiftBoxInfo()
    {
        // For each detail, giftId picks the green, sale or hero set (0, 1, 2), and panelId picks
        // the role, wing, pet or chapter slot (0 to 3). A match turns the matching UiMgr show flag
        // on and copies maxShowTimes and probability into Data.self. Flags are only set true here,
        // and a later entry for the same pair overwrites the earlier numbers.
        for (int i = 0; i < allGiftBox.Count; i++)
        {
            giftDetail now = allGiftBox[i];
            if (now.giftId == 0)
            {
                switch (now.panelId)
                {
                    case 0:
                        UiMgr.self.isShowGreenBagRole = true;
                        Data.self.greenBagShowMaxTimesRole = now.maxShowTimes;
                        Data.self.greenBagRoleProbability = now.probability;
                        break;
                    case 1:
                        UiMgr.self.isShowGreenBagWing = true;
                        Data.self.greenBagShowMaxTimesWing = now.maxShowTimes;
                        Data.self.greenBagWingProbability = now.probability;
                        break;
                    case 2:
                        UiMgr.self.isShowGreenBagPet = true;
                        Data.self.greenBagShowMaxTimesPet = now.maxShowTimes;
                        Data.self.greenBagPetProbability = now.probability;
                        break;
                    case 3:
                        UiMgr.self.isShowGreenBagChapter = true;
                        Data.self.greenBagShowMaxTimesChapter = now.maxShowTimes;
                        Data.self.greenBagChapterProbability = now.probability;
                        break;
                }
            }

            if (now.giftId == 1)
            {
                switch (now.panelId)
                {
                    case 0:
                        UiMgr.self.isShowSaleBagRole = true;
                        Data.self.saleBagShowMaxTimesRole = now.maxShowTimes;
                        Data.self.saleBagRoleProbability = now.probability;
                        break;
                    case 1:
                        UiMgr.self.isShowSaleBagWing = true;
                        Data.self.saleBagShowMaxTimesWing = now.maxShowTimes;
                        Data.self.saleBagWingProbability = now.probability;
                        break;
                    case 2:
                        UiMgr.self.isShowSaleBagPet = true;
                        Data.self.saleBagShowMaxTimesPet = now.maxShowTimes;
                        Data.self.saleBagPetProbability = now.probability;
                        break;
                    case 3:
                        UiMgr.self.isShowSaleBagChapter = true;
                        Data.self.saleBagShowMaxTimesChapter = now.maxShowTimes;
                        Data.self.saleBagChapterProbability = now.probability;
                        break;
                }

            }

            if (now.giftId == 2)
            {
                switch (now.panelId)
                {
                    case 0:
                        UiMgr.self.isShowHeroBagRole = true;
                        Data.self.heroBagShowMaxTimesRole = now.maxShowTimes;
                        Data.self.heroBagRoleProbability = now.probability;
                        break;
                    case 1:
                        UiMgr.self.isShowHeroBagWing = true;
                        Data.self.heroBagShowMaxTimesWing = now.maxShowTimes;
                        Data.self.heroBagWingProbability = now.probability;
                        break;
                    case 2:
                        UiMgr.self.isShowHeroBagPet = true;
                        Data.self.heroBagShowMaxTimesPet = now.maxShowTimes;
                        Data.self.heroBagPetProbability = now.probability;
                        break;
                    case 3:
                        UiMgr.self.isShowHeroBagChapter = true;
                        Data.self.heroBagShowMaxTimesChapter = now.maxShowTimes;
                        Data.self.heroBagChapterProbability = now.probability;
                        break;
                }
            }
        }
    }



    public void getCdkeyBack(string backStr)
    {
        // Here data is a JSON array of "t_a_b" strings rather than one comma list. Type "1" adds
        // through SetAddData, and type "3" with a second field of "-1" sets savePassChapterI to 29
        // and calls SetCorrectDataWithChapterPass. Other entries are skipped without parsing.
        JsonData json = JsonMapper.ToObject(backStr);
        int status = (int)json["status"];
        if (status == 1)
        {
            JsonData dataArr = json["data"];
            for (int i = 0; i < dataArr.Count; i++)
            {
                string data = dataArr[i].ToString();
                string[] dataChild = data.Split('_');
                if (dataChild[0] == "1")//本地加币和钻石
                {
                    int[] nums = { int.Parse(dataChild[1]), int.Parse(dataChild[2]) };
                    SetAddData(nums);
                }
                //处理兑换码解锁关卡
                else if (dataChild[0] == "3" && dataChild[1] == "-1")
                {
                    Data.self.savePassChapterI = 29;
                    Data.self.SetCorrectDataWithChapterPass();
                }
            }
            // The success tip appears once per callback, even if no entry matched a handled type.
            UiMgr.self.tipPanel.SetTip("兑换成功！");
        }
        else
        {
            UiMgr.self.tipPanel.SetTip("兑换失败");
        }
        // The code-entry panel closes after both success and failure.
        UiMgr.self.startPanel.CdKeyPanel.gameObject.SetActive(false);
    }
    /// <summary>
    /// 折扣礼包回调方法gift bag
    /// </summary>
    /// <param name="value"></param>
    public void discount(string value)
    {
        JsonData jd = JsonMapper.ToObject(value);
        // chargeId is read immediately, but the data string is only parsed when
        // Payment.self.SetBuy invokes the callback, which captures jd.
        int chargeId = (int)jd["chargeId"];
        Payment.self.SetBuy(chargeId, () =>
        {
            string data = jd["data"].ToString();
            string[] dataStrArr = data.Split(',');
            foreach (string str in dataStrArr)
            {
                string[] dataChild = str.Split('_');
                int[] nums = { int.Parse(dataChild[1]), int.Parse(dataChild[2]) };
                if (dataChild[0] == "1")
                {
                    SetAddData(nums);//本地加币和钻石
                }
            }
            // The charge is logged inside the same callback after the rewards, so it is written
            // only if the callback runs and every entry parsed.
            ChargeLog chargeLog = new ChargeLog(chargeId);
            Logment.self.setCharge(chargeLog);
        });
    }

    /// <summary>
    /// 给本地加数据
    /// </summary>
    /// <param name="nums"></param>
    /// <param name="isReduce"></param>
    private void SetAddData(int[] nums, bool isReduce = false)
    {
        // nums is changed in place. For reductions nums[1] is negated, so [100, 5] is shown as
        // [100, -5]; nums[0] always passes through unchanged.
        if (isReduce)
        {
            nums[1] *= -1;
        }
        UiMgr.self.achievePanel.ShowKeyAchieve(nums);
    }
    /// <summary>
    /// 获取排行数据
    /// </summary>
    /// <param name="str"></param>
    void getRankBack(string str){
    }

    public void updateNameBack(string str){

    }
    #endregion
}
