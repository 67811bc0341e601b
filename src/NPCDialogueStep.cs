/*
 * NPC step whose StepPrepare does its base work at most once, until StepComplete or StepEnd clears
 * the guard.
 */
using FairyGUI;
using UnityEngine;

public class NPCDialogueStep : NPCGuideStep
{
    private bool _doPrepare;

    public NPCDialogueStep()
    {
    }

    public override void StepPrepare()
    {
        // The guard is set even when the step is destroyed, so a destroyed step skips preparation
        // and repeated calls do nothing.
        if (_doPrepare == true)
            return;

        _doPrepare = true;
        if (_isDestroyed)
            return;
        base.StepPrepare();
    }

    public override void StepComplete()
    {
        _doPrepare = false;
        base.StepComplete();
    }

    public override void StepEnd()
    {
        _doPrepare = false;
        base.StepEnd();
    }
}
