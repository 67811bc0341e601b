/*
 * Loads the subscription protobuf config and tracks the subscription expiry time, which is saved
 * under the "expireTime" key.
 */
using UnityEngine;

public sealed class SubscriptionDataHandler : DataHandler<SubscriptionDataHandler>
{
    public SubscriptionConfigRoot configRoot { get; private set; }

    public int expiredTime;

    public int remainTime
    {
        get
        {
            // Goes negative once NTPManger.Instance.time passes expiredTime, so both values must
            // use the same time unit.
            return expiredTime - NTPManger.Instance.time;
        }
    }

    protected override void OnInit()
    {
        _configRelativeURL = "subscription.bytes";
        _tableName = "subscription";
        isProtobuf = true;
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        configRoot = SubscriptionConfigRoot.Parser.ParseFrom(textAsset.bytes);

    }

    protected override void OnLoadUserData()
    {
        base.OnLoadUserData();

        // The user data key is "expireTime", although the field is named expiredTime.
        expiredTime = DictionaryConvert.intValue(_userData, "expireTime");
    }

    public override void CleanCacheData()
    {
    }

    public override void SaveCacheData()
    {
        _userData["expireTime"] = expiredTime;
        base.SaveCacheData();
    }
}
