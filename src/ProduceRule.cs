/*
 * Produces foods on two timers during a game. Once per second, produceUpdate tries every pending
 * produce entry and drops the entries that were created. Every produceInterval, autoProduceUpdate
 * creates an automatic food with operate code 3. Both timers stop while the guide with id 1 is
 * running.
 */
using System.Collections.Generic;
using SimpleJSON;
using GameLib.NotificationCenter;
using FairyGUI;
using Spine.Unity;

public class ProduceRule : Rule {

	float _currentDelay;
	float _delay;

	float _currentProduceDelay;

	List<FoodProduceData> _produceDatas;

    public ProduceRule(Dictionary<string, object> parameters) : base(parameters) {

    }

    public override void startGame() {
        base.startGame();

        _produceDatas = DataHandler<FoodDataHandler>.Instance.produceDatas;

        _currentDelay = 0;
        _delay = mainData.produceInterval;
    }

    public override void progressUpdate(float dt) {
        base.progressUpdate(dt);

        // During that guide both timers pause rather than reset, because neither is advanced.
        if (DataHandler<GuideDataHandler>.Instance.IsGuiding && DataHandler<GuideDataHandler>.Instance.CurrentGuideData.GuideConfig.Id == 1) {
        	return;
        }

        produceUpdate(dt);
        autoProduceUpdate(dt);
    }

    private void autoProduceUpdate(float dt) {
    	_currentDelay += dt;
    	if (_currentDelay < _delay) {
    		return;
    	}

    	// Resetting to 0 discards any time left over past _delay.
    	_currentDelay = 0;
    	int foodId = mainNode.mainData.getFoodAutoId();
		unitMgr.createFoodByOperate(foodId, 3);
    }

    private void produceUpdate(float dt) {
    	_currentProduceDelay += dt;
    	if (_currentProduceDelay < 1) {
    		return;
    	}

    	_currentProduceDelay = 0;

    	bool hasProduce = false;
    	foreach (FoodProduceData produceData in _produceDatas) {
    		// Entries that fail stay in the list and are retried one second later.
    		bool result = unitMgr.createFoodByOperate(produceData.id, produceData.source);
    		if (result) {
    			produceData.deleteLater = true;
    			hasProduce = true;
			}
    	}

    	if (hasProduce) {
    		// Removal waits until after the loop because the list cannot be changed during
    		// foreach, and the save happens only when something was produced.
    		_produceDatas.RemoveAll(x => x.deleteLater);
    		mainData.saveFood();
    	}
    }
}
