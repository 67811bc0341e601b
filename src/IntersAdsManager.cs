// The interstitial ads.
public class IntersAdsManager : AdsManager<IntersAdsManager>
{
    /// <summary>
    /// The Fyber interstitial is both the default type and the only ads key.
    /// </summary>
    protected override string defaultType => AdvertisersName.FyberInters;
    protected override string[] adsKeys => new string[] { AdvertisersName.FyberInters };
}
