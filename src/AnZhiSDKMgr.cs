/*
 * On the AnZhi channel only, Awake loads the Java SDK class named in SetInit and calls its static
 * init with the current Unity activity; on other channels it returns without touching Java.
 */
using UnityEngine;

public class AnZhiSDKMgr : MonoBehaviour
{
    private AndroidJavaClass mJavaClass;

    void Awake()
    {
        this.SetInit();
    }

    public void SetInit()
    {
        if (Data.self.channelType != ChannelType.AnZhi)
        {
            return;
        }
        this.mJavaClass = new AndroidJavaClass("com.dorteza.anzhisdk.AnZhiSDK");
        // The using blocks dispose the UnityPlayer class and activity proxies after init; only
        // mJavaClass is kept.
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                this.mJavaClass.CallStatic("init", new object[1] { jo });
            }
        }
    }
}
