/*
 * String constants for states; Common saves YES and NO as the stored form of on/off custom
 * switches.
 */
using UnityEngine;

public sealed class ControllerDefine
{
    public static string None = "none";
    public static string Normal = "normal";
    public static string YES = "yes";
    public static string NO = "no";
    public static string Show = "show";
    public static string Hide = "hide";
    public static string Max = "max";
    public ControllerDefine()
    {
    }
}
