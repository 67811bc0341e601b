// Stand-in for the "AssetBundle Manager" sample (AssetBundles): every bundle ships inside Resources/, so nothing is
// downloaded; the manifest lists no bundle to update, and loading a bundle only marks it loaded.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssetBundles
{
	public class AssetBundleLoadManifestOperation : IEnumerator
	{
		public object Current { get { return null; } }

		public bool MoveNext()
		{
			return false;
		}

		public void Reset()
		{
		}
	}

	public static class AssetBundleManager
	{
		private static readonly HashSet<string> _loaded = new HashSet<string>();

		public static AssetBundleManifest AssetBundleManifestObject { get; set; }
		public static Dictionary<string, object> DownloadingWWWs { get; } = new Dictionary<string, object>();

		public static AssetBundleLoadManifestOperation Initialize()
		{
			AssetBundleManifestObject = new AssetBundleManifest(new Dictionary<string, Hash128>());
			return new AssetBundleLoadManifestOperation();
		}

		public static void LoadAssetBundle(string assetBundleName, bool isLoadingAssetBundleManifest)
		{
			_loaded.Add(assetBundleName);
		}

		public static void UnloadAssetBundle(string assetBundleName)
		{
			_loaded.Remove(assetBundleName);
		}

		public static bool HasDownloadError()
		{
			return false;
		}
	}
}
