namespace GameHTTP
{
    // The error code of an answer without error, as FacebookManager names it.
    public static class ErrorType
    {
        public const ServerErrorCode None = ServerErrorCode.SUCCESS;
    }
}
