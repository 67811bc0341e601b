// Stand-in for BestHTTP (Pro 1.x) requests: sent through .NET's HttpClient (file:// URLs read from disk),
// finished on a later frame of the engine's loop. Requests to this machine go to HTTPManager.LocalHandler when one is set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP.Logger
{
	public enum Loglevels { All, Information, Warning, Error, Exception, None }

	public interface ILogger
	{
		Loglevels Level { get; set; }
	}

	internal class DefaultLogger : ILogger
	{
		public Loglevels Level { get; set; } = Loglevels.Warning;
	}
}

namespace BestHTTP.Authentication
{
	// Imported by the game, not used: the requests carry no credentials.
	public class Credentials
	{
	}
}

namespace BestHTTP
{
	public enum HTTPMethods { Get, Head, Post, Put, Delete }

	public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

	public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

	public static class HTTPManager
	{
		private static HttpClient _client;

		/// <summary>
		/// This value is stored but never read here; in BestHTTP it chooses the alternate TLS
		/// implementation for new requests.
		/// </summary>
		public static bool UseAlternateSSLDefaultValue { get; set; }
		/// <summary>
		/// This value is stored but never read here; in BestHTTP it caps the number of simultaneous
		/// connections to one server.
		/// </summary>
		public static byte MaxConnectionPerServer { get; set; } = 4;
		public static global::BestHTTP.Logger.ILogger Logger { get; } = new global::BestHTTP.Logger.DefaultLogger();

		// Answers the requests sent to this machine (a loopback address) in this process; the game-server stand-in sets it.
		public static HttpMessageHandler LocalHandler { get; set; }

		internal static Task<HttpResponseMessage> SendAsync(HttpRequestMessage message, CancellationToken token)
		{
			if (LocalHandler != null && message.RequestUri.IsLoopback)
				return new HttpMessageInvoker(LocalHandler, false).SendAsync(message, token);
			if (_client == null)
				_client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
			return _client.SendAsync(message, token);
		}
	}

	public class HTTPRequest
	{
		private readonly List<KeyValuePair<string, object>> _fields = new List<KeyValuePair<string, object>>();
		private readonly OnRequestFinishedDelegate _callback;

		public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
		{
			Uri = uri;
			MethodType = methodType;
			_callback = callback;
		}

		public Uri Uri { get; private set; }
		public HTTPMethods MethodType { get; private set; }
		public object Tag { get; set; }
		public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
		public HTTPRequestStates State { get; internal set; }
		public Exception Exception { get; internal set; }
		public HTTPResponse Response { get; internal set; }

		public void AddField(string fieldName, string value)
		{
			_fields.Add(new KeyValuePair<string, object>(fieldName, value));
		}

		public void AddBinaryData(string fieldName, byte[] content)
		{
			_fields.Add(new KeyValuePair<string, object>(fieldName, content));
		}

		public HTTPRequest Send()
		{
			// The request goes straight to Processing here; BestHTTP first marks it Queued in
			// HTTPManager until a connection takes it.
			State = HTTPRequestStates.Processing;
			Task.Run(Run);
			return this;
		}

		private async Task Run()
		{
			try
			{
				if (Uri.IsFile)
				{
					bool found = File.Exists(Uri.LocalPath);
					Response = new HTTPResponse(found ? 200 : 404, found ? "OK" : "Not Found", found ? File.ReadAllBytes(Uri.LocalPath) : new byte[0]);
				}
				else
				{
					HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri);
					if (_fields.Count > 0)
						message.Content = Content();
					// One token bounds the whole exchange, from connecting through reading the
					// body, and its expiry gives TimedOut; BestHTTP times the connect separately
					// with ConnectTimeout and ConnectionTimedOut, which this code never sets.
					using (CancellationTokenSource timeout = new CancellationTokenSource(Timeout))
					using (HttpResponseMessage answer = await HTTPManager.SendAsync(message, timeout.Token))
						Response = new HTTPResponse((int)answer.StatusCode, answer.ReasonPhrase, await answer.Content.ReadAsByteArrayAsync());
				}
				State = HTTPRequestStates.Finished;
			}
			catch (OperationCanceledException e)
			{
				Exception = e;
				State = HTTPRequestStates.TimedOut;
			}
			catch (Exception e)
			{
				Exception = e;
				State = HTTPRequestStates.Error;
			}
			StandInFrames.Post(() =>
			{
				if (_callback != null)
					_callback(this, Response);
			});
		}

		// Fields go url-encoded, as a form; with binary data, as a multipart form.
		private HttpContent Content()
		{
			if (!_fields.Exists(item => item.Value is byte[]))
				return new FormUrlEncodedContent(_fields.ConvertAll(item => new KeyValuePair<string, string>(item.Key, (string)item.Value)));
			MultipartFormDataContent form = new MultipartFormDataContent();
			foreach (KeyValuePair<string, object> item in _fields)
			{
				if (item.Value is byte[])
					form.Add(new ByteArrayContent((byte[])item.Value), item.Key, item.Key);
				else
					form.Add(new StringContent((string)item.Value), item.Key);
			}
			return form;
		}
	}

	public class HTTPResponse
	{
		public HTTPResponse(int statusCode, string message, byte[] data)
		{
			StatusCode = statusCode;
			Message = message;
			Data = data;
		}

		public int StatusCode { get; private set; }
		public string Message { get; private set; }
		public byte[] Data { get; private set; }
		public string DataAsText { get { return Data == null ? null : System.Text.Encoding.UTF8.GetString(Data); } }

		// There is no image decoder: a PNG gives a blank texture of its size; other data gives the 8x8 texture Unity
		// makes of what it cannot read.
		public UnityEngine.Texture2D DataAsTexture2D
		{
			get
			{
				bool png = Data != null && Data.Length >= 24 && Data[0] == 137 && Data[1] == 'P' && Data[2] == 'N' && Data[3] == 'G';
				return png ? new UnityEngine.Texture2D(BigEndian(16), BigEndian(20)) : new UnityEngine.Texture2D(8, 8);
			}
		}

		private int BigEndian(int offset)
		{
			return Data[offset] << 24 | Data[offset + 1] << 16 | Data[offset + 2] << 8 | Data[offset + 3];
		}
	}
}
