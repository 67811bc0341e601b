using System;
using System.IO;
using UnityEngine;

// Loads the game's files: configs and assets from Resources, by their path with its extension.
public class FileUtils : SingletonData<FileUtils>
{
    public static AssetBundleManifest AssetBundleManifestObject { get; set; }
    public static AssetBundleManifest NativeAssetBundleManifestObject { get; set; }

    // Asset bundles are shipped with the game; none is updated from a cloud.
    public static bool supportCloudAsset(string assetBundleName)
    {
        return false;
    }

    public T LoadFromFile<T>(string relativePath) where T : UnityEngine.Object
    {
        string path = Path.ChangeExtension(relativePath, null);
        return Resources.Load<T>(path);
    }

    public void LoadFromFileAsync<T>(string relativePath, Action<T> callback) where T : UnityEngine.Object
    {
        callback(LoadFromFile<T>(relativePath));
    }

    public string GetFullPath(string relativePath)
    {
        return Path.Combine(Application.dataPath, "Resources", relativePath);
    }
}
