/// <summary>
/// String keys for parts of the education scene, from user and resources to shop, subscription and
/// events. Each value is the lower-camel-case form of its constant's name.
/// </summary>
public class EduModule
{
	public const string User = "user";
	public const string UnlockSystem = "unlockSystem";
	public const string Resource = "resource";
	public const string Plate = "plate";
	public const string Food = "food";
	public const string Guide = "guide";
	public const string Speedup = "speedup";
	public const string Offline = "offline";
	public const string Chef = "chef";
	public const string Shop = "shop";
	public const string Subscription = "subscription";
	public const string Gourmet = "gourmet";
	public const string FacebookAddition = "facebookAddition";
	public const string Event = "event";
	public const string Collect = "collect";
}
