namespace GameHTTP
{
    // When a request shows the network-loading indicator: at once, after its IndicatorDelay, or never.
    public enum ActivityIndicatorType
    {
        None,
        Always,
        Delay,
    }
}
