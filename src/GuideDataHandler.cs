/*
 * Drives the tutorial guides: keeps one progress record per guide in the user data, builds the
 * list of guides still to run and saves progress when a guide stops. User-data load first makes
 * sure each guide not marked Discard has a record, marking it complete when a related guide
 * already is, then rebuilds GuideDataList from the incomplete ones in config Order. While a guide
 * runs, CurrentGuideData and IsGuiding are set; StopGuideData saves its counts according to its
 * config flags, refreshes it from the record and clears both.
 */
using System.Collections.Generic;
using System.Linq;
using Config;
using GameLib.NotificationCenter;
using UnityEngine;
using Utility;
using Debug = Utility.Debug;

public class GuideId
{
    public const int GuideId1 = 1;
    public const int GuideId3 = 3;
}

/// <summary>
/// Names posted through PostNotification, which drops them unless a guide is running.
/// </summary>
public class GuideNotification
{
    public const string PopupWindowOnShowNotification = "PopupWindowOnShowNotification";
    public const string PopupWindowOnHideNotification = "PopupWindowOnHideNotification";
    public const string PopupWindowWillHideNotification = "PopupWindowWillHideNotification";
    public const string TouchGuideLayerMaskNotification = "TouchGuideLayerMaskNotification";
    public const string BackHomeGuideCheckNotification = "BackHomeGuideCheckNotification";
    public const string GuideStepInTouchBlockButtonNotification = "GuideStepInTouchBlockButtonNotification";
    public const string Guide2CheckNotification = "Guide2CheckNotification";
    public const string Guide5CheckNotification = "Guide5CheckNotification";
}

internal sealed class GuideDataHandler : DataHandler<GuideDataHandler>
{
    public Dictionary<string, object> IconDictionary = new Dictionary<string, object>();
    public bool IsGuiding;
    public GuideData CurrentGuideData;
    private GuideConfigRoot _guideConfigRoot;

    public ExtendList<GuideData> GuideDataList { get; private set; }

    protected override void OnInit()
    {
        _configRelativeURL = "guide.bytes";
        _tableName = "guide";
        GuideDataList = new ExtendList<GuideData>();
        CurrentGuideData = null;
        isProtobuf = true;
    }

    public override void CleanCacheData()
    {
        CurrentGuideData = null;
        IsGuiding = false;
        foreach (var item in GuideDataList.ToArray)
        {
            item.GuideConfig.Stop();
        }
        GuideDataList.Clear();
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        _guideConfigRoot = GuideConfigRoot.Parser.ParseFrom(textAsset.bytes);
    }

    protected override void OnLoadUserData()
    {
        // Records must exist before the list is built, since InitConfig reads them.
        CheckReloadLocalAndServerData();

        InitGuideDataList();
    }


    public GuideConfig GetGuideConfig(int guideId)
    {
        return _guideConfigRoot.Config.objectValue(guideId, (GuideConfig) null);
    }

    private void CheckReloadLocalAndServerData()
    {
        var needSave = false;
        var guideConfigs = _guideConfigRoot.Config;
        foreach (var keyValuePair in guideConfigs)
        {
            var config = keyValuePair.Value;
            if (config.Discard)
            {
                continue;
            }

            var guideId = config.Id;

            // Records are keyed by the guide id as a string.
            var data = DictionaryConvert.dictionaryValue<string, object>(_userData, guideId.toString());
            var initData = false;
            //如果没有，就创建一个然后保存下来
            //这个东西应该是在初始化的时候添加到本地的
            //如果不存在的话，就进行添加
            if (data == null)
            {
                // Default record for a guide seen for the first time: zero counts, step 0, not
                // complete.
                data = new Dictionary<string, object>();
                data.Add("id", guideId);
                data.Add("triggerCount", 0);
                data.Add("completeCount", 0);
                data.Add("stepId", 0);
                data.Add("complete", false);
                initData = true;
            }

            if (!DictionaryConvert.boolValue(data, "complete"))
            {
                //本地数据为未完成，检查关联id是否完成
                if (CheckRelevanceCanComplete(config))
                {
                    // Completion by a related guide is written to the record and forces one save
                    // at the end.
                    data["complete"] = true;
                    needSave = true;
                }

                //本地数据为未完成，检查是否在未缓存数据中 Config.NotSave
                if (CheckNotSaveCanComplete(config))
                {
                    data["complete"] = true;
                    needSave = true;
                }
            }

            //创建一个guide的配置
            if (initData)
            {
                // New records go into _userData only after the checks, so a related-guide check in
                // this loop sees records added for earlier guides but not this one.
                _userData.Add(guideId.toString(), data);
                needSave = true;
            }
        }

        if (needSave)
        {
            // At most one save per load, and none when nothing changed.
            SaveUserData();
        }
    }

