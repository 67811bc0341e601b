using GamePurchasing;
using UnityEngine;

namespace GameSDK
{
    // The front of the account and statistics SDKs of the distribution channel. No such SDK is linked here: the calls
    // are logged, and the statistics SDK counts as started once InitStatSDK ran.
    public class ChannelManager : SingletonData<ChannelManager>
    {
        public static bool isStatSDKStarted;

        public void InitOrActiviteAccountSDK()
        {
            Track("InitOrActiviteAccountSDK");
        }

        public void InitStatSDK()
        {
            isStatSDKStarted = true;
            Track("InitStatSDK");
        }

        public void TrackingAliveTime(string userId, float time)
        {
            Track(CustomInAppEvents.ALIVE_TIME, userId, time);
        }

        public void TrackingClickButton(string userId, string buttonName)
        {
            Track(CustomInAppEvents.CLICK_BUTTON, userId, buttonName);
        }

        public void TrackingLevelAchievedEvent(string userId, int level)
        {
            Track("LevelAchieved", userId, level);
        }

        public void TrackingPurchaseEvent(IAPData data)
        {
            Track("Purchase", data.storeProductID, data.transactionID, data.price, data.currency);
        }

        public void TrackingRetentionEvent(string userId)
        {
            Track("Retention", userId);
        }

        private void Track(string eventName, params object[] values)
        {
            Debug.Log("ChannelManager " + eventName + " " + string.Join(", ", values));
        }
    }
}
