/*
 * Publishes itself in the static self and, on the BaiDu channel only, loads the Java SDK class
 * during Awake and calls its static init with the current Unity activity and true. SetGamePause
 * forwards gamePause to that class. Like SetInit, it returns early on other channels, where
 * mJavaClass is never created.
 */
using UnityEngine;

public class BaiDuSDKMgr : MonoBehaviour
{
    public static BaiDuSDKMgr self;
    private AndroidJavaClass mJavaClass;

    void Awake()
    {
        self = this;
        this.SetInit();
    }

    public void SetInit()
    {
        if (Data.self.channelType != ChannelType.BaiDu)
        {
            return;
        }
        Debug.Log("BaiDuSDK Initialize");
        this.mJavaClass = new AndroidJavaClass("com.dorteza.baidusdk.api.BaiDuSDKAPI");
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                this.mJavaClass.CallStatic("init", new object[2] { jo, true });
            }
        }
    }

    public void SetGamePause()
    {
        if (Data.self.channelType != ChannelType.BaiDu)
        {
            return;
        }
        this.mJavaClass.CallStatic("gamePause");
    }
}
