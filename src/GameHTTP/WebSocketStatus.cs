namespace GameHTTP
{
    // The web socket's connection, in its order: opening, open, asking for and checking the token, established; closed.
    public enum WebSocketStatus
    {
        None,
        Open,
        Opened,
        GetToken,
        CheckToken,
        Establish,
        Close,
    }
}
