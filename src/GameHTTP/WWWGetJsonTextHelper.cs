using System;

namespace GameHTTP
{
    public static class WWWGetJsonTextHelper
    {
        // Gets the text at the URL; the callback has it, or null when it could not be had.
        public static void LoadJsonText(string url, Action<object> callback)
        {
            new BestHTTP.HTTPRequest(new Uri(url), BestHTTP.HTTPMethods.Get, (request, response) =>
            {
                callback(response != null && response.StatusCode == 200 ? response.DataAsText : null);
            }).Send();
        }
    }
}
