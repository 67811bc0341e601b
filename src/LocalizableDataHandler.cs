/*
 * Config singleton for localisation: its protobuf config lists the available languages, and each
 * language's JSON string table loads lazily on the first lookup. OnLoadConfig parses the bytes
 * into LocalizableConfigRoot and keeps the visible languages sorted by Order.
 * LocalizedStringForKey triggers LazyInit, which loads the current language's table and the
 * currency symbols, then skips further loads until the config is loaded again.
 * ReloadFairyLocalizable separately pushes the language's XML strings into FairyGUI and refreshes
 * the cached time-unit words.
 */
using System.Collections.Generic;

public class LocalizableDataHandler : ConfigHandler<LocalizableDataHandler>
{
    public const string LocalizableKeyEnglish = "English";

    /// <summary>
    /// Set by OnLoadConfig; GetLanguageTitle reads every entry in it, hidden ones included.
    /// </summary>
    private LocalizableConfigRoot _localizableConfigRoot;
    /// <summary>
    /// Only the entries marked ShowView, sorted by Order; the same list instance is returned to
    /// callers.
    /// </summary>
    private List<LocalizableConfig> _list = new List<LocalizableConfig>();

    private Dictionary<string, object> _localizableData;
    private Dictionary<string, object> _currencySymbolData;
    /// <summary>
    /// Cleared by each config load, so the next lookup reloads the string tables.
    /// </summary>
    private bool _lazyInit;

    /// <summary>
    /// The time-unit words below stay null until ReloadFairyLocalizable fills them.
    /// </summary>
    public string TimeUnitWeek;

    public string TimeUnitWeeks;

    public string TimeUnitDay;

    public string TimeUnitDays;

    public string TimeUnitW;

    public string TimeUnitD;

    public string TimeUnitH;

    public string TimeUnitM;

    public string TimeUnitS;

    public LocalizableDataHandler()
    {
    }

    protected override void OnInit()
    {
        _lazyInit = false;
        // Setting isProtobuf makes the base skip its JSON parse, because this config is binary.
        isProtobuf = true;
        _configRelativeURL = "localizable.bytes";

        _currencySymbolData = new Dictionary<string, object>();
    }

    /// <summary>
    /// A synchronous JSON load into type A that returns null for a null path or a missing asset;
    /// unlike the base loader it returns its result instead of calling OnLoadConfig.
    /// </summary>
    protected A LoadConfig<A>(string configRelativeURL) where A : class
    {
        if (configRelativeURL == null)
        {
            return null;
        }

        UnityEngine.TextAsset obj = SingletonData<FileUtils>.Instance.LoadFromFile<UnityEngine.TextAsset>(configRelativeURL);

        if (obj == null || obj.text == null)
        {
            return null;
        }

        return JsonParse.DeserializeObject<A>(obj.text);
    }

    protected override void OnLoadConfig(UnityEngine.TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        _localizableConfigRoot = LocalizableConfigRoot.Parser.ParseFrom(textAsset.bytes);

        _lazyInit = false;

        _list.Clear();
        foreach (var item in _localizableConfigRoot.Config)
        {
            if (!item.ShowView)
            {
                continue;
            }
            _list.Add(item);
        }
        // Sorts by ascending Order; List.Sort is not stable, so entries with the same Order may
        // end up in either order.
        _list.Sort((x, y) => x.Order.CompareTo(y.Order));
    }

    public void LazyInit()
    {
        if (_lazyInit)
        {
            return;
        }
        // If the load throws, the flag stays false and the next lookup tries again.
        ConfigHandler<LocalizableDataHandler>.Instance.ReloadCurrentLocalizable();
        _lazyInit = true;
    }


    /// <summary>
    /// Returns null for an unknown code; it does not call LazyInit, so before the first lookup it
    /// reads the empty dictionary that OnInit created.
    /// </summary>
    public string GetCurrencySymbol(string code)
    {
        return DictionaryConvert.stringValue(_currencySymbolData, code, null);
    }

    /// <summary>
    /// Matches the language code against each entry's FileName and falls back to "English" when
    /// none matches.
    /// </summary>
    public string GetLanguageTitle(string language)
    {
        foreach (var item in _localizableConfigRoot.Config)
        {
            if (language == item.FileName)
            {
                return item.Title;
            }
        }

        return LocalizableKeyEnglish;
    }


    public List<LocalizableConfig> GetLanguageList()
    {
        return _list;
    }

    public bool IsSelectLanguageStatus(string language)
    {
        return Common.GetCurrentLanguage() == language;
    }


    /// <summary>
    /// For the current language "fr", this loads "LocalizableXML-fr.xml"; the time-unit lookups go
    /// through LocalizedStringForKey, so they also trigger LazyInit.
    /// </summary>
    public void ReloadFairyLocalizable()
    {
        string currentLanguage = Common.GetCurrentLanguage();
        string currentFileName = Common.GetLocalizedFileNameWithXML(currentLanguage);

        string content = SingletonData<FileUtils>.Instance.LoadFromFile<UnityEngine.TextAsset>(currentFileName).text;
        FairyGUI.Utils.XML translationsXML = new FairyGUI.Utils.XML(content);
        FairyGUI.UIPackage.SetStringsSource(translationsXML);

        TimeUnitWeek = Common.LocalizedStringForKey("WEEK");

        TimeUnitWeeks = Common.LocalizedStringForKey("WEEKS");

        TimeUnitDay = Common.LocalizedStringForKey("DAY");

        TimeUnitDays = Common.LocalizedStringForKey("DAYS");

        TimeUnitW = Common.LocalizedStringForKey("W");

        TimeUnitD = Common.LocalizedStringForKey("D");

        TimeUnitH = Common.LocalizedStringForKey("H");

        TimeUnitM = Common.LocalizedStringForKey("M");

        TimeUnitS = Common.LocalizedStringForKey("S");
    }

    /// <summary>
    /// For the current language "de", this loads "Localizable-de.json".
    /// </summary>
    public void ReloadCurrentLocalizable()
    {
        string fileName = Common.GetCurrentLocalizedFileName();
        _localizableData = LoadConfig<Dictionary<string, object>>(fileName);

        /// 币种符号
        _currencySymbolData = LoadConfig<Dictionary<string, object>>("CurrencySymbol.json");
    }


    public string LocalizedStringForKey(string key, bool toUpper = true)
    {
        LazyInit();
        if (key == null)
        {
            return string.Empty;
        }

        // A key missing from the table returns the key itself, and a null key returns an empty
        // string.
        string result = DictionaryConvert.stringValue(_localizableData, key, key);

        return result;
    }
}
