/*
 * Names the states an HTTP request can report, Ready through Fail.
 */
namespace GameHTTP
{
    public enum HTTPRequestStatus
    {
        Ready,
        Start,
        Sent,
        Retry,
        Success,
        Fail,
    }
}
