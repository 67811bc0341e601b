/// <summary>
/// Bit flags that combine with |, one bit per option, so URLScheme | Interstitial equals 65.
/// </summary>
[System.Flags]
public enum PopupNodeOption
{
    None = 0,
    URLScheme = 1 << 0,
    NotificationLink = 1 << 1,
    BackEventNode = 1 << 2,
    EventUnlockNode = 1 << 3,
    ShowChefNode = 1 << 4,
    BuyChefShowNode = 1 << 5,
    Interstitial = 1 << 6,
    InterstitialProp = 1 << 7,
    EventShowReward = 1 << 8,
    OfflineRewardNode = 1 << 9,
}
