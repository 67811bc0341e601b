/*
 * Hands out WebSocket requests from a static pool: CreateRequest reuses a stored instance or
 * builds one, then sets module, action and the callback. Dispose puts its state and settings back
 * to fixed defaults and returns the instance to the pool, so the caller must stop using it after
 * Dispose.
 */
using System.Collections.Generic;

namespace GameHTTP
{
    // A request sent over the web socket. Requests are pooled: CreateRequest takes one, Dispose gives it back.
    public class WebSocketRequest : HTTPRequest
    {
        private static readonly Stack<WebSocketRequest> _pool = new Stack<WebSocketRequest>();

        public static WebSocketRequest CreateRequest(string module, string action, OnResponse callback = null)
        {
            // The pool is a stack, so the most recently disposed request is the first one reused.
            WebSocketRequest request = _pool.Count > 0 ? _pool.Pop() : new WebSocketRequest();
            request.module = module;
            request.action = action;
            if (callback != null)
            {
                request.OnResponse += callback;
            }
            return request;
        }

        public static void Clear()
        {
            _pool.Clear();
        }

        protected override void OnInit()
        {
            base.OnInit();
            _type = ProtocolType.WebSocket;
        }

        public void Dispose()
        {
            ClearCallback();
            InitCommonParams();
            Status = HTTPRequestStatus.Ready;
            _currentRetryCount = 0;
            _currentRestartCount = 0;
            SendTime = 0;
            ShowActivityIndicator = false;
            UseFloatConfirm = false;
            SetUserIdAsParam = false;
            IndicatorType = ActivityIndicatorType.Always;
            PopupType = ErrorPopupType.Restart;
            WaitResponse = true;
            RetryCount = 1;
            RestartCount = 1;
            TimeOut = 15;
            userData = null;
            // The push comes last, after every field is reset, so the next CreateRequest gets
            // these defaults with only module, action and callback changed.
            _pool.Push(this);
        }
    }
}
