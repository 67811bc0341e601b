// Fyber's rewarded video ads.
public class AdFyberRewardModelData : AdModelData
{
    public AdFyberRewardModelData() : base(AdvertisersName.FyberReward, true)
    {
    }
}
