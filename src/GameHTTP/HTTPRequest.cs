/*
 * Builds one server request as a parameter dictionary, serializes it to a JSON message with an MD5
 * key, and hands itself to the WebSocketManager singleton for sending. RequestStart fills in
 * module, action, an optional userId and a request time before queuing the request, and the sender
 * then reports back through RequestSuccess or RequestError. Errors are sorted by server code. An
 * overtime error is requeued while retries remain. Other errors show a popup whose restart
 * callback can requeue the request. Whenever the request stops retrying, the OnResponse
 * subscribers are invoked.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

namespace GameHTTP
{
    /// <summary>
    /// an HTTP Request
    /// </summary>
    /// 
    public class HTTPRequest
    {
        // request time
        public float SendTime;
        public bool ShowActivityIndicator;
        public bool UseFloatConfirm;

        /// <summary>
        /// When true, ConstructRequest adds the WebSocketManager's user id as "userId", and leaves
        /// it out if that id is null or empty.
        /// </summary>
        public bool SetUserIdAsParam;

        public ActivityIndicatorType IndicatorType = ActivityIndicatorType.Always;
        public float IndicatorDelay = 0.5f;

        public ErrorPopupType PopupType = ErrorPopupType.Restart;


        public bool WaitResponse = true;

        /// <summary>
        /// Number of silent requeues allowed after overtime errors; with 1, the first overtime
        /// retries and the second shows the error popup.
        /// </summary>
        public int RetryCount = 1;
        /// <summary>
        /// Compared with _currentRestartCount in RequestRestart; with 1, the very first restart
        /// switches later popups from Restart to Reload.
        /// </summary>
        public int RestartCount = 1;

        //超时时间
        public float TimeOut = 15;



        // use for response
        public string module;
        public string action;
        protected int _currentRetryCount = 0;
        protected int _currentRestartCount = 0;

        protected ProtocolType _type;
        protected HTTPRequestStatus _status = HTTPRequestStatus.Ready;

        private Dictionary<string, object> _params;
        private string _md5key;
        private string _message;



        public string url = CommonConfig.ServerUrl;

        public object userData;

        public HTTPRequest(string module, string action, OnResponse callback)
        {
            this.module = module;
            this.action = action;

            if (callback != null)
            {
                OnResponse += callback;
            }

            OnInit();
        }

        public HTTPRequest()
        {
            OnInit();
        }





        public event OnResponse OnResponse;

        ~HTTPRequest()
        {

            OnResponse = null;
        }

        /// <summary>
        /// Called from both constructors, so an override runs before any derived constructor body;
        /// it must create _params before calling InitCommonParams, which clears and fills it.
        /// </summary>
        protected virtual void OnInit()
        {
            _params = new Dictionary<string, object>();
            InitCommonParams();

            _type = ProtocolType.HTTP;
        }

        protected void InitCommonParams()
        {
            // Clearing first keeps Add from throwing on the duplicate "appVer" and "system" keys
            // if this runs again.
            _params.Clear();

            string version = Application.version;

            _params.Add("appVer", version);
            _params.Add("system", CommonConfig.Device);
        }

        protected void ClearCallback()
        {
            OnResponse = null;
        }

        public string Md5key
        {
            get { return _md5key; }
        }

        public string Message
        {
            get { return _message; }
        }

        public ProtocolType Type
        {
            get { return _type; }
        }

        public HTTPRequestStatus Status
        {
            get
            {
                return this._status;
            }

            set
            {
                if (_status == value)
                {
                    return;
                }

                _status = value;
            }
        }

        public Dictionary<string, object> Params
        {
            get
            {
                return _params;
            }
        }

        /// <summary>
        /// set content of request
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        public void SetParams(string key, object value)
        {
            // A null key or value is ignored rather than stored; an existing key is overwritten.
            if (key == null || value == null)
            {
                return;
            }

            _params[key] = value;
        }

        /// <summary>
        /// how to construct a Request
        /// 
        /// </summary>
        /// 
        private void ConstructRequest()
        {
            // Module and action are copied in only when the request starts, so changes made to
            // them after construction are still sent.
            _params["mod"] = module;
            _params["act"] = action;

            if (SetUserIdAsParam)
            {
                string userId = SingletonData<WebSocketManager>.Instance.GetUserId();

                if (!String.IsNullOrEmpty(userId))
                {
                    _params["userId"] = userId;
                }
            }
            ConstructRequestTime();
        }

        private void ConstructRequestTime()
        {
            // The timestamp string is parsed so that it serializes as a number; double.Parse
            // throws if the string is not numeric.
            double time = double.Parse(Common.DateTimeToGreenwichTimestamp(DateTime.UtcNow, NTPManger.UnixDateTime));
            _params["requestTime"] = time;

            // Message and Md5key cover the whole dictionary, so both change whenever requestTime
            // does; RequestTry does not rebuild them, so a retry resends the same message and key.
            _message = JsonParse.SerializeObject(_params);

            _md5key = StringConvert.MD5(_message);
        }

        /// <summary>
        /// send the request, at the start time of the request
        /// </summary>
        /// 
        public void RequestStart()
        {
            ConstructRequest();
            // Only the retry budget is reset here; the restart count keeps growing across restarts
            // of the same object.
            _currentRetryCount = 0;

            Status = HTTPRequestStatus.Start;
            SingletonData<WebSocketManager>.Instance.AddRequest(this);
        }

        /// <summary>
        /// when earn the response from server
        /// </summary>
        public virtual void RequestSuccess(HTTPMessage message)
        {
            Status = HTTPRequestStatus.Success;
            HandleResponse(message);
        }

        /// <summary>
        /// when error catched
        /// </summary>
        public virtual void RequestError(HTTPMessage message)
        {
            Status = HTTPRequestStatus.Fail;
            HandleError(message);
        }

        /// <summary>
        /// Handles the response. can be overrided
        /// </summary>
        /// <param name="message">Message.</param>
        public virtual void HandleResponse(HTTPMessage message)
        {
            if (OnResponse != null)
            {
                OnResponse(this, message);
            }
        }

        private void RequestTry()
        {
            // Guard for callers that did not check the budget; HandleError already checks it
            // before calling.
            if (_currentRetryCount >= RetryCount)
            {
                return;
            }
            else
            {
                _currentRetryCount++;
                Status = HTTPRequestStatus.Retry;
                SingletonData<WebSocketManager>.Instance.AddRequest(this);
            }
        }

        private void RequestRestart(ServerErrorCode errorCode)
        {
            // Restarts after an overtime error keep the old requestTime, message and MD5 key,
            // while every other error code gets a fresh timestamp.
            if (errorCode != ServerErrorCode.REQUEST_OVERTIME)
            {
                //修改请求时间
                ConstructRequestTime();
            }

            _currentRestartCount++;

            if (_currentRestartCount >= RestartCount)
            {
                PopupType = ErrorPopupType.Reload;
                IndicatorType = ActivityIndicatorType.Always;
            }

            // Resetting retries lets the restarted request retry silently on overtime again.
            _currentRetryCount = 0;

            Status = HTTPRequestStatus.Start;
            SingletonData<WebSocketManager>.Instance.AddRequest(this);
        }

        /// <summary>
        /// Handles the error.
        /// </summary>
        /// <param name="message">Message.</param>
        private void HandleError(HTTPMessage message)
        {
            ServerErrorCode code = message.ErrorCode;
            // These three codes never retry; each one shows its own window where needed and then
            // notifies subscribers.
            if (code == ServerErrorCode.REQUEST_CLEAN_ONRELOAD)
            {
                HandleResponse(message);
            }
            else if (code == ServerErrorCode.ERROR_APP_VERSION)
            {
                ShowNewAppVersionWindow();
                HandleResponse(message);
            }
            else if (code == ServerErrorCode.SERVER_MAINTENANCE)
            {
                ShowMaintanceWindow(message.RestoreTime);
                HandleResponse(message);
            }
            else
            {
                // Only an overtime error with retries left is requeued without notifying
                // OnResponse; every other case shows the error popup and then passes the message
                // to the subscribers.
                bool overtime = (code == ServerErrorCode.REQUEST_OVERTIME);
                bool onRetry = (_currentRetryCount < RetryCount);

                if (overtime && onRetry)
                {
                    RequestTry();
                }
                else
                {
                    ShowErrorWindow(message.ErrorCode, this.PopupType);
                    HandleResponse(message);
                }
            }
        }

        public void ShowErrorWindow(ServerErrorCode errorCode, ErrorPopupType popupType)
        {
            string debugInfo = string.Empty;
            // Module and action names are shown in the popup only outside production.
            if (!CommonConfig.IsProduction())
            {
                debugInfo = string.Format("error:[{0}.{1}]", module, action);
            }
            // RequestRestart is passed as the popup's restart callback, so the error window can
            // requeue this same request with its restart count advanced.
            SingletonData<WebSocketManager>.Instance.WebSocketResponseError(debugInfo, errorCode, popupType, UseFloatConfirm,
                new OnRestart(RequestRestart));
        }

        public void ShowNewAppVersionWindow()
        {
            SingletonData<WebSocketManager>.Instance.WebSocketNewAppVersion();
        }

        public void ShowMaintanceWindow(int restoreTime)
        {
            SingletonData<WebSocketManager>.Instance.WebSocketMaintance(restoreTime);
        }
    }
}
