/*
 * The two transports a request can use: plain HTTP or a web socket.
 */
namespace GameHTTP
{
    public enum ProtocolType
    {
        HTTP,
        WebSocket,
    }
}
