using System;

/// <summary>
/// The operations SDK's entry: creates its payment and push parts and hands calls on to them.
/// </summary>
public static class GMGSDK
{
    private static Push push;

    public static void Init(SDKCallback callback)
    {
        Payment.self = new Payment();
        push = new Push();
    }

    public static void ShowAdAndVideo(int position, Action<bool, PushType, AdPlayResultCode, int> callback)
    {
        push.ShowAdAndVideo(position, callback);
    }

    /// <summary>
    /// Server switches the SDK keeps for the game.
    /// </summary>
    public static class Data
    {
        public static bool isStrictUI;
    }
}

/// <summary>
/// 回调
/// </summary>
public class SDKCallback
{
}

public enum PushType
{
    NoPush,
    VIDEO,
}

public enum AdPlayResultCode
{
    ADVERT,
    VIDEO,
    GIFT_PARKAGE_VIDEO_NOT_READY,
}
