/// <summary>
/// 推送器
/// </summary>
class Push
{
    /// <summary>
    /// 展示插屏和视频
    /// </summary>
    /// <param name="position">广告位置</param>
    internal void ShowAdAndVideo(int position, System.Action<bool, PushType, AdPlayResultCode, int> _callback)
    {
        // Logged as an error so the position shows in release logs.
        UnityEngine.Debug.LogError("ShowAdAndVideo>>>" + position);
        // The callback is passed straight through; its result is reported by the push
        // implementation.
        JALDELIXControl.QUARORIOControl.getPushImpl().ShowAdAndVideo(position, _callback);
    }
}
