// Fyber's interstitial ads: nothing is given for watching them.
public class AdFyberIntersModelData : AdModelData
{
    public AdFyberIntersModelData() : base(AdvertisersName.FyberInters, false)
    {
    }
}
