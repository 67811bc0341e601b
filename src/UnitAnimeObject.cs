/*
 * Parses one animation entry from a config dictionary. It reads a name and turns its "%@"
 * placeholders into "{0}" for string.Format. It also reads loop, pose and splice flags, a config
 * key, and a time scale that defaults to 1. It then reads a skill list and string lists for next
 * and preventBy. The *Exist flags are computed once here, so readers need no null checks of their
 * own.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UnitAnimeObject
{
    public string animateName;
    public bool loop;
    public bool setupPose;
    public bool spliceAnimate;
    public string configKey;
    public float timeScale;

    public List<object> skills;
    public string[] next;
    public List<string> preventBy;

    public bool animateNameExist;
    public bool skillsExist;
    public bool nextExist;
    public bool preventByExist;
    public bool effectExist;

    public UnitAnimeObject(Dictionary<string, object> parameters)
    {
        this.animateName = DictionaryConvert.stringValue(parameters, "animateName");
        // For example, "walk_%@" becomes "walk_{0}".
        if (this.animateName != null) this.animateName = this.animateName.Replace("%@", "{0}");
        // Reads with the indexer rather than DictionaryConvert, so a missing "loop" key throws a
        // KeyNotFoundException.
        this.loop = ObjectConvert.toBool(parameters["loop"]);
        this.setupPose = DictionaryConvert.boolValue(parameters, "setupPose");
        this.spliceAnimate = DictionaryConvert.boolValue(parameters, "spliceAnimate");
        this.configKey = DictionaryConvert.stringValue(parameters, "configKey");
        this.timeScale = DictionaryConvert.floatValue(parameters, "timeScale", 1);

        this.skills = DictionaryConvert.listValue(parameters, "skill");

        List<string> nextList = this.getStrings(parameters, "next");
        // Stored as an array, or null when getStrings finds nothing.
        this.next = (nextList == null) ? null : nextList.ToArray();

        this.preventBy = this.getStrings(parameters, "preventBy");

        // A name of "none" counts as no animation.
        this.animateNameExist = (this.animateName != null && this.animateName != "none");
        this.skillsExist = (this.skills != null);
        this.nextExist = (this.next != null);
        this.preventByExist = (this.preventBy != null);
    }

    private List<string> getStrings(Dictionary<string, object> parameters, string key)
    {
        List<object> objects = DictionaryConvert.listValue(parameters, key);
        if ((objects != null) && (objects.Count > 0))
        {
            List<string> strings = new List<string>();
            // Each element is cast to string, so a non-string entry throws an
            // InvalidCastException. Null entries and entries equal to Lowercase.None are skipped.
            foreach (string str in objects)
            {
                if ((str == null) || (StringConvert.equals(str, Lowercase.None)))
                {
                    continue;
                }
                strings.Add(str);
            }
            // Gives null rather than an empty list. For example, a list holding only "none" yields
            // null, so the matching Exist flag is false.
            if (strings.Count > 0)
            {
                return strings;
            }
        }
        return null;
    }
}
