// The error code of an answer without error, as ShopDataHandler names it.
public static class HTTPError
{
    public const ServerErrorCode None = ServerErrorCode.SUCCESS;
}
