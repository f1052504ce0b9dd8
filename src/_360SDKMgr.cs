using UnityEngine;

public class _360SDKMgr : MonoBehaviour
{
    public static _360SDKMgr self;
    private AndroidJavaClass mJavaClass;

    void Awake()
    {
        self = this;
        this.SetInit();
    }

    public void SetInit()
    {
        if (Data.self.channelType != ChannelType._360)
        {
            return;
        }
        Debug.Log("360SDK Initialize");
        this.mJavaClass = new AndroidJavaClass("com.dorteza.qihoosdk.api.QihooSDKAPI");
    }

    public void isLandScapeLogin(bool isLandScape)
    {
        if (Data.self.channelType != ChannelType._360)
        {
            return;
        }
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                this.mJavaClass.CallStatic("login", new object[2] { jo, isLandScape });
            }
        }
    }
}
