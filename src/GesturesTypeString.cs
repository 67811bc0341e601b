/*用来数据传动用*/
public class GesturesTypeString 
{
    /// <summary>
    /// Lower-camel-case string forms of the gesture directions; comparisons with them are
    /// case-sensitive.
    /// </summary>
    public const string Left = "left";
    public const string Right = "right";
    public const string Top = "top";
    public const string Down = "down";
    public const string LeftOblique = "leftOblique";
}
