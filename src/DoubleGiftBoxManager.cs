using UnityEngine;

/// <summary>
/// Shows the double gift panel on the pages that the server's DoubleGiftBox list names
/// (GiftPushPageId numbers split by ',').
/// </summary>
public class DoubleGiftBoxManager
{
    public static readonly DoubleGiftBoxManager Instance = new DoubleGiftBoxManager();

    public void TryShow(GiftPushPageId pageId)
    {
        if (System.Array.IndexOf(UiMgr.self.DoubleGiftStr.ToIntArray(','), (int)pageId) >= 0)
        {
            UiMgr.self.doubleGiftPanel.SetActive(true);
        }
    }
}

/// <summary>
/// The server's DeadGiftBox setting, "b_0_1" style: kept as its parts.
/// </summary>
public class DeadGiftBoxDataManager
{
    public static readonly DeadGiftBoxDataManager Instances = new DeadGiftBoxDataManager();
    public string[] args = new string[0];

    public void GetArgs(string str)
    {
        args = str.Split('_');
    }
}
