/*
 * Runs one WebSocket connection plus plain HTTP POSTs, matching replies to pending requests by
 * each request's Md5key and reporting success, error, timeout or clean-up through the request's
 * own RequestSuccess or RequestError. Connection state advances through status: WebSocketOpen sets
 * Open, the socket's open event sets Opened, CheckToken sends the token and sets CheckToken, and a
 * successful reply sets Establish, which starts the heartbeat timer and flushes queued requests.
 * Socket closes and errors, failed heartbeats, failed token checks and server reconnect flags all
 * call WebSocketDelayReconnect, which closes and reopens after a one-second timer. A shared
 * counter decides whether the NetworkLoading notification shows the waiting overlay.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using BestHTTP.WebSocket;
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine.SceneManagement;

namespace GameHTTP
{
	/// <summary>
	/// Singleton through SingletonData; the queues and canned messages are created in OnInit, so
	/// they are null until that override has run.
	/// </summary>
	public class WebSocketManager : SingletonData <WebSocketManager>
	{
		#region  const
		// WebSocket Module
		public const string WebSocketModuleCheckToken = "CheckToken";
		/// <summary>
		/// Module names sent as a request's module; CanSend lets only CheckToken and
		/// ResponseMessage through while the token is being checked.
		/// </summary>
		public const string WebSocketModuleHeartBeat = "HeartBeat";
		public const string WebSocketModuleResponseMessage = "ResponseMessage";
		// Action
		public const string WebSocketActionAccess = "access";
		#endregion
		#region  WebSocket Parameters
		/// <summary>
		/// Seconds between scans of _requestQueue for overdue requests; the scan timer repeats
		/// while the socket is open.
		/// </summary>
		private float _webSocketCheckTimeOutInterval = 1f;
		/// <summary>
		/// Delay in seconds before a scheduled reconnect runs.
		/// </summary>
		private float _webSocketReconnectTime = 1f;
		private float _webSocketHeratBeatTime = 50f;
		private float _webSocketHeratBeatTimeOut = 12f;
		/// <summary>
		/// Timeout in seconds applied to the socket's underlying connection request.
		/// </summary>
		private float _webSocketSendMessageTimeOut = 15f;
		/// <summary>
		/// Connection attempts allowed in SceneName.EduScene before ConnectFailEvent fires instead
		/// of opening; counted in _currentConnectCount and reset by Establish or Clean.
		/// </summary>
		private int _connectCount = 2;
		#endregion
		#region  Params
		private WebSocket _webSocket;

		private WebSocketStatus _status = WebSocketStatus.None;

		private string _socketToken;

		/// <summary>
		/// Number of outstanding reasons to show the waiting overlay; the overlay is shown while
		/// this is above zero.
		/// </summary>
		private int _showActivityIndicatorCount = 0;
		private bool _showActivityIndicator = false;

		/// <summary>
		/// Pending requests keyed by Md5key; a key already present makes a new request with the
		/// same key be dropped.
		/// </summary>
		private Dictionary<string, HTTPRequest> _httpRequestQueue;
		private Dictionary<string, WebSocketRequest> _requestQueue;
		/// <summary>
		/// Scratch dictionary WebSocketCheckTimeOut enumerates so _requestQueue can change during
		/// the scan; emptied at the end of each scan.
		/// </summary>
		private Dictionary<string, WebSocketRequest> _enumerableRequestQueue;

		/// <summary>
		/// Canned replies: the HTTP ones hold ret and errMsg directly, the socket ones hold
		/// requestDataMd5, overwritten before each use, and message as a JSON string, the same
		/// shape a server reply carries.
		/// </summary>
		private Dictionary<string, object> _httpTimeOutMessage;
		private Dictionary<string, object> _timeOutMessage;
		private Dictionary<string, object> _httpCleanMessage;
		private Dictionary<string, object> _cleanMessage;

		private int _currentConnectCount = 0;
		/// <summary>
		/// Set while a reconnect timer is pending so repeated failure events schedule only one;
		/// cleared by WebSocketOpen.
		/// </summary>
		private bool _reconnect = false;
		/// <summary>
		/// True while the reconnect overlay holds one unit of _showActivityIndicatorCount.
		/// </summary>
		private bool _showReconnectActivityIndicator = false;
		#endregion
		#region  Callback
		public event OnGetUserId GetUserIdEvent;
		public event OnGetToken GetTokenEvent;
		public event OnResponseError ResponseErrorEvent;
		public event OnNewAppVersion NewAppVersionEvent;
		public event OnMaintance MaintanceEvent;
		public event OnConnectFail ConnectFailEvent;
		public event OnForceOffline ForceOfflineEvent;
		public event OnDispatchMessage DispatchMessageEvent;
		#endregion

		protected bool showReconnectActivityIndicator
		{
			get
			{
				return _showReconnectActivityIndicator;
			}
			set
			{
				// Changing only on a real transition keeps the count moving by exactly one per
				// show and hide, so repeated assignments do not drift it.
				if (_showReconnectActivityIndicator == value)
				{
					return;
				}
				_showReconnectActivityIndicator = value;
				if (_showReconnectActivityIndicator)
				{
					SetActivityIndicatorCount(_showActivityIndicatorCount + 1);
				}
				else
				{
					SetActivityIndicatorCount(_showActivityIndicatorCount - 1);
				}
			}
		}

		protected WebSocketStatus status
		{
			get
			{
				return _status;
			}
			set
			{
				_status = value;
				// Entering Open in EduScene shows the reconnect overlay and only reaching
				// Establish clears it, so it stays up through Opened, CheckToken and failed
				// attempts.
				if (_status == WebSocketStatus.Open)
				{
					if (SceneManager.GetActiveScene().buildIndex == (int)SceneName.EduScene)
					{
						showReconnectActivityIndicator = true;
					}
				}
				else if (_status == WebSocketStatus.Establish)
				{
					showReconnectActivityIndicator = false;
				}
			}
		}

		/// <summary>
		/// Runs at garbage collection: detaches three of the event lists, closes any live socket
		/// and stops the three timers.
		/// </summary>
		~WebSocketManager()
		{
			ResponseErrorEvent = null;
			NewAppVersionEvent = null;
			MaintanceEvent = null;
			if (_webSocket != null)
			{
				_webSocket.Close();
			}
			Timers.inst.Remove(WebSocketReconnect);
			Timers.inst.Remove(WebSocketCheckTimeOut);
			Timers.inst.Remove(WebSocketHeartBeat);
		}

		protected override void OnInit()
		{
			// If true the WWW class will be tried first, and if it fails(by setting the HTTPRequest's UseAlternateSSL to true), then the UnityWebRequest will be used.
			// If false(which is the default value) then the UnityWebRequest will be tried first, and if it fails(by setting  the HTTPRequest's UseAlternateSSL to true), then the WWW class will be used.
			HTTPManager.UseAlternateSSLDefaultValue = false;	//两套请求框架, WWW & UnityWebRequest, 这里设置为优先使用 UnityWebRequest.
			HTTPManager.MaxConnectionPerServer = 10;

			_webSocket = null;
			status = WebSocketStatus.None;

			_httpRequestQueue = new Dictionary<string, HTTPRequest>();
			_requestQueue = new Dictionary<string, WebSocketRequest>();
			_enumerableRequestQueue = new Dictionary<string, WebSocketRequest>();
			_httpTimeOutMessage = new Dictionary<string, object>();
			_httpTimeOutMessage["ret"] = ObjectConvert.toInt(ServerErrorCode.REQUEST_OVERTIME);
			_httpTimeOutMessage["errMsg"] = "Request Over Time";
			_timeOutMessage = new Dictionary<string, object>();
			_timeOutMessage["requestDataMd5"] = string.Empty;
			var messageContent = new Dictionary<string, object>();
			messageContent["ret"] = ObjectConvert.toInt(ServerErrorCode.REQUEST_OVERTIME);
			messageContent["errMsg"] = "Request Over Time";
            // The socket form nests ret and errMsg as a JSON string under message, the dictionary
            // ReceiveSocketMessage hands to WebSocketMessage.CreateResponse.
            _timeOutMessage["message"] = JsonParse.SerializeObject(messageContent);
			_httpCleanMessage = new Dictionary<string, object>();
			_httpCleanMessage["ret"] = ObjectConvert.toInt(ServerErrorCode.REQUEST_CLEAN_ONRELOAD);
			_httpCleanMessage["errMsg"] = "Request Clean OnReload";
			_cleanMessage = new Dictionary<string, object>();
			_cleanMessage["requestDataMd5"] = string.Empty;
			var cleanMessageContent = new Dictionary<string, object>();
			cleanMessageContent["ret"] = ObjectConvert.toInt(ServerErrorCode.REQUEST_CLEAN_ONRELOAD);
			cleanMessageContent["errMsg"] = "Request Clean OnReload";
            _cleanMessage["message"] = JsonParse.SerializeObject(cleanMessageContent);
		}

		#region  Public method
		public void Open()
		{
			WebSocketOpen();
		}

		public void CheckToken(string socketToken)
		{
			// The token is stored even when status forbids sending it now; it is sent only in
			// Opened or GetToken.
			_socketToken = socketToken;
			if (status != WebSocketStatus.Opened && status != WebSocketStatus.GetToken)
			{
				return;
			}
			WebSocketCheckToken();
		}

		public void HeartBeat()
		{
			WebSocketHeartBeat();
		}

		/// <summary>
		/// Each socket or HTTP request already Sent gets the REQUEST_CLEAN_ONRELOAD error through
		/// the normal receive path so its callback runs; requests not yet sent are dropped without
		/// a callback; then the overlay is reset and the socket closed.
		/// </summary>
		public void Clean()
		{
			_currentConnectCount = 0;
			_socketToken = null;
			// Iterates DictionaryConvert.copy rather than _requestQueue itself because
			// ReceiveSocketMessage removes entries from _requestQueue, and a Dictionary cannot
			// change while it is being enumerated.
			foreach (KeyValuePair<string, WebSocketRequest> item in DictionaryConvert.copy(_requestQueue))
			{
				WebSocketRequest request = item.Value;
				if (request.Status != HTTPRequestStatus.Sent)
				{
					continue;
				}
				_cleanMessage["requestDataMd5"] = item.Key;
				ReceiveSocketMessage(_cleanMessage);
			}
			_requestQueue.Clear();
			foreach (KeyValuePair<string, HTTPRequest> item in DictionaryConvert.copy(_httpRequestQueue))
			{
				HTTPRequest request = item.Value;
				if (request.Status != HTTPRequestStatus.Sent)
				{
					continue;
				}
				ReceiveHTTPMessage(item.Key, _httpCleanMessage);
			}
			_httpRequestQueue.Clear();
			showReconnectActivityIndicator = false;
			// Forces zero even if cleared requests still held indicator units, since those
			// requests are gone and could never decrement.
			SetActivityIndicatorCount(0);
			WebSocketClose();
		}
		#endregion

		internal bool CanSend(WebSocketRequest request)
		{
			// Only requests not yet sent qualify; a Sent request is rejected, which is why the
			// flush in WebSocketEstablish skips requests already awaiting replies.
			if (request.Status != HTTPRequestStatus.Start && request.Status != HTTPRequestStatus.Retry)
			{
				return false;
			}
			// While the token is being checked only the token request and push acknowledgements
			// may go out; everything else waits for Establish, and in Open, Opened, GetToken or
			// Close nothing is sent.
			if (status == WebSocketStatus.CheckToken)
			{
				if (request.module.Equals(WebSocketModuleCheckToken) || request.module.Equals(WebSocketModuleResponseMessage))
				{
					return true;
				}
				return false;
			}
			if (status == WebSocketStatus.Establish)
			{
				return true;
			}
			return false;
		}

		internal float GetCurrentTime()
		{
			// Unscaled time, so a paused or slowed Time.timeScale does not stretch send timestamps
			// or timeouts.
			return UnityEngine.Time.unscaledTime;
		}

		/// <summary>
		/// 设置 ActivityIndicator 显示次数
		/// </summary>
		internal void SetActivityIndicatorCount(int count)
		{
			if (_showActivityIndicatorCount == count)
			{
				return;
			}
			_showActivityIndicatorCount = count;
			// Example: two requests showing the overlay give a count of 2; hiding one leaves 1 and
			// the overlay stays; only reaching 0 posts false.
			SetShowActivityIndicator(_showActivityIndicatorCount > 0);
		}

		internal void SetShowActivityIndicator(bool show)
		{
			if (_showActivityIndicator == show)
			{
				return;
			}
			_showActivityIndicator = show;
			if (_showActivityIndicator)
			{
				// NetworkLoading carries the show flag as a bool and is posted only when
				// _showActivityIndicator changes.
				NotificationCenter.Default.Post("NetworkLoading", null, true);
			}
			else
			{
				NotificationCenter.Default.Post("NetworkLoading", null, false);
			}
		}

		private void WebSocketOpen()
		{
			// Only a fresh or closed manager may open, so calling Open while connecting or
			// established does nothing.
			if (status != WebSocketStatus.None && status != WebSocketStatus.Close)
			{
				return;
			}
			// Example: with _connectCount 2, two opens that never reach Establish leave the
			// counter at 2, and the third attempt in EduScene raises ConnectFailEvent and returns
			// with status still Close. Outside EduScene there is no limit.
			if (SceneManager.GetActiveScene().buildIndex == (int)SceneName.EduScene && _currentConnectCount >= _connectCount)
			{
				WebSocketConnectFail();
				return;
			}
            Uri uri =new Uri(CommonConfig.WebSocketUrl);
            _webSocket = new WebSocket(uri);
			_webSocket.InternalRequest.Timeout = TimeSpan.FromSeconds(_webSocketSendMessageTimeOut);
			// The library's own pings are off; liveness is tested by the HeartBeat module request
			// instead.
			_webSocket.StartPingThread = false;
			_webSocket.OnOpen += OnWebSocketOpen;
			_webSocket.OnMessage += OnWebSocketMessage;
			_webSocket.OnBinary += OnWebSocketBinary;
			_webSocket.OnClosed += OnWebSocketClosed;
			_webSocket.OnError += OnWebSocketError;
			_webSocket.OnErrorDesc += OnWebSocketErrorDesc;
			_webSocket.Open();

			// Status becomes Open as soon as Open() is called, before the socket's open event
			// arrives.
			status = WebSocketStatus.Open;

			// Clearing _reconnect here lets the next failure schedule a new reconnect.
			_reconnect = false;
			_currentConnectCount++;
			Common.Log("WebSocket Start");
		}

		public void WebSocketDelayReconnect()
		{
			// Further triggers, such as a close and an error from the same failure, are ignored
			// until WebSocketOpen runs.
			if (_reconnect)
			{
				return;
			}
            UnityEngine.Debug.LogWarning("WebSocket Delay Reconnect");
			Timers.inst.Remove(WebSocketReconnect);
			// Repeat count 1 fires the reconnect once; removing first keeps at most one reconnect
			// timer pending.
			Timers.inst.Add(_webSocketReconnectTime, 1, WebSocketReconnect);
			_reconnect = true;
		}

		//断线重连
		private void WebSocketReconnect(object param)
		{
			// Closing first sets status to Close, which is what lets WebSocketOpen pass its guard.
			WebSocketClose();
			WebSocketOpen();
		}

		private void WebSocketOpened()
		{
			if (status != WebSocketStatus.Open)
			{
				return;
			}
			// Repeat count 0 keeps the timeout scan running every second until WebSocketClose
			// removes it.
			Timers.inst.Add(_webSocketCheckTimeOutInterval, 0, WebSocketCheckTimeOut);
			status = WebSocketStatus.Opened;
			NotificationCenter.Default.Post("Opened");
		}

		private void WebSocketClose()
		{
			if (status == WebSocketStatus.None)
			{
				return;
			}
			if (status == WebSocketStatus.Close)
			{
				return;
			}
			if (_webSocket != null)
			{
				_webSocket.Close();
				// Handlers are detached so events raised later by the discarded socket cannot
				// schedule reconnects for a connection already replaced.
				_webSocket.OnOpen -= OnWebSocketOpen;
				_webSocket.OnMessage -= OnWebSocketMessage;
				_webSocket.OnBinary -= OnWebSocketBinary;
				_webSocket.OnClosed -= OnWebSocketClosed;
				_webSocket.OnError -= OnWebSocketError;
				_webSocket.OnErrorDesc -= OnWebSocketErrorDesc;
				_webSocket = null;
			}

			// These timers belong to a live connection and are added again by WebSocketOpened and
			// WebSocketEstablish.
			Timers.inst.Remove(WebSocketHeartBeat);
			Timers.inst.Remove(WebSocketCheckTimeOut);
			status = WebSocketStatus.Close;
			UnityEngine.Debug.Log("WebSocket Closed");
		}

		private void WebSocketEstablish()
		{
			if (status != WebSocketStatus.CheckToken)
			{
				return;
			}

			// Repeat count 0 sends a heartbeat every 50 seconds until WebSocketClose removes the
			// timer.
			Timers.inst.Add(_webSocketHeratBeatTime, 0, WebSocketHeartBeat);

            UnityEngine.Debug.Log("WebSocket Establish!");
			// A successful token check resets the attempt limit.
			_currentConnectCount = 0;
			status = WebSocketStatus.Establish;

			// Requests queued while not established stayed in _requestQueue with Start or Retry
			// status and are sent now; requests already Sent fail CanSend and keep waiting for
			// their reply.
			foreach (KeyValuePair<string, WebSocketRequest> item in DictionaryConvert.copy(_requestQueue))
			{
				WebSocketRequest request = item.Value;
				SendSocketMessage(request);
			}
			NotificationCenter.Default.Post("Establish");
		}

		private void WebSocketCheckToken()
		{
			if (status != WebSocketStatus.Opened && status != WebSocketStatus.GetToken)
			{
				return;
			}
			Common.Log("WebSocket CheckToken!");
			status = WebSocketStatus.CheckToken;
			// No popup or indicator and RetryCount 1; the reply goes to OnWebSocketCheckToken.
			WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleCheckToken, WebSocketActionAccess, OnWebSocketCheckToken);
			request.PopupType = ErrorPopupType.None;
			request.IndicatorType = ActivityIndicatorType.None;
			request.RetryCount = 1;
			request.SetParams("socketToken", _socketToken);
			request.RequestStart();
		}

		/// <summary>
		/// Reached when the server rejects the token; raises GetTokenEvent, and a token passed back
		/// through CheckToken is accepted in this GetToken state.
		/// </summary>
		private void WebSocketGetToken()
		{
			if (status != WebSocketStatus.Opened && status != WebSocketStatus.CheckToken)
			{
				return;
			}
			status = WebSocketStatus.GetToken;
			Common.Log("WebSocket GetToken!");
			if (GetTokenEvent != null)
			{
				GetTokenEvent();
			}
		}

		/// <summary>
		/// Stores the token from a successful reply, then schedules a reconnect whether or not the
		/// call succeeded.
		/// </summary>
		private void GetSocketTokenHandler(HTTPRequest request, HTTPMessage response)
		{
			if (response.ErrorCode == ServerErrorCode.SUCCESS)
			{
				Dictionary<string, object> userData = ObjectConvert.toDictionary(response.Data);
				_socketToken = DictionaryConvert.stringValue(userData, "socketToken");
			}
			//重连
			WebSocketDelayReconnect();
		}

		/// <summary>
		/// 每隔_webSocketHeratBeatTime:50秒发送心跳包, 超过_webSocketHeratBeatTimeOut:12秒未收到响应视为超时
		/// </summary>
		private void WebSocketHeartBeat(object param = null)
		{
			if (status != WebSocketStatus.Establish)
			{
				return;
			}

			// No retry and a 12 second TimeOut; if no reply arrives, WebSocketCheckTimeOut
			// delivers REQUEST_OVERTIME for it through ReceiveSocketMessage.
			WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleHeartBeat, WebSocketActionAccess, OnWebSocketHeartBeat);
			request.PopupType = ErrorPopupType.None;
			request.IndicatorType = ActivityIndicatorType.None;
			request.RetryCount = 0;
			request.TimeOut = _webSocketHeratBeatTimeOut;
			request.RequestStart();
            Common.Log("WebSocket HeartBeat!");
		}

		/// <summary>
		/// Acknowledges a server push that carried an answer value by sending it back under the
		/// ResponseMessage module; WaitResponse false makes SendSocketMessage drop it from the
		/// queue right after sending.
		/// </summary>
		private void WebSocketAnswer(string answer)
		{
			if (string.IsNullOrEmpty(answer))
			{
				return;
			}
			Common.Log("WebSocket Answer:" + answer);
			WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleResponseMessage, WebSocketActionAccess);
			request.SetParams("answer", answer);
			request.WaitResponse = false;
			request.RequestStart();
		}

		private void WebSocketDispatchMessage(WebSocketMessage wsMsg)
		{
			// Pushes carrying an error are logged and not dispatched; only
			// RESET_USER_SOCKET_CONNECTION has an extra effect, raising ForceOfflineEvent.
			if (wsMsg.ErrorCode != ServerErrorCode.SUCCESS)
			{
				UnityEngine.Debug.LogWarning("WebSocket receive errMsg from server push");
                if (wsMsg.ErrorCode == ServerErrorCode.RESET_USER_SOCKET_CONNECTION)
                {
                    WebSocketForceOffline();
                }
				return;
			}
			if (DispatchMessageEvent != null)
			{
				DispatchMessageEvent(wsMsg);
			}
		}

		public void WebSocketResponseError(string title, ServerErrorCode errorCode, ErrorPopupType popupType, bool useFloatConfirm, OnRestart action)
		{
			if (ResponseErrorEvent != null)
			{
				ResponseErrorEvent(title, errorCode, popupType, useFloatConfirm, action);
			}
		}

		public void WebSocketNewAppVersion()
		{
			if (NewAppVersionEvent != null)
			{
				NewAppVersionEvent();
			}
		}

		public void WebSocketMaintance(int restoreTime)
		{
			if (MaintanceEvent != null)
			{
				MaintanceEvent(restoreTime);
			}
		}

		private void WebSocketConnectFail()
		{
			if (ConnectFailEvent != null)
			{
				ConnectFailEvent();
			}
		}

		private void WebSocketForceOffline()
		{
			if (ForceOfflineEvent != null)
			{
				ForceOfflineEvent();
			}
		}

		/// <summary>
		/// Returns an empty string when no handler is subscribed.
		/// </summary>
		public string GetUserId()
		{
			if (GetUserIdEvent != null)
			{
				return GetUserIdEvent();
			}
			return string.Empty;
		}

		private void WebSocketCheckTimeOut(object param)
		{
			if (_requestQueue.Count == 0)
			{
				return;
			}
			// The loop walks _enumerableRequestQueue because ReceiveSocketMessage removes
			// timed-out entries from _requestQueue inside it.
			DictionaryConvert.addEntriesFromDictionary(_enumerableRequestQueue, _requestQueue);
			float currentTime = GetCurrentTime();
			foreach (KeyValuePair<string, WebSocketRequest> item in _enumerableRequestQueue)
			{
				WebSocketRequest request = item.Value;
				if (request.Status != HTTPRequestStatus.Sent)
				{
					continue;
				}
				// Example: SendTime 100, IndicatorDelay 2, TimeOut 15: the scan at or after 102
				// shows the delayed overlay and the scan at or after 115 delivers the canned
				// REQUEST_OVERTIME reply; with one-second scans either can land up to a second
				// late. Requests not yet Sent never time out here.
				if (!request.ShowActivityIndicator && currentTime >= request.SendTime + request.IndicatorDelay)
				{
					DelayShowActivityIndicator(request);
				}
				if (currentTime >= request.SendTime + request.TimeOut)
				{
					_timeOutMessage["requestDataMd5"] = item.Key;
					ReceiveSocketMessage(_timeOutMessage);
				}
			}
			_enumerableRequestQueue.Clear();
		}

		private void OnWebSocketOpen(WebSocket webSocket)
		{
			UnityEngine.Debug.Log("WebSocket Opened!");
			WebSocketOpened();
		}

		private void OnWebSocketMessage(WebSocket webSocket, string message)
		{
			UnityEngine.Debug.Log("Text received from server:" + message);
			Dictionary<string, object> dict = JsonParse.DeserializeObject<Dictionary<string, object>>(message);
			if (dict == null)
			{
				UnityEngine.Debug.LogWarning("Not valid json message:" + message);
				return;
			}

            // A positive time field updates the server clock whatever kind of message it arrives
            // in.
            int time = DictionaryConvert.intValue(dict, "time", 0);
            if(time > 0)
            {
                NTPManger.Instance.ServerTime = time;
            }
			string requestDataMd5 = DictionaryConvert.stringValue(dict, "requestDataMd5");
			// An empty requestDataMd5 marks a server push rather than a reply to a queued request.
			if (string.IsNullOrEmpty(requestDataMd5))
			{
				WebSocketMessage wsMsg = WebSocketMessage.CreateResponse(dict);

				if (wsMsg.ErrorCode != ServerErrorCode.SUCCESS)
				{
					UnityEngine.Debug.LogWarning("Websocket message received from server: " + message);
				}
				else
				{
					UnityEngine.Debug.Log("Websocket message received from server: " + message);
				}
				WebSocketDispatchMessage(wsMsg);
				wsMsg.Dispose();

				string answer = DictionaryConvert.stringValue(dict, "answer");
				WebSocketAnswer(answer);
			}
			else
			{
				ReceiveSocketMessage(dict);
			}

			// Checked after both paths: if the nested message object sets reconnect, a reconnect
			// is scheduled unless a new token is being fetched.
			var _message = DictionaryConvert.dictionaryValue(dict, "message");
			bool reconnect = DictionaryConvert.boolValue(_message, "reconnect");
			if (status != WebSocketStatus.GetToken && reconnect)
			{
				WebSocketDelayReconnect();
			}
		}

		private void OnWebSocketBinary(WebSocket webSocket, byte[] message)
		{
			Common.Log("Binary Message received from server. Length: " + message.Length);
		}

		private void OnWebSocketClosed(WebSocket webSocket, UInt16 code, string message)
		{
			UnityEngine.Debug.Log("WebSocket OnWebSocketClosed!");
			// A close event schedules a delayed reconnect.
			WebSocketDelayReconnect();
		}

		private void OnWebSocketError(WebSocket ws, System.Exception ex)
		{
			string errorMsg = string.Empty;
			// The status text is used only when no exception object is supplied.
			if (ws.InternalRequest.Response != null)
				errorMsg = string.Format("Status Code from Server: {0} and Message: {1}", ws.InternalRequest.Response.StatusCode, ws.InternalRequest.Response.Message);
			UnityEngine.Debug.LogWarning("An error occured: " + (ex != null ? ex.Message : ("Unknown: " + errorMsg)));
			WebSocketDelayReconnect();
		}

		private void OnWebSocketErrorDesc(WebSocket ws, string error)
		{
			UnityEngine.Debug.LogWarning("OnErrorDesc: " + error);
		}

		private void OnWebSocketCheckToken(HTTPRequest request, HTTPMessage response)
		{
			// The token is cleared whatever the reply, so each token check needs a fresh
			// CheckToken call.
			_socketToken = null;
			if (response.ErrorCode == ServerErrorCode.SUCCESS)
			{
				WebSocketEstablish();
			}
			else if (response.ErrorCode == ServerErrorCode.SOCKET_TOKEN_WRONG)
			{
				// A wrong token moves to GetToken instead of reconnecting, so a new token can be
				// checked on the same open socket.
				WebSocketGetToken();
			}
			else
			{
				WebSocketDelayReconnect();
			}
		}

		private void OnWebSocketHeartBeat(HTTPRequest request, HTTPMessage response)
		{
			// Any heartbeat error, including the timeout produced by the scan, schedules a
			// reconnect.
			if (response.ErrorCode !=  ServerErrorCode.SUCCESS)
			{
				WebSocketDelayReconnect();
			}
		}

		private void OnHTTPRequestFinished(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
		{
			// Tag carries the Md5key set in SendHTTPMessage, linking the library request back to
			// the queued request.
			string requestDataMd5 = ObjectConvert.toString(request.Tag);
			var content = new Dictionary<string, object>();
			// content stays empty unless the request finished with status 200; ReceiveHTTPMessage
			// reports empty content as REQUEST_OVERTIME, so a 404, a connection failure or a
			// library timeout all appear as overtime.
			if (request.State == HTTPRequestStates.Finished)
			{
				if (response.StatusCode == 200)
				{
					var message = response.DataAsText;
					UnityEngine.Debug.Log("Text received from server:" + message);
					var messageResult = JsonParse.DeserializeObject<Dictionary<string, object>>(message);
					if (messageResult == null)
					{
						// A 200 body that is not valid JSON is reported as MESSAGE_DECODE_FAIL
						// instead.
						content["ret"] = ObjectConvert.toInt(ServerErrorCode.MESSAGE_DECODE_FAIL);
						UnityEngine.Debug.LogWarning("Not valid json message:" + message);
					}
					else
					{
						content = messageResult;
					}
				}
			}
			if (response != null)
			{
				if (response.StatusCode == 500)
				{
					UnityEngine.Debug.LogWarningFormat("ReceiveHTTPMessage StatusCode:{0} Error:{1}", response.StatusCode, response.Message != null ? response.Message : string.Empty);
					UnityEngine.Debug.LogWarning(response.DataAsText != null ? response.DataAsText : string.Empty);
				}
			}
			if (request.Exception != null)
			{
				if (request.Exception.Message != null)
				{
					UnityEngine.Debug.LogWarning("ReceiveHTTPMessage Request Error:" + request.Exception.Message);
				}
			}
			ReceiveHTTPMessage(requestDataMd5, content);
		}

        internal void AddRequest(HTTPRequest request)
        {
            // Requests of any other Type are ignored.
            if(request.Type == ProtocolType.HTTP)
            {
                AddHTTPRequest(request);
            }          
            else if(request.Type == ProtocolType.WebSocket)
            {
                AddWebSocketRequest(request as WebSocketRequest);
            }   
        }

        #region HTTP Request
        private void AddHTTPRequest(HTTPRequest request)
        {
            HTTPRequest value;
            // A request whose Md5key is already pending is dropped with a warning and never sent,
            // so its callback does not run.
            if (_httpRequestQueue.TryGetValue(request.Md5key, out value))
            {
                UnityEngine.Debug.LogWarningFormat("Repeat request md5:{0} mod:{1}, act:{2}, cancel send!", request.Md5key, request.module, request.action);
                return;
            }
            _httpRequestQueue[request.Md5key] = request;

            // The indicator is raised before sending so an Always request shows the overlay
            // immediately.
            ShowActivityIndicator(request);

            SendHTTPMessage(request);
        }

        /// <summary>
        /// 立即显示等待界面
        /// </summary>
        private void ShowActivityIndicator(HTTPRequest request)
        {
            // Only the Always type is handled here; the Delay type is raised later by the timeout
            // scan, and the per-request flag stops one request from counting twice.
            if (!request.WaitResponse)
            {
                return;
            }
            if (request.ShowActivityIndicator)
            {
                return;
            }
            if (request.IndicatorType == ActivityIndicatorType.Always)
            {
                SetActivityIndicatorCount(_showActivityIndicatorCount + 1);
                request.ShowActivityIndicator = true;
            }
        }

        /// <summary>
        /// 超过指定时间后显示等待界面
        /// </summary>
        private void DelayShowActivityIndicator(HTTPRequest request)
        {
            if (!request.WaitResponse)
            {
                return;
            }
            if (request.ShowActivityIndicator)
            {
                return;
            }
            if (request.IndicatorType == ActivityIndicatorType.Delay)
            {
                SetActivityIndicatorCount(_showActivityIndicatorCount + 1);
                request.ShowActivityIndicator = true;
            }
        }

        /// <summary>
        /// 隐藏等待界面
        /// </summary>
        private void HideActivityIndicator(HTTPRequest request)
        {
            // Decrements only if this request added a unit, keeping the shared count balanced.
            if (!request.ShowActivityIndicator)
            {
                return;
            }
            SetActivityIndicatorCount(_showActivityIndicatorCount - 1);
            request.ShowActivityIndicator = false;
        }

        /// <summary>
        /// 發送HTTP請求
        /// </summary>
        private void SendHTTPMessage(HTTPRequest request)
        {
            if (request.Status != HTTPRequestStatus.Start && request.Status != HTTPRequestStatus.Retry)
            {
                UnityEngine.Debug.LogFormat("Can not send message, module:{0}, action:{1}, request.status:{2}", request.module, request.action, request.Status);
                return;
            }
            // Sent as a POST form: byte arrays become binary fields and any other value is sent as
            // its ToString text.
            BestHTTP.HTTPRequest textPost = new BestHTTP.HTTPRequest(new Uri(request.url), HTTPMethods.Post, OnHTTPRequestFinished);
            textPost.Tag = request.Md5key;
            textPost.Timeout = TimeSpan.FromSeconds(request.TimeOut);
            foreach (KeyValuePair<string, object> item in request.Params)
            {
                if (item.Value is byte[])
                {
                    textPost.AddBinaryData(item.Key, item.Value as byte[]);
                }
                else
                {
                    textPost.AddField(item.Key, item.Value.ToString());
                }
            }
            UnityEngine.Debug.Log("HTTPRequest : request.Params : " + JsonParse.SerializeObject(request.Params));
            textPost.Send();
            request.SendTime = GetCurrentTime();
            request.Status = HTTPRequestStatus.Sent;
            // Fire-and-forget requests leave the queue at once, so their replies are later logged
            // as not found and skipped.
            if (!request.WaitResponse)
            {
                _httpRequestQueue.Remove(request.Md5key);
            }
        }

        /// <summary>
        /// 接收HTTP通知訊息
        /// </summary>
        private void ReceiveHTTPMessage(string requestDataMd5, Dictionary<string, object> content)
        {
            if (string.IsNullOrEmpty(requestDataMd5))
            {
                return;
            }
            HTTPRequest request;
            if (!_httpRequestQueue.TryGetValue(requestDataMd5, out request))
            {
				UnityEngine.Debug.LogFormat("Can't find original http request by md5:{0}, skipped", requestDataMd5);
                return;
            }
            // Removing before the callbacks run lets a callback queue a request with the same
            // Md5key without it being dropped as a repeat.
            _httpRequestQueue.Remove(requestDataMd5);
            HideActivityIndicator(request);

            if (content.Count == 0)
            {
                content["ret"] = ObjectConvert.toInt(ServerErrorCode.REQUEST_OVERTIME);
                // Example: module Shop and action buy give the errMsg "[Shop.buy]:Request Over
                // Time".
                content["errMsg"] = "[" + request.module + "." + request.action + "]:Request Over Time";
            }
            HTTPMessage response = new HTTPMessage(content);
            response.Module = request.module;
            response.Action = request.action;
			UnityEngine.Debug.LogFormat("http response received from server:module:{0}, action:{1}, message:{2}", response.Module, response.Action, JsonParse.SerializeObject(response.Data));
            if (response.ErrorCode != ServerErrorCode.SUCCESS)  //如果回傳錯誤碼則直接在這裡處理
            {
                UnityEngine.Debug.LogWarning(string.Format("ret:{0}, Error:{1}", response.ErrorCode, response.ErrorMsg));
                request.RequestError(response);
            }
            else
            {
                request.RequestSuccess(response);
            }
        }
        #endregion
        
        #region WebSocket Request
        private void AddWebSocketRequest(WebSocketRequest request)
        {
            WebSocketRequest value;
            if (_requestQueue.TryGetValue(request.Md5key, out value))
            {
                UnityEngine.Debug.LogWarningFormat("Repeat request md5:{0} mod:{1}, act:{2}, cancel send!", request.Md5key, request.module, request.action);
                return;
            }
            _requestQueue[request.Md5key] = request;

            ShowActivityIndicator(request);

            SendSocketMessage(request);
        }

        /// <summary>
        /// 發送WebSocket請求
        /// </summary>
        private void SendSocketMessage(WebSocketRequest request)
        {
            // A refused request stays queued with its status unchanged, to be sent by the flush in
            // WebSocketEstablish.
            if (!CanSend(request))
            {
                UnityEngine.Debug.LogFormat("Can not send message, module:{0}, action:{1}, status:{2}", request.module, request.action, status);
                return;
            }
            // When the socket is not open the request likewise stays queued and unsent.
            bool sent = SendMessage(request.Message);
            if (!sent)
            {
				UnityEngine.Debug.Log("send message failed");                
                return;
            }
            request.SendTime = GetCurrentTime();
            request.Status = HTTPRequestStatus.Sent;
			UnityEngine.Debug.Log("Send Message:" + request.Message + " Md5:" + request.Md5key);

            // Fire-and-forget requests are removed and disposed right after sending.
            if (!request.WaitResponse)
            {
                _requestQueue.Remove(request.Md5key);
                request.Dispose();
            }
        }

        /// <summary>
        /// 接收WebSocket通知訊息
        /// </summary>
        private void ReceiveSocketMessage(Dictionary<string, object> dict)
        {
            string requestDataMd5 = DictionaryConvert.stringValue(dict, "requestDataMd5");
            WebSocketRequest request;
            // Unknown keys, including a late reply for a request already timed out or cleaned, are
            // logged and ignored.
            if (!_requestQueue.TryGetValue(requestDataMd5, out request))
            {
                UnityEngine.Debug.LogFormat("Can't find original request by md5:{0}, skipped", requestDataMd5);
                return;
            }
            _requestQueue.Remove(requestDataMd5);
            HideActivityIndicator(request);
            
            WebSocketMessage response = WebSocketMessage.CreateResponse(dict);
            response.Module = request.module;
            response.Action = request.action;
            UnityEngine.Debug.LogFormat("Websocket response received from server:module:{0}, action:{1}, message:{2}", response.Module, response.Action, JsonParse.SerializeObject(response.Data));
            if (response.ErrorCode != ServerErrorCode.SUCCESS)  //如果回傳錯誤碼則直接在這裡處理
            {
                UnityEngine.Debug.LogWarning(string.Format("ret:{0}, Error:{1}", response.ErrorCode, response.ErrorMsg));
                request.RequestError(response);
            }
            else
            {
                request.RequestSuccess(response);
            }
            // The response is disposed once the callbacks return, so callbacks should not keep a
            // reference to it.
            response.Dispose();
        }

        private bool SendMessage(string message)
        {
            // Returns false rather than throwing when there is no open socket, leaving the
            // caller's request unsent.
            if (_webSocket == null || !_webSocket.IsOpen)
            {
                UnityEngine.Debug.LogWarning("Error: Not to open the connection");
                return false;
            }
			UnityEngine.Debug.Log("Send NTPTime: " + NTPManger.Instance.time + " WebSocket Send: " + message);
            _webSocket.Send(message);
            return true;
        }
		#endregion
	}
}