    //每次状态改变的时候会进行刷新
    private void InitGuideDataList()
    {
        // Stops each old guide's config before the list is emptied and rebuilt.
        if (GuideDataList.Count > 0)
        {
            foreach (var item in GuideDataList.ToArray)
            {
                item.GuideConfig.Stop();
            }
            GuideDataList.Clear();
        }

        InitConfig();
    }

    //只从配置表进行初始化
    //将所有需要进行检测的引导数据加载进来
    private void InitConfig()
    {
        var guideConfigs = _guideConfigRoot.Config;
        foreach (var keyValuePair in guideConfigs)
        {
            var config = keyValuePair.Value;
            if (config.Discard)
            {
                continue;
            }

            var guideId = config.Id;
            //获取到本地数据，然后进行展示和存储
            var data = GetGuideData(guideId);
            var guideData = new GuideData();
            guideData.ReloadData(data);
            guideData.UpdateGuideConfig(config);
            // Init runs for every non-discarded config, complete or not; only incomplete guides
            // enter the list.
            config.Init();
            if (guideData.Complete == false)
            {
                GuideDataList.Add(guideData);
            }
        }

        // Sorted ascending by Order before conditions are created, so CreateCondition runs in that
        // order and only on the kept guides.
        GuideDataList.Sort((x, y) => { return x.GuideConfig.Order.CompareTo(y.GuideConfig.Order); });

        foreach (var item in GuideDataList.ToArray)
        {
            item.GuideConfig.CreateCondition();
        }
    }

    /// <summary>
    /// /关联的引导有完成的就不开启，作为第三方的引导已经完成
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    private bool CheckRelevanceCanComplete(GuideConfig config)
    {
        // A guide counts as done when any related id has a stored record marked complete; a
        // related id without a record does not count.
        if (config.RelevanceIds != null)
        {
            foreach (var guideId in config.RelevanceIds)
            {
                var data = DictionaryConvert.dictionaryValue<string, object>(_userData, guideId.toString());
                if (data != null
                    && DictionaryConvert.boolValue(data, "complete"))
                {
                    return true;
                }
            }
        }

        return false;
    }

    private bool CheckNotSaveCanComplete(GuideConfig config)
    {
        if (config == null)
        {
            return false;
        }

        return false;
    }

    public void CheckNotSaveCanSave(GuideConfig config)
    {
        if (config == null)
        {
            return;
        }
    }

    //这个函数作为临时函数，现在在引导数据存储的时候，比较慢，因为引导没有配置，每次都需要存储一下。
    public void TestCompleteAllGuide()
    {
        foreach (var gData in GuideDataList.ToArray)
        {
            var data = DictionaryConvert.dictionaryValue<string, object>(_userData, gData.GuideConfig.Id.toString());
            // Adding the full limits to counts that start at zero or more makes CompleteCount
            // reach CompleteLimit, so Complete ends up true.
            gData.CompleteCount += gData.GuideConfig.CompleteLimit;
            gData.TriggerCount += gData.GuideConfig.Trigger.Limit;
            gData.Complete = gData.CompleteCount >= gData.GuideConfig.CompleteLimit;
            data["triggerCount"] = gData.TriggerCount;
            data["completeCount"] = gData.CompleteCount;
            data["complete"] = gData.Complete;
            //写入数据缓存
            SetUserData(gData.GuideConfig.Id.toString(), data, false);
            gData.ReloadData(data);
            gData.GuideConfig.Stop();
        }
        //保存所有的本地缓存数据
        SaveUserData();
    }


    //所有的引导都已经完成。
    public bool CheckAllGuideComplete()
    {
        // Also true when the list is empty.
        var complete = true;
        foreach (var item in GuideDataList.ToArray)
        {
            if (!item.Complete)
            {
                complete = false;
                break;
            }
        }

        return complete;
    }

    //每个引导数据
    public Dictionary<string, object> GetGuideData(int guideId)
    {
        return DictionaryConvert.dictionaryValue<string, object>(_userData, guideId.toString());
    }

    //仅仅是被激活过的引导
    public GuideData GetGuideInstanceData(int guideId)
    {
        // Searches only GuideDataList, so guides already complete at load or discarded return
        // null.
        foreach (var item in GuideDataList.ToArray)
        {
            if (item.GuideConfig.Id == guideId)
            {
                return item;
            }
        }

        return null;
    }

    //获取当前引导的完成状态
    public bool GetGuideComplete(int guideId)
    {
        // Reads the stored record, not the in-memory instance; a missing record reads as not
        // complete.
        var data = GetGuideData(guideId);
        if (data == null)
        {
            //假如这里找不到数据，就返回这个数据并没有完成
            return false;
        }

        return data.boolValue("complete");
    }

