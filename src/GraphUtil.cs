using System;
using System.Collections.Generic;
using UnityEngine;

// Helpers of Facebook's "Friend Smash!" sample, as the game kept them.
public static class GraphUtil
{
    // The picture's URL in a user's graph data: picture.data.url.
    public static string DeserializePictureURL(Dictionary<string, object> userData)
    {
        Dictionary<string, object> picture = userData.dictionaryValue("picture");
        return picture == null ? null : picture.dictionaryValue("data", new Dictionary<string, object>()).stringValue("url");
    }

    public static void LoadImgFromURL(string url, Action<Texture> callback)
    {
        GameHTTP.WWWLoadTextureHelper.LoadTexture(url, texture => callback(texture));
    }
}
