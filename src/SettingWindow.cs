/*
 * Settings popup. It fills a language combo box from the configured language list, with localized
 * titles as items and file names as values. It keeps the music and sound toggles in step with
 * SoundManager and offers purchase restore and a feedback mail. Picking a language calls
 * ChangeLanguage, which closes every popup and then reloads localization, fonts, the common
 * package and the "main" education scene. Dispose unloads the SettingUI package.
 */
using UnityEngine;
using FairyGUI;
using SettingUI;
using System.Collections.Generic;
using CommonUI;
using GameLib.NotificationCenter;

public class SettingWindow : PopupWindow<SettingMainNode>
{
    private BaseUISource _uiSource;

    /// <summary>
    /// Language configs from the handler. Index i lines up with item i of the combo box.
    /// </summary>
    private List<LocalizableConfig> _languageList;

    public SettingWindow() : base()
    {
        this._uiSource = new BaseUISource(true, new string[] { "SettingUI" });
        AddUISource(this._uiSource);

        this.PackageName = "SettingUI";
        this.ResourceName = "SettingMainNode";

    }

    public override void Dispose()
    {
        this._uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        this._mainNode.mainNode.languageBtn.onChanged.Add(this.LanguageBtnEvent);

        string currentLanguage = Common.GetCurrentLanguage();

        this._languageList = ConfigHandler<LocalizableDataHandler>.Instance.GetLanguageList();
         List<string> titles = new List<string>();
        List<string> files = new List<string>();

        // Stays 0 when no file name matches the current language, so the first language is
        // preselected.
        int selectedIndex = 0;

        // Titles and files are built in step, so the combo box value at an index is that
        // language's file name. E.g. list [en, fr] with current "fr" gives selectedIndex 1.
        for (int i = 0; i < this._languageList.Count; i++)
        {
            LocalizableConfig config = null;
            if (this._languageList[i] != null)
            {
                config = this._languageList[i];
            }
         
            // Each config's Title is itself a localization key.
            titles.Add(Common.LocalizedStringForKey(config.Title));

                files.Add(config.FileName);

            if (config.FileName == currentLanguage)
            {
                selectedIndex = i;
            }
        }

        this._mainNode.mainNode.languageBtn.items = titles.ToArray();
        this._mainNode.mainNode.languageBtn.values = files.ToArray();
        this._mainNode.mainNode.languageBtn.selectedIndex = selectedIndex;

        this._mainNode.mainNode.musicBtn.onClick.Add(this.MusicBtnEvent);
        this._mainNode.mainNode.soundBtn.onClick.Add(this.SoundEffectBtnEvent);
        // Toggles start from the stored switch settings.
        this.ReloadGameVoiceView();
        this._mainNode.mainNode.restireBtn.onClick.Add(this.RestoreBtnEvent);
        this._mainNode.mainNode.supportBtn.onClick.Add(this.GotoFeedback);
    }



    private void LanguageBtnEvent()
    {
        // value is the file name taken from the values array, which ChangeLanguage expects.
        this.ChangeLanguage(this._mainNode.mainNode.languageBtn.value);

    }

    private void ListItemRenderer(int index, GObject obj)
    {
        LocalizableConfig config = ListConvert.objectValue(this._languageList, index);
        string fileName = config.FileName;
        bool isSelected =
            ConfigHandler<LocalizableDataHandler>.Instance.IsSelectLanguageStatus(fileName);

        LanguageCellNode languageCellNode = obj as LanguageCellNode;
        languageCellNode.title = Common.LocalizedStringForKey(config.Title);
        languageCellNode.selectStatus.selectedIndex = !isSelected ? 0 : 1;
        languageCellNode.data = config;

    }

    private void onClickLanguageItem(EventContext context)
    {
        LanguageCellNode cellNode = context.data as LanguageCellNode;

        LocalizableConfig dict = cellNode.data as LocalizableConfig;

        string cacheFileName = Common.GetCurrentLanguage();
        if (dict.FileName == cacheFileName)
        {
            return;
        }

        string title = Common.LocalizedStringForKey("LANGUAGE SETTINGS");
        string message = Common.LocalizedStringForKey("ARE YOU SURE YOU WANT TO CHANGE THE LANGUAGE SETTINGS?");
        var win = new SimpleAlertWindow(title, message, delegate ()
        {
            ChangeLanguage(dict.FileName);
        }, null);

        SingletonData<PopupManager>.Instance.ShowWindow(win);
    }


