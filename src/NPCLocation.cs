/*
 * Holds the location strings for NPC dialogue: left and right, each at up, down and middle. They
 * are static fields that can be reassigned, not constants.
 */
using UnityEngine;

public class NPCLocation
{
    public NPCLocation()
    {
    }

    public static string NPCLocationLeftUp = "leftup";
    public static string NPCPositionLeftDown = "leftdown";
    public static string NPCPositionLeftMiddle = "leftmiddle";
    public static string NPCLocationRightUp = "rightup";
    public static string NPCPositionRightDown = "rightdown";
    public static string NPCPositionRightMiddle = "rightmiddle";
}
