using UnityEngine;

/// <summary>
/// Key templates: fill {0} before lookup, because a missing key comes back unchanged as its own
/// text.
/// </summary>
public class LocalizableDefineKey
{
    /// <summary>
    /// 服务器错误使用文字
    /// </summary>
    public const string ServerErrorKey = "ServerErrorKey{0}";

    /// <summary>
    /// 通知消息使用文字
    /// </summary>
    public const string LocalNotificationContentLogin = "LocalNotificationContentLogin{0}";


    /// <summary>
    /// 加载Tips
    /// </summary>
    public const string LoadingTipsKey = "loadingtips{0}";

    /// <summary>
    /// vip 显示的文案
    /// </summary>
    public const string VIPTipsKey = "vip{0}buyraidtimestips";

    /// <summary>
    ///  RankingUsercenterViewLogic 界面上交易恭喜文案
    /// </summary>
    public const string TradeCongratDescKey = "TradeCongratDesc{0}";


}
