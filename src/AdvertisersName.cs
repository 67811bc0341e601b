/// <summary>
/// String keys that AdsManager uses both as its dictionary keys and to choose which model class to
/// build.
/// </summary>
public class AdvertisersName
{
    public const string AppLovin = "AppLovin";
    public const string Unity = "Unity";
    public const string Vungle = "Vungle";
    public const string FyberReward = "FyberReward";
    public const string FyberInters = "FyberInters";
    public const string Test = "Test";

    public AdvertisersName()
    {
    }
}
