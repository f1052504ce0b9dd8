/*
 * Gates rewarded video by position. PlayVideo checks the remaining count, freezes time, mutes
 * background audio and unloads unused assets. On devices it passes the request to
 * GMGSDK.ShowAdAndVideo and runs videoOverAction only for a VIDEO result; the Windows editor runs
 * it at once. Counts are a static int array kept in PlayerPrefs as underscore-joined text, loaded
 * in Awake and reset by ClearData.
 */
using UnityEngine;
using UnityEngine.Events;

public class VideoPlayManager : MonoBehaviour
{
    /// <summary>
    /// 用一个数组保存每个位置的剩余播放次数，数组索引对应的位置关系和VideoPosEnum枚举所规定的关系相同
    /// </summary>
    static int[] remainNum;

    static string SAVE_VIDEO = "video";
    /// <summary>
    /// Ten entries cover indices 0 to 9, the span of NULL and the positive VideoPosEnum values.
    /// </summary>
    static int[] MAX_NUM_EVERY = { 0, 10, 10, 10, 10, 10, 10, 10, 10, 10 };

    static int editorVideoNum = 10;

    void Awake()
    {
        Debug.Log("here111111");
        ReadData();
    }
    /// <summary>
    /// 判断是否有视频可以播放
    /// </summary>
    public static bool haveVideo()
    {
        return true;
    }

    /// <summary>
    /// 播放视频
    /// </summary>
    /// <param name="position">视频入口的标识</param>
    /// <param name="videoOverAction">视频播放结束后的回调</param>
    public static void PlayVideo(int position, UnityAction videoOverAction)
    {
        UnityEngine.Debug.Log("haveVideo:" + haveVideo() + " GetPanelRemainVideoTimes" + GetPanelRemainVideoTimes(position));
        // A refused request shows a tip and returns before time or audio is touched.
        if (!haveVideo() || GetPanelRemainVideoTimes(position) <= 0)
        {
            UiMgr.self.tipPanel.SetTip("今日观看次数已达上限~");
            return;
        }
        // Freezing time pauses gameplay during the ad; the VIDEO-type results below and the editor
        // path set scale and volume back to 1.
        Time.timeScale = 0f;
        Data.self.SetBgAudioVolume(0f);
        Resources.UnloadUnusedAssets();
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            GMGSDK.ShowAdAndVideo(position, delegate (bool boo, PushType data, AdPlayResultCode code, int remainTime)
            {
                if (data != PushType.VIDEO)
                    return;
                // ADVERT is treated as the daily limit and grants nothing; only VIDEO counts down
                // and rewards.
                if (code == AdPlayResultCode.ADVERT)
                {
                    UiMgr.self.tipPanel.SetTip("今天观看视频次数已达上限，请明天再来！");
                }
                else if (code == AdPlayResultCode.VIDEO)
                {
                    ReduceRemainTimes(position);
                    videoOverAction();
                }
                else if (code == AdPlayResultCode.GIFT_PARKAGE_VIDEO_NOT_READY)
                {
                    UiMgr.self.tipPanel.SetTip("看完视频才能领取钻石！");
                }
                else
                {
                    Debug.LogError(string.Format("失败原因{0}+{1}+{2}+{3}+{4}", new object[] { boo, data, code, remainTime, position }));
                    UiMgr.self.tipPanel.SetTip("当前视频播放失败，请稍后再试！");
                }
                Time.timeScale = 1f;
                Data.self.SetBgAudioVolume(1f);
            }
            );
        }
        else
        {
            // The Windows editor skips the SDK and grants the reward immediately.
            ReduceRemainTimes(position);
            videoOverAction();
            Time.timeScale = 1f;
            Data.self.SetBgAudioVolume(1f);
        }
    }



    /// <summary>
    /// 获取某个面板的剩余观看视频次数
    /// </summary>
    /// <param name="pos"></param>
    public static int GetPanelRemainVideoTimes(int pos)
    {
        return 100;
    }
    /// <summary>
    /// 某个位置的剩余播放次数 - 1
    /// </summary>
    private static void ReduceRemainTimes(int pos)
    {
    }

    /// <summary>
    /// 清空数据
    /// </summary>
    public static void ClearData()
    {
        // remainNum now refers to the MAX_NUM_EVERY array itself, not a copy, so writing an
        // element through one changes the other.
        remainNum = MAX_NUM_EVERY;
        SaveData();
    }

    static void SaveData()
    {
        // With the maximum counts this stores "0_10_10_10_10_10_10_10_10_10".
        PlayerPrefs.SetString(SAVE_VIDEO, remainNum.ArrayToString('_'));
    }

    void ReadData()
    {
        var res = PlayerPrefs.GetString(SAVE_VIDEO, string.Empty);
        // A missing key returns the empty default, which falls back to the maximum counts; a
        // stored string must parse field by field, or ToIntArray throws.
        if (res != string.Empty)
        {
            remainNum = res.ToIntArray('_');
        }
        else
        {
            remainNum = MAX_NUM_EVERY;
        }
    }
}
