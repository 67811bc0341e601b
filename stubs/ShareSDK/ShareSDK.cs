// Stand-in for ShareSDK (cn.sharesdk.unity3d), the native share sheet behind GameLib.ShareUtil: there is no sheet
// here; what is shared is kept and logged, and the share is done.
using System.Collections.Generic;

namespace cn.sharesdk.unity3d
{
	public class ShareContent
	{
		public string title;
		public string text;
		public string url;
		public byte[] image;
	}

	public static class ShareSDK
	{
		public static readonly List<ShareContent> shared = new List<ShareContent>();

		public static bool Share(ShareContent content)
		{
			shared.Add(content);
			UnityEngine.Debug.Log("Shared: " + content.title + " " + content.text + " " + content.url);
			return true;
		}
	}
}
