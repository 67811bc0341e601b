using System;
using System.Collections.Generic;
using FairyGUI;
using GameCache;

// Keeps each UI package loaded while something uses it (AddPackage and RemovePackage are counted),
// and the avatar textures by their url.
public class CacheManager : SingletonData<CacheManager>
{
    private static Dictionary<string, int> _packageCounts = new Dictionary<string, int>();
    private static Dictionary<string, AvatarTextureCacheObject> _avatarTextures = new Dictionary<string, AvatarTextureCacheObject>();

    // The packages load from Resources at once, so the callback is called before this returns.
    public static void AddPackage(string packageName, Action<UnityEngine.Object> callback = null)
    {
        int count;
        _packageCounts.TryGetValue(packageName, out count);
        if (count == 0)
        {
            UIPackage.AddPackage(packageName);
        }
        _packageCounts[packageName] = count + 1;
        if (callback != null)
        {
            callback(null);
        }
    }

    public static void RemovePackage(string packageName)
    {
        int count;
        if (!_packageCounts.TryGetValue(packageName, out count))
        {
            return;
        }
        if (count > 1)
        {
            _packageCounts[packageName] = count - 1;
            return;
        }
        _packageCounts.Remove(packageName);
        UIPackage.RemovePackage(packageName);
    }

    // A package takes its texts in the language of the moment it loads: those in use load again.
    public void CleanLanguageCaches()
    {
        foreach (string packageName in _packageCounts.Keys)
        {
            UIPackage.RemovePackage(packageName);
            UIPackage.AddPackage(packageName);
        }
    }

    public static AvatarTextureCacheObject AddAvatarTexture(string url)
    {
        AvatarTextureCacheObject cache;
        if (!_avatarTextures.TryGetValue(url, out cache))
        {
            cache = new AvatarTextureCacheObject(url);
            _avatarTextures[url] = cache;
        }
        return cache;
    }
}
