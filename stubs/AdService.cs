// Stand-in for the ad network's SDK (an ad service, not rebuilt here): the push it returns plays
// every request at once and reports it as a finished video. Only a test sets another answer.
using System;
using UnityEngine;

namespace JALDELIXControl
{
    public enum GRewardType { }

    public class PushImpl
    {
        public PushType answerType = PushType.VIDEO;
        public AdPlayResultCode answerCode = AdPlayResultCode.VIDEO;

        public void ShowAdAndVideo(int position, Action<bool, PushType, AdPlayResultCode, int> callback)
        {
            Debug.Log("[ads] video played at position " + position + ": " + answerCode);
            callback(answerCode == AdPlayResultCode.VIDEO, answerType, answerCode, 0);
        }
    }

    public static class QUARORIOControl
    {
        private static readonly PushImpl push = new PushImpl();
        public static PushImpl getPushImpl() => push;
    }
}
