/*
 * Posts guide check notifications after periods with no touches: Guide2CheckNotification after 10
 * and Guide5CheckNotification after 7, in the same units as dt. Any touch on the stage resets both
 * timers. The touch handler is added in startGame and removed in stopGame.
 */
using System.Collections.Generic;
using SimpleJSON;
using GameLib.NotificationCenter;
using FairyGUI;
using DG.Tweening;
using Spine.Unity;

public class TouchRule : Rule {

	float _currentGuide2Delay;
	float _guide2Delay;

	float _currentGuide5Delay;
	float _guide5Delay;

    public TouchRule(Dictionary<string, object> parameters) : base(parameters) {

    }

    public override void startGame() {
        base.startGame();

        _currentGuide2Delay = 0;
        _guide2Delay = 10f;

        _currentGuide5Delay = 0;
        _guide5Delay = 7f;

        Stage.inst.onTouchBegin.Add(touchBegin);
    }

    public override void progressUpdate(float dt) {
        base.progressUpdate(dt);

        _currentGuide2Delay += dt;
        // The timer restarts after each post, so continued idling repeats the post every 10.
        if (_currentGuide2Delay >= _guide2Delay) {
        	_currentGuide2Delay = 0;
        	NotificationCenter.Default.Post("Guide2CheckNotification", null, null, false);
        }


        _currentGuide5Delay += dt;
        if (_currentGuide5Delay >= _guide5Delay) {
        	_currentGuide5Delay = 0;
        	NotificationCenter.Default.Post("Guide5CheckNotification", null, null, false);
        }
    }

    public override void stopGame() {
    	// Removed here so that touches no longer reach this rule once the game has stopped.
    	Stage.inst.onTouchBegin.Remove(touchBegin);
        base.stopGame();
    }

    private void touchBegin() {
    	_currentGuide2Delay = 0;
        _currentGuide5Delay = 0;
    }
}
