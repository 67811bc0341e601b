namespace GameHTTP
{
    // What a failed request shows: nothing, an alert, an alert that sends it again, or one that reloads the game.
    public enum ErrorPopupType
    {
        None,
        Confirm,
        Restart,
        Reload,
    }
}
