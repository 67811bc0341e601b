// Stand-in for the Facebook SDK (Facebook.Unity): a login signs in one local player, with no friends, whose id and name
// come from the settings FACEBOOK_PLAYER_ID and FACEBOOK_PLAYER_NAME (environment variables); the calls that need the
// network (graph queries, app requests) answer from that player. Callbacks come on a later frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public interface IAppRequestResult : IResult
	{
		string RequestID { get; }
		IEnumerable<string> To { get; }
	}

	public interface IGraphResult : IResult
	{
	}

	internal class Result : ILoginResult, IAppRequestResult, IGraphResult
	{
		public Result(Dictionary<string, object> answer, string error = null)
		{
			ResultDictionary = answer ?? new Dictionary<string, object>();
			Error = error;
			RawResult = answer == null ? null : JsonConvert.SerializeObject(answer);
			Cancelled = ResultDictionary.ContainsKey("cancelled");
		}

		public string Error { get; private set; }
		public IDictionary<string, object> ResultDictionary { get; private set; }
		public string RawResult { get; private set; }
		public bool Cancelled { get; private set; }
		public AccessToken AccessToken { get { return AccessToken.CurrentAccessToken; } }
		public string RequestID { get { return ResultDictionary.ContainsKey("request") ? (string)ResultDictionary["request"] : null; } }
		public IEnumerable<string> To { get { return ResultDictionary.ContainsKey("to") ? (IEnumerable<string>)ResultDictionary["to"] : null; } }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public IEnumerable<string> Permissions { get; internal set; }
		public string UserId { get; internal set; }
		public string TokenString { get; internal set; }
	}

	public static class FB
	{
		private static int _requests;

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		private static string playerId { get { return Environment.GetEnvironmentVariable("FACEBOOK_PLAYER_ID") ?? "100000000000001"; } }
		private static string playerName { get { return Environment.GetEnvironmentVariable("FACEBOOK_PLAYER_NAME") ?? "Local Player"; } }

		/// <summary>
		/// onHideUnity and authResponse are ignored here; the SDK calls onHideUnity when its own
		/// dialogs hide or show the game.
		/// </summary>
		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			StandInFrames.Post(() => { if (onInitComplete != null) onInitComplete(); });
		}

		public static void ActivateApp()
		{
			// This only logs; the SDK records an app activation event with Facebook.
			UnityEngine.Debug.Log("FB.ActivateApp");
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			// Every permission asked for is granted, and the login here never fails or is
			// cancelled, unlike the SDK's login dialog.
			AccessToken.CurrentAccessToken = new AccessToken { UserId = playerId, TokenString = "local-" + playerId, Permissions = new List<string>(permissions ?? new string[0]) };
			Answer(callback, new Dictionary<string, object> { { "user_id", playerId }, { "access_token", AccessToken.CurrentAccessToken.TokenString } });
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		// The request dialog: with nobody to send to, the player can only cancel it.
		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			// When recipients are named, the request succeeds even though the player has no
			// friends; filters, excludeIds, maxRecipients, data and title are all ignored.
			List<string> recipients = to == null ? new List<string>() : to.ToList();
			if (!IsLoggedIn || recipients.Count == 0)
				Answer(callback, new Dictionary<string, object> { { "cancelled", true } });
			else
				Answer(callback, new Dictionary<string, object> { { "request", (++_requests).ToString() }, { "to", recipients } });
		}

		// Graph queries about the signed-in player: who they are, their (no) friends and (no) requests.
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			// The query string and formData are dropped, so "me" always answers with id, name and
			// picture, whereas the Graph API returns the fields named in the query.
			string path = query.Split('?')[0].Trim('/');
			if (!IsLoggedIn)
				Answer(callback, null, "An active access token must be used to query information about the current user.");
			else if (method == HttpMethod.DELETE)
				Answer(callback, new Dictionary<string, object> { { "success", true } });
			else if (path == "me")
				Answer(callback, new Dictionary<string, object> { { "id", playerId }, { "name", playerName }, { "picture", Picture() } });
			else if (path == "me/friends" || path == "me/invitable_friends" || path == "me/apprequests")
				Answer(callback, new Dictionary<string, object> { { "data", new List<object>() } });
			else
				Answer(callback, null, "Unsupported get request: " + query);
		}

		private static void Answer<T>(FacebookDelegate<T> callback, Dictionary<string, object> answer, string error = null) where T : IResult
		{
			Result result = new Result(answer, error);
			StandInFrames.Post(() => { if (callback != null) callback((T)(IResult)result); });
		}

		// The player's picture: a blank image on this machine.
		private static Dictionary<string, object> Picture()
		{
			string file = Path.Combine(Path.GetTempPath(), "facebook-picture-" + playerId + ".png");
			if (!File.Exists(file))
				File.WriteAllBytes(file, UnityEngine.ImageConversion.EncodeToPNG(new UnityEngine.Texture2D(100, 100)));
			Dictionary<string, object> data = new Dictionary<string, object> { { "url", new Uri(file).AbsoluteUri }, { "width", 100 }, { "height", 100 } };
			return new Dictionary<string, object> { { "data", data } };
		}
	}

	public static class Utilities
	{
		public static string ToCommaSeparateList(this IEnumerable<string> list)
		{
			return list == null ? string.Empty : string.Join(",", list);
		}
	}
}
