// The rewarded video ads.
public class RewardAdsManager : AdsManager<RewardAdsManager>
{
    protected override string defaultType => AdvertisersName.FyberReward;
}
