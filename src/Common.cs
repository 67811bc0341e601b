/*
 * Static helpers shared across the game: device and language checks, typed wrappers over the
 * user-defaults store, font sizing, weighted random picks, version comparison, timestamps and
 * clipboard access. Every user-defaults call goes through the single UserDefaultsDataHandler
 * instance, so all values live in its one user-data dictionary, and its SetUserData saves the
 * whole dictionary on each write. Getters convert the stored object with fallbacks of null, false
 * or 0. The language and switch readers write a default back when nothing valid is stored, so
 * reading can change saved data.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;

public sealed class Common
{
    /// <summary>
    /// User-defaults key under which the chosen language code is saved.
    /// </summary>
    public const string KAppLanguage = "AppLanguage";
    public const string HighlightLayer = "21";
    public const string LanguageZH = "zh_CN";
    public const string LanguageEN = "en";
    public const string LanguageDE = "de";
    public const string LanguageES = "es";
    public const string LanguagePT = "pt";
    public const string LanguageFR = "fr";
    /// <summary>
    /// Model identifiers compared exactly against SystemInfo.deviceModel by CheckIsIPhone10.
    /// </summary>
    public const string IPhone10Name3 = "iPhone10,3";
    public const string IPhone10Name6 = "iPhone10,6";
    public const string IPhone11Name8 = "iPhone11,8";
    public const string IPhone11Name2 = "iPhone11,2";
    public const string IPhone11Name4 = "iPhone11,4";
    public const string IPhone11Name6 = "iPhone11,6";
    public static List<string> IPhoneDeviceTypeList = new List<string>()
    {
        IPhone10Name3,
        IPhone10Name6,
        IPhone11Name8,
        IPhone11Name2,
        IPhone11Name4,
        IPhone11Name6,
    };
    /// <summary>
    /// Supported language codes; GetCurrentLanguage replaces any stored code that is missing from
    /// this list with English.
    /// </summary>
    public static List<string> LanguageList = new List<string>()
    {
        LanguageZH,
        LanguageEN,
        LanguageDE,
        LanguageES,
        LanguagePT,
        LanguageFR
    };

    public static void Log(string log)
    {
        Debug.Log("*************** game log " + log);
    }

    /// <summary>
    /// Skipped in production builds; the elapsed realtime is appended directly after the text, with
    /// no separator.
    /// </summary>
    public static void PropertyTestLog(string log)
    {
        if (CommonConfig.IsProduction())
        {
            return;
        }
        Debug.Log(log + Time.realtimeSinceStartup);
    }

    public static void PrintDataToJsonString(object data)
    {
        string result = JsonParse.SerializeObject(data);
        Debug.Log("PrintDataToJsonString string:" + result + string.Empty);
    }

    /// <summary>
    /// This is an exact string match, so any model identifier not in the list returns false.
    /// </summary>
    public static bool CheckIsIPhone10()
    {
        Debug.Log("SystemInfo.deviceModel " + SystemInfo.deviceModel);
        return IPhoneDeviceTypeList.Contains(SystemInfo.deviceModel);
    }

    /// <summary>
    /// For a string longer than maxLength the size shrinks in proportion, then is scaled by 1.2 and
    /// rounded to even on a midpoint: a length of 20 with a max of 30 and maxLength 10 gives
    /// 30*10/20=15, then 18. A length of 5 gives 30*1.2=36. An empty string gives the full size
    /// without dividing.
    /// </summary>
    public static int FontSizeCompute(string str,float maxFontSize,int maxLength)
    {
        int strLen = str.Length;
        float fontsize = strLen <= maxLength ? maxFontSize: maxFontSize * maxLength / strLen;
        return (int)Math.Round(fontsize * 1.2,0);
    }

    /// <summary>
    /// 检查是否存在内存
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static bool ContainsUserDefaults(string key)
    {
        // True for any stored non-null value, including false or 0.
        object value = DataHandler<UserDefaultsDataHandler>.Instance.GetUserData(key);
        return value != null;
    }


    /// <summary>
    /// 删除缓存
    /// </summary>
    /// <param name="key"></param>
    public static void RemoveObjectFromUserDefaults(string key)
    {
        DataHandler<UserDefaultsDataHandler>.Instance.DelUserData(key);
    }

    /// <summary>
    /// 设置缓存类型 string
    /// </summary>
    /// <param name="value"></param>
    /// <param name="key"></param>
    public static void SetStringToUserDefaults(string value, string key)
    {
        DataHandler<UserDefaultsDataHandler>.Instance.SetUserData(key, value);
    }

    /// <summary>
    /// 获取缓存类型 string
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string StringFromUserDefaults(string key)
    {
        // Returns null when the key is absent.
        object objValue = DataHandler<UserDefaultsDataHandler>.Instance.GetUserData(key);
        return ObjectConvert.toString(objValue, null);
    }

    /// <summary>
    /// 设置缓存类型 bool
    /// </summary>
    /// <param name="value"></param>
    /// <param name="key"></param>
    public static void SetBoolToUserDefaults(bool value, string key)
    {
        DataHandler<UserDefaultsDataHandler>.Instance.SetUserData(key, value);
    }

    /// <summary>
    /// 获取缓存类型  bool
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static bool BoolFromUserDefaults(string key)
    {
        object objValue = DataHandler<UserDefaultsDataHandler>.Instance.GetUserData(key);
        return ObjectConvert.toBool(objValue, false);
    }
    /// <summary>
    /// 设置缓存类型 int
    /// </summary>
    /// <param name="value"></param>
    /// <param name="key"></param>
    public static void SetIntegerToUserDefaults(int value, string key)
    {
        DataHandler<UserDefaultsDataHandler>.Instance.SetUserData(key, value);
    }

    /// <summary>
    /// 获取缓存类型 int
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static int IntegerFromUserDefaults(string key)
    {
        object objValue = DataHandler<UserDefaultsDataHandler>.Instance.GetUserData(key);
        return ObjectConvert.toInt(objValue, 0);
    }

    /// <summary>
    /// 设置缓存类型 float
    /// </summary>
    /// <param name="value"></param>
    /// <param name="key"></param>
    public static void SetFloatToUserDefaults(float value, string key)
    {
        DataHandler<UserDefaultsDataHandler>.Instance.SetUserData(key, value);
    }

    /// <summary>
    /// 获取缓存类型 float
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static float FloatFromUserDefaults(string key)
    {
        object objValue = DataHandler<UserDefaultsDataHandler>.Instance.GetUserData(key);
        return ObjectConvert.toFloat(objValue, 0);
    }

    /// <summary>
    /// 设置缓存类型 object
    /// </summary>
    /// <param name="value"></param>
    /// <param name="key"></param>
    public static void SetObjectToUserDefaults(object value, string key)
    {
        DataHandler<UserDefaultsDataHandler>.Instance.SetUserData(key, value);
    }

    /// <summary>
    /// 获取缓存类型 object
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static object ObjectFromUserDefaults(string key)
    {
        return DataHandler<UserDefaultsDataHandler>.Instance.GetUserData(key);
    }

    /// <summary>
    /// 设置缓存记录当前语言
    /// </summary>
    /// <param name="language"></param>
    public static void SetCurrentLanguage(string language)
    {
        SetStringToUserDefaults(language, KAppLanguage);
    }
    /// <summary>
    /// 获取缓存记录当前语言
    /// </summary>
    public static string GetCurrentLanguage()
    {
        // An empty or unsupported stored value is replaced with "en" and saved, so the first call
        // on a fresh install writes the key.
        string currentLanguage = StringFromUserDefaults(KAppLanguage);
        if (string.IsNullOrEmpty(currentLanguage) || !LanguageList.Contains(currentLanguage))
        {
            currentLanguage = LanguageEN;
            SetCurrentLanguage(currentLanguage);
        }
        Common.Log("currentLanguage " + currentLanguage);
        return currentLanguage;
    }

    public static bool IsChineseLanguage()
    {
        return GetCurrentLanguage() == LanguageZH;
    }

    /// <summary>
    /// For example, "de" gives "Localizable-de.json".
    /// </summary>
    public static string GetLocalizedFileName(string key)
    {
        return string.Format("Localizable-{0}.json", key);
    }

    public static string GetCurrentLocalizedFileName()
    {
        string currentLanguage = GetCurrentLanguage();
        return GetLocalizedFileName(currentLanguage);
    }

    public static string GetLocalizedFileNameWithXML()
    {
        string currentLanguage = GetCurrentLanguage();
        return GetLocalizedFileNameWithXML(currentLanguage);
    }

    /// <summary>
    /// For example, "en" gives "LocalizableXML-en.xml".
    /// </summary>
    public static string GetLocalizedFileNameWithXML(string key)
    {
        Common.Log("GetCurrentLanguage " + key);
        return string.Format("LocalizableXML-{0}.xml", key);
    }

    /// <summary>
    /// 获取本地 当前的缓存文案
    /// </summary>
    /// <param name="key"></param>
    /// <param name="toUpper"></param>
    /// <returns></returns>
    public static string LocalizedStringForKey(string key, bool toUpper = true)
    {
        // The handler loads its string tables lazily on the first lookup.
        return ConfigHandler<LocalizableDataHandler>.Instance.LocalizedStringForKey(key, toUpper);
    }

    //读写GameUI上的开关
    public static bool getCustomSwitch(string key)
    {
        return getCustomSwitch(key, ControllerDefine.YES);
    }

    /// <summary>
    /// A missing or empty value is replaced by the default and saved; the result is true only when
    /// the stored text equals ControllerDefine.YES, so any other string reads as off.
    /// </summary>
    public static bool getCustomSwitch(string key, string defaultValue)
    {
        string value = StringFromUserDefaults(key);
        if (value == null || value == string.Empty)
        {
            value = defaultValue;
            SetStringToUserDefaults(value, key);
        }

        return value == ControllerDefine.YES;
    }

    /// <summary>
    /// A null value is replaced by the default and saved before it is returned.
    /// </summary>
    public static object getCustomValue(string key, object defaultValue)
    {
        object value = ObjectFromUserDefaults(key);
        if (value == null)
        {
            value = defaultValue;
            SetObjectToUserDefaults(value, key);
        }

        return value;
    }

    public static void setCustomSwitch(bool value, string key)
    {
        SetStringToUserDefaults(value ? ControllerDefine.YES : ControllerDefine.NO, key);
    }

    public static void setCustomValue(object value, string key)
    {
        SetObjectToUserDefaults(value, key);
    }

    /// <summary>
    /// Walks the display tree depth-first and sets the sorting layer on each node's mesh renderer,
    /// so every child of a container ends up on the same layer.
    /// </summary>
    public static void ChangeGraphicsLayer(FairyGUI.DisplayObject displayObj, string layer)
    {
        if (ObjectConvert.isNull(displayObj))
        {
            return;
        }
        resetGraphicsLayer(displayObj.graphics, layer);

        FairyGUI.Container container = displayObj as FairyGUI.Container;
        if (!ObjectConvert.isNull(container))
        {
            for (int i = 0; i < container.numChildren; i++)
            {
                FairyGUI.DisplayObject child = container.GetChildAt(i);
                ChangeGraphicsLayer(child, layer);
            }
        }
    }
    private static void resetGraphicsLayer(FairyGUI.NGraphics graphics, string layer)
    {
        if (ObjectConvert.isNull(graphics))
        {
            return;
        }

        graphics.meshRenderer.sortingLayerName = layer;
    }

    /// <summary>
    /// Seconds from unixDateTime to dateTime, rounded to 3 decimals and formatted with the current
    /// culture; for example 1.23456 s becomes 1.235, and an earlier dateTime gives a negative
    /// value.
    /// </summary>
    public static string DateTimeToGreenwichTimestamp(DateTime dateTime, DateTime unixDateTime)
    {
        TimeSpan toNow = dateTime.Subtract(unixDateTime);
        double doubleDate = toNow.TotalSeconds;
        return Math.Round(doubleDate, 3).ToString();
    }
    public static double DateTimeToGreenwichTimestampToDouble(DateTime dateTime, DateTime unixDateTime)
    {
        TimeSpan toNow = dateTime.Subtract(unixDateTime);
        double doubleDate = toNow.TotalSeconds;
        return Math.Round(doubleDate, 3);
    }

    /// <summary>
    /// The path is streamingAssetsPath plus "/" plus the relative URL, read in one call; exceptions
    /// from File.ReadAllText reach the caller.
    /// </summary>
    public static string ReadAllTextStreamingAssets(string relativeURL)
    {
        string fullPath = null;
        string text = null;
        fullPath = Application.streamingAssetsPath + "/" + relativeURL;


        if (fullPath != null)
        {


            if (fullPath.Contains("://"))
            {
                text = System.IO.File.ReadAllText(fullPath);
            }
            else
            {

                text = System.IO.File.ReadAllText(fullPath);
            }
        }

        return text;
    }
    /// <summary>
    /// 比对webJSON解析的version，看自己的version是否比这个版本更低
    /// </summary>
    /// <param name="version"></param>
    /// <returns></returns>
    public static bool compareAppVersion(string version)
    {
        // True only when the given version is higher than Application.version; null returns false.
        if (version == null)
        {
            return false;
        }
        string appVersion = Application.version;

        return compareAppVersionMore(appVersion, version);
    }
    /// <summary>
    /// Returns true only when version2 is strictly greater: segments are compared as integers from
    /// the left, a missing segment counts as 0, and the first difference decides. "1.2" vs "1.10"
    /// compares 2 with 10 and gives true, while "1.0" vs "1" is equal and gives false.
    /// </summary>
    public static bool compareAppVersionMore(string version1, string version2)
    {
        if (string.IsNullOrEmpty(version1) || string.IsNullOrEmpty(version2))
        {
            return false;
        }
        bool result = false;

        string[] verStr1 = version1.Split('.');
        string[] verStr2 = version2.Split('.');


        int max = Math.Max(verStr1.Length, verStr2.Length);

        for (var i = 0; i < max; i++)
        {
            int stat1 = 0;
            int stat2 = 0;

            if (i < verStr1.Length)
            {
                stat1 = ObjectConvert.toInt(verStr1[i], 0);
            }
            if (i < verStr2.Length)
            {
                stat2 = ObjectConvert.toInt(verStr2[i], 0);
            }
            if (stat2 > stat1)
            {
                result = true;
                break;
            }
            else if (stat2 < stat1)
            {
                result = false;
                break;
            }
        }

        return result;
    }


    /// <summary>
    /// 计算权重
    /// </summary>
    /// <param name="dictionary"></param>
    /// <returns></returns>
    public static int CountWeight(Dictionary<int, int> dictionary)
    {
        int max = 0;
        foreach (var item in dictionary)
        {
            max += item.Value;
        }
        int result = 0;

        // Subtracts each weight from the random index until it reaches 0 or below, and returns
        // that key. With weights {1:3, 2:5}, an index of 3 stops at key 1 (3-3=0), and an index of
        // 4 goes on to key 2 (1-5=-4). An empty dictionary leaves the result at 0.
        int index = IntConvert.toCCRandomIndex(max);

        foreach (var item in dictionary)
        {
            index -= item.Value;
            if (index <= 0)
            {
                result = item.Key;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// 计算权重
    /// </summary>
    /// <param name="dictionary"></param>
    /// <returns></returns>
    public static string CountWeight(Dictionary<string, object> dictionary)
    {
        int max = 0;
        foreach (var item in dictionary)
        {
            max += ObjectConvert.toInt(item.Value, 0);
        }
        string result = string.Empty ;

        // Works like the int overload, but weights go through toInt with 0 as the fallback, and
        // the result stays string.Empty when no key is reached.
        int index = IntConvert.toCCRandomIndex(max);

        foreach (var item in dictionary)
        {
            index -= ObjectConvert.toInt(item.Value, 0);
            if (index <= 0)
            {
                result = item.Key;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Reads and writes the system clipboard through UniClipboard.
    /// </summary>
    public static void CopyCodeToString(string str)
    {
        UniClipboard.SetText(str);
    }

    public static string GetShearPlateString()
    {
        return UniClipboard.GetText();
    }
}
