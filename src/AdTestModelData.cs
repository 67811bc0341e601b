// The ad network's test ads (rewarded).
public class AdTestModelData : AdModelData
{
    public AdTestModelData() : base(AdvertisersName.Test, true)
    {
    }
}
