/*
 * Holds string constants that name WebSocket connection notifications: loading, opened and
 * established.
 */
namespace GameHTTP
{
    public class WebSocketNotification
    {
        /// <summary>
        /// WebSocket服务器连接中
        /// </summary>
        public const string NetworkLoading = "NetworkLoading";

        /// <summary>
        /// WebSocket服务器已连接
        /// </summary>
        public const string Opened = "Opened";

        public const string Establish = "Establish";
    }
}
