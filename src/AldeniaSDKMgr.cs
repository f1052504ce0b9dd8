using UnityEngine;

/// <summary>
/// Calls into the operations SDK. On Android they go to the native SDK; elsewhere the user id is
/// made once and kept in PlayerPrefs, and the channel id is the channel's number.
/// </summary>
public class AldeniaSDKMgr : MonoBehaviour
{
    public static AldeniaSDKMgr self;
    private AndroidJavaClass mJavaClass;

    void Awake()
    {
        self = this;
        if (Application.platform == RuntimePlatform.Android)
        {
            this.mJavaClass = new AndroidJavaClass("com.dorteza.aldeniasdk.AldeniaSDK");
        }
    }

    public string GetUserId()
    {
        if (this.mJavaClass != null)
        {
            return this.mJavaClass.CallStatic<string>("getUserId");
        }
        string userId = PlayerPrefs.GetString("userId", string.Empty);
        if (userId == string.Empty)
        {
            userId = Random.Range(10000000, 100000000).ToString();
            PlayerPrefs.SetString("userId", userId);
        }
        return userId;
    }

    public string getChannelID()
    {
        if (this.mJavaClass != null)
        {
            return this.mJavaClass.CallStatic<string>("getChannelID");
        }
        return ((int)Data.self.channelType).ToString();
    }

    public void showActivityPanel(ActivityUiPos uiPos)
    {
        if (this.mJavaClass != null)
        {
            this.mJavaClass.CallStatic("showActivityPanel", new object[1] { (int)uiPos });
        }
    }
}