    public bool HadAreaIntensifyGuide()
    {
        return false;
    }

    public void CheckGuideTrigger(GuideData guideData)
    {
        // Saves CurrentGuideData's progress, so a current guide must be set whenever this reports
        // a trigger.
        var trigger =guideData.GuideConfig.CheckGuideTriggere();
        if (trigger && CurrentGuideData.GuideConfig.TriggerToSaveData)
        {
            SaveGuideToDataBase();
        }
    }

    public void StopGuideData()
    {
        if (CurrentGuideData == null)
        {
            return;
        }

        Global.Instance.RemoveGuideLayerNode();
        //统一在这里存储
        if (!CurrentGuideData.GuideConfig.TriggerToSaveData)
        {
            // Guides flagged TriggerToSaveData save through CheckGuideTrigger instead; the rest
            // save here, either always or, with CheckLastStepToSaveData, only on the last step.
            if (!CurrentGuideData.GuideConfig.CheckLastStepToSaveData)
            {
                SaveGuideToDataBase();
            }
            else
            {
                if (CurrentGuideData.GuideConfig.IsLastStep)
                {
                    SaveGuideToDataBase();
                }
            }
        }

        // Reload from the record so Complete reflects the counts just saved; a completed guide's
        // config is then stopped.
        var data = GetGuideData(CurrentGuideData.GuideConfig.Id);
        CurrentGuideData.ReloadData(data);
        if (CurrentGuideData.Complete)
        {
            CurrentGuideData.GuideConfig.Stop();
        }
        CheckNotSaveCanSave(CurrentGuideData.GuideConfig);
        // Cleared last, because the save and reload above read CurrentGuideData.
        CurrentGuideData = null;
        IsGuiding = false;
    }

    public void EndGuideData()
    {
        StopGuideData();
        // Hands control back to the user, then queues and plays the GuideUnlockSystem animation.
        Global.Instance.controlType = GlobalControlType.User;
        SingletonData<PopupManager>.Instance.AddAnimation(AnimationOption.GuideUnlockSystem);
        SingletonData<PopupManager>.Instance.TriggerAniOption();
    }

    /// <summary>
    /// 根据固定的guideId，保存引导的数据
    /// </summary>
    /// <param name="guideId"></param>
    public void SaveCompleteGuideDataWithGuideId(int guideId)
    {
        var gData = GetGuideInstanceData(guideId);
        if (gData == null)
        {
            return;
        }

        var complete = GetGuideComplete(guideId);
        if (complete)
        {
            return;
        }
    }


    // 存储多步骤引导的数据，每一步都需要进行存储
    public void StepCompleteGuideData(GuideData guideData, int stepId)
    {
        if (guideData == null)
        {
            return;
        }

        var data = GetGuideData(guideData.GuideConfig.Id);
        // Expects the guide's record to exist; each step resets the upload mark so the new step is
        // tracked as not uploaded.
        data["stepId"] = stepId;
        //标记是否上传过，多步骤引导的时候，每一步上传之后，应该修改这个属性。
        data["isUpload"] = false;
        SetUserData(guideData.GuideConfig.Id.toString(), data);
    }

    // 存储数据
    private void SaveGuideToDataBase()
    {
        // NotSave guides keep no progress. Otherwise both counts rise by one and Complete is set
        // once CompleteCount reaches CompleteLimit; with a limit of 2, the first stop leaves it
        // incomplete and the second completes it.
        if (!CurrentGuideData.GuideConfig.NotSave)
        {
            var data = DictionaryConvert.dictionaryValue<string, object>(_userData,
                CurrentGuideData.GuideConfig.Id.toString());
            CurrentGuideData.CompleteCount++;
            CurrentGuideData.TriggerCount++;
            CurrentGuideData.Complete = CurrentGuideData.CompleteCount >= CurrentGuideData.GuideConfig.CompleteLimit;
            data["triggerCount"] = CurrentGuideData.TriggerCount;
            data["completeCount"] = CurrentGuideData.CompleteCount;
            data["complete"] = CurrentGuideData.Complete;


            SetUserData(CurrentGuideData.GuideConfig.Id.toString(), data);
        }
    }


    public void UpdateGuideStepStatus()
    {
        if (!IsGuiding)
        {
            return;
        }

        if (CurrentGuideData != null)
        {
            CurrentGuideData.GuideConfig.UpdateStatus();
        }
    }

    public static void PostNotification(string notificationName, object source = null, object userInfo = null)
    {
        // Notifications are dropped entirely when no guide is running.
        if (DataHandler<GuideDataHandler>.Instance.IsGuiding)
        {
            NotificationCenter.Default.Post(notificationName, source, userInfo);
        }
    }
}
