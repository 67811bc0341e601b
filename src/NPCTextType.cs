/*
 * Holds the string used as the NPC text type.
 */
using UnityEngine;

public class NPCTextType
{
    public NPCTextType()
    {
    }

    public static string NPCTextTypeNPC = "npc";
}