    /// <summary>
    /// Order matters here. All windows, this one included, are hidden and the common package
    /// removed first. The language is stored before localization data and caches are reloaded, and
    /// the default font is set before the common package is added back. Reloading the "main" scene
    /// comes last, so the UI is rebuilt under the new language.
    /// </summary>
    private void ChangeLanguage(string fileName)
    {
        SingletonData<PopupManager>.Instance.HideAllWindow();
        SingletonData<SettingManager>.Instance.RemoveCommonPackage();
        Common.SetCurrentLanguage(fileName);

        ConfigHandler<LocalizableDataHandler>.Instance.ReloadCurrentLocalizable();
        ConfigHandler<LocalizableDataHandler>.Instance.ReloadFairyLocalizable();
        SingletonData<CacheManager>.Instance.CleanLanguageCaches();
        ConfigHandler<ModuleManager>.Instance.ChangeLanguage();

        SingletonData<SettingManager>.Instance.SetDefaultFont(fileName);

        SingletonData<SettingManager>.Instance.AddCommonPackage();
        SingletonData<PopupManager>.Instance.ReloadEducationScene("main");
    }

    /// <summary>
    /// Flips the stored music switch, applies it, syncs the buttons, then restarts "EducationBGM"
    /// under the new setting.
    /// </summary>
    private void MusicBtnEvent()
    {
        bool sw = SoundManager.getMusicSwitchSetting();
        SoundManager.setMusicSwitchSetting(!sw);
        SoundManager.configMusic();
        ReloadGameVoiceView();
        SoundManager.replayMusicAfterSetting("EducationBGM");
    }
    /// <summary>
    /// Same flow for sound effects, with no music restart.
    /// </summary>
    private void SoundEffectBtnEvent()
    {
        bool sw = SoundManager.getSFXSwitchSetting();
        SoundManager.setSFXSwitchSetting(!sw);
        SoundManager.configSFX();
        ReloadGameVoiceView();
    }
    /// <summary>
    /// Button states come from SoundManager rather than from the buttons, so they always mirror the
    /// stored settings.
    /// </summary>
    private void ReloadGameVoiceView()
    {
        bool musicSw = SoundManager.getMusicSwitchSetting();
        this._mainNode.mainNode.musicBtn.selected = musicSw;
        bool soundSw = SoundManager.getSFXSwitchSetting();
        this._mainNode.mainNode.soundBtn.selected = soundSw;
    }

    

    private void RestoreBtnEvent()
    {
        // Restore runs only when IAPManager asks for a restore button. Otherwise the localized
        // "unsubscribedtips" alert is shown.
        if (GamePurchasing.IAPManager.Instance.NeedRestoreButton())
        {
            GamePurchasing.IAPManager.Instance.RestorePurchasedProducts(this.OnRestoredSubscription);
        }
        else
        {
            SimpleAlertWindow win = new CommonUI.SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("unsubscribedtips"));
            SingletonData<PopupManager>.Instance.ShowWindow(win);
        }
    }

    private void OnRestoredSubscription(bool success)
    {
        Debug.Log("OnRestoredSubscription");
    }

    private void GotoFeedback()
    {
        // The subject nests two localized strings: AppName goes into the "{0} feedback" pattern.
        string subject = string.Format(Common.LocalizedStringForKey("{0} feedback"), Common.LocalizedStringForKey("AppName"));
        string body = "";
        // The app's version is placed into the localized "version:{0}" text passed with the mail.
        string info = string.Format(Common.LocalizedStringForKey("version:{0}"), Application.version);
        GamePurchasing.IAPManager.Instance.SendMail(subject, body, info, Common.LocalizedStringForKey("OkTitle"), Common.LocalizedStringForKey("CancelTitle"), Common.LocalizedStringForKey("OkTitle"));
    }
}
