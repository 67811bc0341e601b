using System;
using UnityEngine;

// Build and environment settings. The game's servers are on this machine unless the setting GAME_SERVER_URL (an
// environment variable, default http://127.0.0.1:8080/) points elsewhere; GAME_ENV names the environment
// ("production", the default, hides the test tools, the frame-time overlay and the verbose logs).
public static class CommonConfig
{
    public static string ServerUrl;
    public static string WebSocketUrl;
    public static string AvatarUrl;
    public static string GetIPInfoURL;
    public static string ShareDownloadUrl;
    public static string GameFacebookWebUrl;
    public static string GamePrivacyPolicyUrl;
    public static string SupportEmail = "support@localhost";

    public static string Device = "ANDROID";
    public static float TimeZone;
    public static string MobileRegionJson;

    public static bool DataHandlerCanUseTimer = true;
    /// <summary>
    /// These are read from GAME_ENV once, at class initialization; later changes to the variable do
    /// not apply.
    /// </summary>
    public static bool canShowFPS = !IsProduction();
    public static bool canSkipGuide = !IsProduction();
    public static bool supportTestTool = !IsProduction();

    static CommonConfig()
    {
        InitServerUrl();
    }

    public static bool IsProduction()
    {
        // Unset counts as production; any other value, even an empty or differently cased one,
        // does not.
        return (Environment.GetEnvironmentVariable("GAME_ENV") ?? "production") == "production";
    }

    public static string GetChannel()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer ? "AppStore" : "GooglePlay";
    }

    public static void InitServerUrl()
    {
        string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8080/";
        if (!server.EndsWith("/"))
        {
            server += "/";
        }
        ServerUrl = server;
        WebSocketUrl = "ws" + server.Substring(4) + "ws";
        AvatarUrl = server + "avatar/";
        GetIPInfoURL = server + "ipinfo";
        ShareDownloadUrl = server + "download";
        GameFacebookWebUrl = server + "facebook";
        GamePrivacyPolicyUrl = server + "privacy";
    }
}
