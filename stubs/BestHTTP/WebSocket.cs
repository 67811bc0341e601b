// Stand-in for BestHTTP's (Pro 1.x) WebSocket: a .NET ClientWebSocket whose events are raised on a later frame
// of the engine's loop.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP.WebSocket
{
	public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
	public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
	public delegate void OnWebSocketBinaryDelegate(WebSocket webSocket, byte[] data);
	public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, UInt16 code, string message);
	public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);
	public delegate void OnWebSocketErrorDescriptionDelegate(WebSocket webSocket, string reason);

	public class WebSocket
	{
		private readonly ClientWebSocket _socket = new ClientWebSocket();
		private Task _sending = Task.CompletedTask;

		public OnWebSocketOpenDelegate OnOpen;
		public OnWebSocketMessageDelegate OnMessage;
		public OnWebSocketBinaryDelegate OnBinary;
		public OnWebSocketClosedDelegate OnClosed;
		public OnWebSocketErrorDelegate OnError;
		public OnWebSocketErrorDescriptionDelegate OnErrorDesc;

		public WebSocket(Uri uri)
		{
			InternalRequest = new HTTPRequest(uri, HTTPMethods.Get, null);
			_socket.Options.CollectHttpResponseDetails = true;
		}

		// The opening handshake: its Timeout, and its Response once the server answered.
		public HTTPRequest InternalRequest { get; private set; }
		/// <summary>
		/// This value is stored but never read, so no pings are sent here; with it set, BestHTTP
		/// sends pings on a timer.
		/// </summary>
		public bool StartPingThread { get; set; }
		public bool IsOpen { get { return _socket.State == WebSocketState.Open; } }

		public void Open()
		{
			Task.Run(Receive);
		}

		public void Send(string message)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(message);
			lock (_socket)
				_sending = _sending.ContinueWith(_ => _socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None)).Unwrap();
		}

		public void Close()
		{
			if (IsOpen)
				_socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
			else
				_socket.Abort();
		}

		private async Task Receive()
		{
			try
			{
				using (CancellationTokenSource timeout = new CancellationTokenSource(InternalRequest.Timeout))
					await _socket.ConnectAsync(InternalRequest.Uri, timeout.Token);
				// The message is fixed text, not the server's reason phrase, which BestHTTP keeps.
				InternalRequest.Response = new HTTPResponse((int)_socket.HttpStatusCode, "Switching Protocols", null);
				StandInFrames.Post(() => { if (OnOpen != null) OnOpen(this); });
				byte[] buffer = new byte[8192];
				MemoryStream message = new MemoryStream();
				while (true)
				{
					WebSocketReceiveResult result = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
					if (result.MessageType == WebSocketMessageType.Close)
					{
						UInt16 code = (UInt16)(result.CloseStatus ?? WebSocketCloseStatus.Empty);
						string reason = result.CloseStatusDescription;
						StandInFrames.Post(() => { if (OnClosed != null) OnClosed(this, code, reason); });
						return;
					}
					message.Write(buffer, 0, result.Count);
					if (!result.EndOfMessage)
						continue;
					byte[] data = message.ToArray();
					message.SetLength(0);
					if (result.MessageType == WebSocketMessageType.Text)
						StandInFrames.Post(() => { if (OnMessage != null) OnMessage(this, Encoding.UTF8.GetString(data)); });
					else
						StandInFrames.Post(() => { if (OnBinary != null) OnBinary(this, data); });
				}
			}
			catch (Exception e)
			{
				if (_socket.HttpStatusCode != 0)
					InternalRequest.Response = new HTTPResponse((int)_socket.HttpStatusCode, _socket.HttpStatusCode.ToString(), null);
				StandInFrames.Post(() =>
				{
					if (OnError != null)
						OnError(this, e);
					if (OnErrorDesc != null)
						OnErrorDesc(this, e.Message);
				});
			}
		}
	}
}
