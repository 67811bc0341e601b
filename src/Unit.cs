/*
 * Base class for objects in the education scene. Each is built by class name through
 * DataUtils.getObject and shaped by overridable hooks. getUnit sets mainNode and then calls
 * createNow. createNow runs Awake, stores the parameters, then calls prepareCreate, createNode,
 * createBody and createExtraParts in that order. deleteNow runs the matching delete hooks in
 * reverse, drops mainNode and calls OnDestroy. The shortcut properties reach the shared
 * notification center, rule manager, data and unit manager through mainNode, so they throw a
 * NullReferenceException once mainNode is null.
 */
using UnityEngine;
using System.Collections.Generic;
using EducationUI;

public class Unit : NSObject
{
    /// <summary>
    /// Holds the parameters given to createNow. UnitManager passes null for the table.
    /// </summary>
    protected Dictionary<string, object> _config;

    /// <summary>
    /// Index of this unit's list in UnitManager. It is set after creation, so it is still 0 inside
    /// the create hooks.
    /// </summary>
    public int group = 0;

    /// <summary>
    /// UnitManager.update checks this flag after ticking. It calls deleteNow on each flagged unit
    /// and then drops it from its list.
    /// </summary>
    public bool deleteLater = false;
    public FairyGUI.GComponent node;

    private Dictionary<string, object> _otherInfo;
    public UnitOtherData otherData;

    public EducationNode mainNode;

    public Unit()
    {

    }

    public SkillManager skillManager
    {
        get;
        private set;
    }

    /// <summary>
    /// Read in Awake to build the skill manager, so a subclass override supplies that unit type's
    /// skill configs.
    /// </summary>
    public virtual Dictionary<string, SkillConfigObject> skillConfigPlist
    {
        get
        {
            return SingletonData<DataUtils>.Instance.unitSkillConfig;
        }
    }

    #region  createAndDestroy

    public static Unit getUnit(EducationNode mainNode, string className, Dictionary<string, object> userInfo)
    {
        Unit unit = SingletonData<DataUtils>.Instance.getObject<Unit>(className);
        // mainNode is set before createNow, so the create hooks can already use the shortcut
        // properties.
        unit.mainNode = mainNode;
        unit.createNow(userInfo);
        return unit;
    }

    /// <summary>
    /// Called from createNow. Each call replaces the skill manager and both info stores with new
    /// ones and clears deleteLater.
    /// </summary>
    protected virtual void Awake()
    {
        this.skillManager = new SkillManager(this.skillConfigPlist);
        this.skillManager.unit = this;

        this._otherInfo = new Dictionary<string, object>();

        this.otherData = new UnitOtherData();

        this.deleteLater = false;
    }

    public virtual void createNow(Dictionary<string, object> parameters)
    {
        // Awake must come first because the hooks and update depend on skillManager and
        // _otherInfo.
        this.Awake();
        this._config = parameters;

        this.prepareCreate();

        this.createNode();
        this.createBody();
        this.createExtraParts();
    }


    protected virtual void prepareCreate()
    {

    }

    protected virtual void createNode()
    {

    }

    protected virtual void createBody()
    {

    }

    protected virtual void createExtraParts()
    {

    }

    protected virtual void createSkeletonNode()
    {

    }

    public virtual void update(float dt)
    {
        this.skillManager.update(dt);
        // Each tick runs update and then midUpdate, in that order.
        this.skillManager.midUpdate(dt);
    }

    protected virtual void deleteExtraParts()
    {
        // Runs first in deleteNow, so skills stop before the body and node hooks run.
        this.skillManager.stop();
        this._otherInfo.Clear();
        this.otherData.clear();
    }

    protected virtual void deleteBody()
    {

    }

    protected virtual void deleteNode()
    {

    }

    public virtual void deleteNow()
    {
        this.deleteExtraParts();
        this.deleteBody();
        this.deleteNode();

        // Cleared only after the delete hooks, which may still reach managers through mainNode.
        this.mainNode = null;

        this.OnDestroy();
    }

    protected virtual void OnDestroy()
    {

    }

    #endregion


    #region  quick properties

    public GameLib.NotificationCenter.NotificationCenter noticeCenter
    {
        get
        {
            return this.mainNode.noticeCenter;
        }
    }

    public RuleManager ruleMgr
    {
        get
        {
            return this.mainNode.ruleMgr;
        }
    }

    public EducationData mainData
    {
        get
        {
            return this.mainNode.mainData;
        }
    }

    public UnitManager unitMgr
    {
        get
        {
            return this.mainNode.unitMgr;
        }
    }
    #endregion


    #region  otherInfo

    public void setOtherInfo(string key, object value)
    {
        this._otherInfo[key] = value;
    }

    public object getOtherInfo(string key)
    {
        // Reads through DictionaryConvert. The typed getters below fall back to 0, 0, false or the
        // given default when the key is absent.
        return DictionaryConvert.objectValue(this._otherInfo, key);
    }

    public int getIntFromOtherInfo(string key)
    {
        return DictionaryConvert.intValue(this._otherInfo, key, 0);
    }

    public float getFloatFromOtherInfo(string key)
    {
        return DictionaryConvert.floatValue(this._otherInfo, key, 0);
    }


    public bool getBoolFromOtherInfo(string key)
    {
        return DictionaryConvert.boolValue(this._otherInfo, key, false);
    }

    public string getStringFromOtherInfo(string key, string defaultValue = null)
    {
        return DictionaryConvert.stringValue(this._otherInfo, key, defaultValue);
    }

    public void removeOtherInfo(string key)
    {
        // Removing a missing key is a no-op.
        if (!this._otherInfo.ContainsKey(key))
        {
            return;
        }
        this._otherInfo.Remove(key);
    }

    #endregion


    #region skill

    public void triggerSkillInterval(string t, string tag, bool needReset, Dictionary<string, object> parameters, bool needRemove = false)
    {
        // Passes 0 for the extra argument of the skill manager's trigger.
        this.skillManager.triggerSkillInterval(t, tag, needReset, parameters, 0, needRemove);
    }

    public void removeSkillByTag(string tag)
    {
        this.skillManager.removeSkillByTag(tag);
    }

    #endregion
}
