/*
 * Shared prefix that opted-in data handlers put in front of their table and config names; an empty
 * value means no prefix.
 */
using UnityEngine;

public static class DataHandlerUtils
{
    public static string ExtraPrefix = "";
}
