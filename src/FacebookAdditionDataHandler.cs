/*
 * Computes the social gold bonus: a binding bonus plus a per-invite bonus capped at a configured
 * count, granted only while the account is socially bound. Config load copies the rates and
 * resolves the like and food-share rewards through RewardDataHandler; user-data load restores the
 * invite count and like flag, recomputes Addition and subscribes to friend-list updates, which
 * RemoveDelegate undoes. Every assignment to Addition notifies ChangeAdditionEvent listeners.
 */
using Config;
using Google.Protobuf.Collections;
using UnityEngine;

public sealed class FacebookAdditionDataHandler : DataHandler<FacebookAdditionDataHandler>
{
    private float _addition;
    public float BindingAddition;//绑定奖励
    public int InviteCount;
    public float InviteAddition;//每个邀请奖励增加的

    public ObjectKeyCount LikeObjectKeyCount;
    public bool GetFacebookLikeRwardStatus;

    public ObjectKeyCount FoodShareObjectKeyCount;//食物分享奖励

    public event OnChangeAddition ChangeAdditionEvent;
    public FacebookAdditionConfigRoot ConfigRoot { get; private set; }

    public float Addition
    {
        get { return _addition; }
        set
        {
            _addition = value;
            // Fires on every set, even when the value is unchanged; with no listeners nothing is
            // called.
            if (ChangeAdditionEvent != null)
            {
                ChangeAdditionEvent(_addition);
            }
        }
    }

    protected override void OnInit()
    {
        _configRelativeURL = "facebookAddition.bytes";
        _tableName = "facebookAddition";
        isProtobuf = true;
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        ConfigRoot = FacebookAdditionConfigRoot.Parser.ParseFrom(textAsset.bytes);
        BindingAddition = ConfigRoot.Config.BindingAddition;
        InviteAddition = ConfigRoot.Config.InviteAddition;
        // Needs RewardDataHandler's table loaded before this runs.
        LikeObjectKeyCount=ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(ConfigRoot.Config.LikeRewardId);
        FoodShareObjectKeyCount = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(ConfigRoot.Config.FoodShareRewardId);
    }

    protected override void OnLoadUserData()
    {
        base.OnLoadUserData();

        InviteCount = DictionaryConvert.intValue(_userData, "inviteCount");
        Addition = CountAddition();

        GetFacebookLikeRwardStatus= DictionaryConvert.boolValue(_userData,"clickLike");
        // Each user-data load adds one subscription, which RemoveDelegate removes.
        DataHandler<FacebookManager>.Instance.MyFriendsUpdateEvent += UpdateInviteCount;
    }

    public void UpdateAddition()
    {
        Addition = CountAddition();
    }

    public override void RemoveDelegate()
    {
        DataHandler<FacebookManager>.Instance.MyFriendsUpdateEvent -= UpdateInviteCount;
        ChangeAdditionEvent = null;
    }

    private float CountAddition()
    {
        var addition = 0f;

        // Without a social bind the bonus is zero regardless of the invite count.
        if (DataHandler<UserBaseDataHandler>.Instance.CheckFacebookBindSocial())
        {
            addition += BindingAddition;
            addition += GetInviteCountAddition(InviteCount);
        }

        return addition;
    }

    public void UpdateInviteCount()
    {
        var count = DataHandler<FacebookManager>.Instance.MyFriends.Count;
        UpdateInviteCount(count);
    }

    public void UpdateInviteCount(int count)
    {
        // The stored count only grows; a smaller friend count keeps the old value and bonus.
        if (count > InviteCount)
        {
            SetUserData("inviteCount", count);
            InviteCount = count;
            Addition = CountAddition();
        }
    }

    public float GetInviteCountAddition(int inviteCount)
    {
        var addition = 0f;
        if (inviteCount == 0)
        {
            return addition;
        }

        // Clamps before multiplying: with a cap of 10 and a rate of 0.01, 15 invites give 10 *
        // 0.01 = 0.1.
        if (inviteCount >= ConfigRoot.Config.InviteMaxCount)
        {
            inviteCount = ConfigRoot.Config.InviteMaxCount;
        }

        // Uses the config rate directly; InviteAddition holds the same value, assigned at config
        // load.
        addition = inviteCount *ConfigRoot.Config.InviteAddition;

        return addition;
    }

    /// <summary>
    /// 用户是否喜欢自己
    /// </summary>
    /// <param name="like"></param>
    public void UpdateLikeRewardStatus(bool like)
    {
        _userData["clickLike"] = like;
        GetFacebookLikeRwardStatus = like;

        SaveUserData();
    }
}
