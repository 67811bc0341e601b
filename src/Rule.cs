/*
 * Base class for game rules, each attached to one owning node. A rule reaches the notification
 * center, rule manager, data and unit manager through mainNode, so mainNode must be set before any
 * of them is read; RuleManager.addRule sets it and then calls start. updateStatus sends a status
 * change once to one of four empty virtual hooks. update runs every frame and calls the update
 * hook that matches the node's current status, unless the rule is paused. stop unregisters the
 * rule from both notification centers, detaches it from the node and pauses it.
 */
using System.Collections.Generic;
using UnityEngine;
using EducationUI;

public class Rule
{
    public string name;
    /// <summary>
    /// Each of these accessors reads through mainNode on every access, so it throws a
    /// NullReferenceException once stop has cleared mainNode.
    /// </summary>
    public GameLib.NotificationCenter.NotificationCenter noticeCenter { get { return mainNode.noticeCenter; } }
    public RuleManager ruleMgr { get { return mainNode.ruleMgr; } }
    public EducationData mainData { get { return mainNode.mainData; } }
    public UnitManager unitMgr { get { return mainNode.unitMgr; } }
    public EducationNode mainNode;
    public bool paused;
    
    /// <summary>
    /// Keeps the dictionary passed to the constructor as is, protected so subclasses can read their
    /// settings from it.
    /// </summary>
    protected Dictionary<string, object> _config;

   #region Instance Members
    public Rule(Dictionary<string, object> parameters)
    {
        _config = parameters;
    }
    #endregion

    #region Init/Uninit
    public virtual void updateStatus(GameStatus status)
    {
        if (status == GameStatus.Start)
            startGame();
        else if (status == GameStatus.Progress)
            progressGame();
        else if (status == GameStatus.Stop)
            stopGame();
        else if (status == GameStatus.Over)
            overGame();
    }

    public virtual void update(float dt)
    {
        // Returning here keeps a stopped rule from touching mainNode, which stop sets to null
        // while also setting paused.
        if (paused)
            return;
        // The status is read again on each frame, so a change made on the node takes effect on the
        // next update without calling updateStatus.
        GameStatus status = mainNode.status;
        if (status == GameStatus.Start)
            startUpdate(dt);
        else if (status == GameStatus.Progress)
            progressUpdate(dt);
        else if (status == GameStatus.Stop)
            stopUpdate(dt);
        else if (status == GameStatus.Over)
            overUpdate(dt);
    }

    public virtual void stop()
    {
        // This must run before mainNode is cleared below, because noticeCenter reads mainNode.
        noticeCenter.RemoveRegister(this);
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister(this);
        mainNode = null;
        paused = true;
    }

    #endregion
    public virtual void start()
    {
    }
    public virtual void startGame()
    {

    }

    public virtual void progressGame()
    {

    }

    public virtual void stopGame()
    {

    }

    public virtual void overGame()
    {

    }
    public virtual void startUpdate(float dt)
    {

    }

    public virtual void progressUpdate(float dt)
    {

    }

    public virtual void stopUpdate(float dt)
    {

    }

    public virtual void overUpdate(float dt)
    {

    }

}
