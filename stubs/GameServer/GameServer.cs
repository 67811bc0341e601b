// Stand-in for the game's server, in this process. GameServer.Start() (called by the host and the tests) makes the
// BestHTTP stand-in hand it every HTTP request sent to this machine, where CommonConfig points the server. It answers
// the payment module's receipt validation (mod "Pay", act "googleIapValidating" / "iosIapValidating"): a receipt is
// valid when the store stand-in issued it, and only once. Whatever else it is asked gets 404 Not Found.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine.Purchasing;

public class GameServer : HttpMessageHandler
{
	// The error the server answers for a receipt it cannot verify.
	public const int ReceiptInvalid = 2001;

	private readonly HashSet<string> _validated = new HashSet<string>();

	public static void Start()
	{
		BestHTTP.HTTPManager.LocalHandler = new GameServer();
	}

	public static void Stop()
	{
		BestHTTP.HTTPManager.LocalHandler = null;
	}

	protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		string body = request.Content == null ? string.Empty : await request.Content.ReadAsStringAsync();
		foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] parts = pair.Split('=', 2);
			form[WebUtility.UrlDecode(parts[0])] = parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : string.Empty;
		}
		string module, action;
		form.TryGetValue("mod", out module);
		form.TryGetValue("act", out action);
		if (module != "Pay" || (action != "googleIapValidating" && action != "iosIapValidating"))
			return new HttpResponseMessage(HttpStatusCode.NotFound);
		bool valid;
		lock (UnityPurchasing.issued)
		{
			string receipt, transaction;
			Product product;
			form.TryGetValue("receiptData", out receipt);
			form.TryGetValue("transactionId", out transaction);
			valid = receipt != null && UnityPurchasing.issued.TryGetValue(receipt, out product) && product.transactionID == transaction && _validated.Add(transaction);
		}
		// Apple's verification answers a status (0: valid, 21002: not a valid receipt); Google's, an error.
		object answer = valid ? new { ret = 0, data = new { status = 0 } }
			: action == "iosIapValidating" ? new { ret = 0, data = new { status = 21002 } }
			: (object)new { ret = ReceiptInvalid, errMsg = "receipt not valid" };
		return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(JsonConvert.SerializeObject(answer), Encoding.UTF8, "application/json") };
	}
}
