/*
 * Holds one string constant, OptionUpdate, and no other members.
 */
using GameLib.NotificationCenter;
using UnityEngine;

public class PopupNotification {
    public const string OptionUpdate = "OptionUpdate";
}
