/// <summary>
/// Interstitial kinds; PalyAdProp is another name for Prop, with value 2.
/// </summary>
public enum InterstitialType
{
    GoldPlate,
    Money,
    Prop,
    PalyAdProp = Prop,
}
