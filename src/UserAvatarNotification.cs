/*
 * Holds the notification name posted when an avatar update completes.
 */
using UnityEngine;
using GameHTTP;

public class UserAvatarNotification
{
    public static string UpdateAvatarCompleteNotification = "UpdateAvatarCompleteNotification";
}
