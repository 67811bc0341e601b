using System.Collections.Generic;
using GameCache;

// The game's cache of loaded assets. Avatars: one entry per URL, holding the texture once it was saved.
public class CacheManager
{
    private static readonly Dictionary<string, AvatarTextureCacheObject> _avatarTextures = new Dictionary<string, AvatarTextureCacheObject>();

    public static AvatarTextureCacheObject AddAvatarTexture(string url)
    {
        AvatarTextureCacheObject cacheObject;
        if (!_avatarTextures.TryGetValue(url, out cacheObject))
        {
            cacheObject = new AvatarTextureCacheObject(url);
            _avatarTextures[url] = cacheObject;
        }
        return cacheObject;
    }
}
