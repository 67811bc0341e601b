using System;
using UnityEngine;

namespace GameHTTP
{
    public static class WWWLoadTextureHelper
    {
        // Gets the image at the URL (http or file); the callback has its texture, or null when it could not be had.
        public static void LoadTexture(string url, Action<Texture2D> callback)
        {
            new BestHTTP.HTTPRequest(new Uri(url), BestHTTP.HTTPMethods.Get, (request, response) =>
            {
                callback(response != null && response.StatusCode == 200 ? response.DataAsTexture2D : null);
            }).Send();
        }
    }
}
