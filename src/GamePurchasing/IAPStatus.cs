namespace GamePurchasing
{
    // Where a purchase's receipt is with the server: not (or no longer) being checked, being checked, valid, not valid.
    public enum IAPStatus
    {
        None,
        Verifying,
        Verified,
        VerifyFailed,
    }
}
