using System.Collections.Generic;

namespace GameHTTP
{
    // A message from the web socket. An answer to a request carries its content under "message" (JSON text or an
    // object); a message the server pushes carries it at the top. Messages are pooled: Dispose gives one back.
    public class WebSocketMessage : HTTPMessage
    {
        private static readonly Stack<WebSocketMessage> _pool = new Stack<WebSocketMessage>();

        public static WebSocketMessage CreateResponse(Dictionary<string, object> dict)
        {
            WebSocketMessage message = _pool.Count > 0 ? _pool.Pop() : new WebSocketMessage();
            message.Init(dict);
            return message;
        }

        public static void Clear()
        {
            _pool.Clear();
        }

        protected override void Init(Dictionary<string, object> message)
        {
            object content = message.objectValue("message");
            Dictionary<string, object> dict = content is string ? JsonParse.DeserializeObject<Dictionary<string, object>>((string)content) : content.toDictionary();
            base.Init(dict ?? message);
        }

        public void Dispose()
        {
            _httpMessage = null;
            _data = null;
            _pool.Push(this);
        }
    }
}
