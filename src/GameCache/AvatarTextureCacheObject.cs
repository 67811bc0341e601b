using UnityEngine;

namespace GameCache
{
    // An avatar in CacheManager: its URL, and its texture once one was saved (null before).
    public class AvatarTextureCacheObject
    {
        public AvatarTextureCacheObject(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }
        public Texture2D Texture { get; private set; }

        public void SaveTexture(Texture2D texture)
        {
            Texture = texture;
        }
    }
}
