/*
 * Coordinates one game scene's state between the singleton data handlers (food, chefs, events,
 * gourmet visits, resources, subscription, user level) and the UI, which listens to the C# events
 * declared here. `preload` builds each subsystem in a set order and `stop` unhooks them. `update`
 * refreshes the gold and speed multipliers, steps the gourmet state machine and ticks ads and
 * subscription timers each frame. Mutations do not save directly: they mark a module name through
 * `addCacheData`, and `lateUpdate` (or losing focus) calls `SaveCacheData` once per marked module.
 * Much state comes from `currentEventData`, so `preloadEvent` must run before anything that reads
 * it.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using Google.Protobuf.Collections;
using System.Linq;
using IRGame;
using EducationUI;
using GameSDK;
using GameLib.UILib;
using GameLib.NotificationCenter;
using IREvent;

public delegate void OnChangeResource(int resourceId);
public delegate void OnChangeUserData();
public delegate void OnUnlockPlateData(PlateData plateData);
public delegate void OnCompleteUnlockPlateData(int unlockCount);
public delegate void OnChangeMaxFoodId(int maxFoodId);
public delegate void OnChangeLevel(int level);
public delegate void OnPrepareAppearGourmet(GourmetConfig gourmetConfig);
public delegate void OnAppearGourmet(GourmetConfig gourmetConfig);
public delegate void OnDisappearGourmet(GourmetConfig gourmetConfig);
public delegate void OnChangeChef();
public delegate void OnUnlockChef();
public delegate void OnReloadEventStatus();
public delegate void OnUnlockEvent(int id);
public delegate void OnExpireChange(ResourceMultipleData data);
public delegate void OnExpireOver(ResourceMultipleData data);

/// <summary>
/// Owns no game data itself; nearly every value is read from or written to a DataHandler or
/// ConfigHandler singleton, with small per-id caches kept here for derived numbers and UI wrapper
/// objects.
/// </summary>
public class EducationData {
	public EducationUI.EducationNode mainNode;


	public event  OnChangeResource changeResourceEvent;
	public event  OnChangeUserData changeUserDataEvent;
	public event  OnUnlockPlateData unlockPlateEvent;
	public event  OnCompleteUnlockPlateData completeUnlockPlateData;
	public event  OnChangeMaxFoodId changeMaxFoodIdEvent;
	public event  OnChangeLevel changeLevelEvent;
	public event  OnPrepareAppearGourmet prepareAppearGourmetEvent;
	public event  OnAppearGourmet appearGourmetEvent;
	public event  OnDisappearGourmet disappearGourmetEvent;
	public event  OnChangeChef changeChefEvent;
	public event  OnUnlockChef unlockChefEvent;
	public event  OnReloadEventStatus reloadEventStatusEvent;
	public event  OnUnlockEvent unlockEventEvent;
	public event OnExpireChange expireChangeEvent;
	public event OnExpireOver expireOverEvent;

	/// <summary>
	/// Set of module names waiting to be saved; `addCacheData` only ever stores 1, so marking the
	/// same module several times in a frame still saves it once.
	/// </summary>
	private Dictionary<string, int> _saveCacheCounts;

	/// <summary>
	/// Order matters: `preloadEvent` sets `currentEventData`, which `startResource` reads through
	/// `chefUnionFBResourceMultiple`; `startSubscription` must precede `preloadResourceOver`
	/// because `updateResource` reads the subscription multiplier object.
	/// </summary>
	public void preload()
	{
		_saveCacheCounts = new Dictionary<string, int>();
		
		Global.Instance.OnFocus += OnApplicationFocus;
		
		preloadEvent();

		startUser();

		startFood();
		
		startGourmet();

		startChef();

		startRightButton();
		
		startResource();

		startEvent();

		startSubscription();

		startFaceBook();

		
		// Computes `multipleGold` and `multipleSpeed` once with zero elapsed time so they are
		// valid before the first `update`.
		preloadResourceOver();
		
		// The notification's Source names the unlocked module ("chef", "event" or "gourmet");
		// other names are ignored by `unlockSystem`.
		NotificationCenter.Default.Register("UnlockSystem",
			this,
			(msg) =>
			{
				unlockSystem(msg.Source.toString(), msg.UserInfo as UnlockSystemData);	
			}
		);
	}
	
	public void update(float dt)
	{
		updateResource(dt);
		
		updateGourmet(dt);
		
		updateAds(dt);

		updateSubscription(dt);
	}
	
	/// <summary>
	/// Runs after all of the frame's `update` work, so every change made this frame is saved in one
	/// pass.
	/// </summary>
	public void lateUpdate(float dt)
	{
		lateUpdateCacheData(dt);
	}
	
	/// <summary>
	/// Clearing the event fields drops the scene's UI subscribers before the subsystems unhook
	/// their own handlers; `prepareAppearGourmetEvent` is not in this list and keeps its
	/// subscribers.
	/// </summary>
	public void stop(){
		changeResourceEvent = null;
		changeUserDataEvent = null;
		unlockPlateEvent = null;
		completeUnlockPlateData = null;
		changeMaxFoodIdEvent = null;
		changeLevelEvent = null;
		appearGourmetEvent = null;
		disappearGourmetEvent = null;
		changeChefEvent = null;
		unlockChefEvent = null;
		reloadEventStatusEvent = null;
		unlockEventEvent = null;
		expireChangeEvent = null;
		expireOverEvent = null;
		
		mainNode = null;
		
		
		stopFaceBook();
		
		stopSubscription();

		stopFood();

		stopUser();

		stopChef();

		stopEvent();
		
		Global.Instance.OnFocus -= OnApplicationFocus;
		
		NotificationCenter.Default.RemoveRegister("UnlockSystem", this, null);
	}

	/// <summary>
	/// Gaining focus pays out offline gold and re-applies multiplier expiry times; losing focus
	/// flushes pending saves at once instead of waiting for the next `lateUpdate`.
	/// </summary>
	private void OnApplicationFocus(bool focusStatus)
	{
		Debug.Log("OnApplicationFocus:" + focusStatus);
		if (focusStatus)
		{
			checkPopupOffline();
		}
		else
		{
			lateUpdateCacheData(0);
		}
		
		refreshExpireTime(focusStatus);
	}
	
	
	/// <summary>
	/// Each marked name must be a key of `moduleDatas`, otherwise the indexer throws; the set is
	/// cleared only after the loop because a Dictionary cannot be modified while it is enumerated.
	/// </summary>
	private void lateUpdateCacheData(float dt)
	{
		if (_saveCacheCounts.Count == 0)
			return;

		foreach (var kv in _saveCacheCounts)
		{
			var d = ConfigHandler<ModuleManager>.Instance.moduleDatas[kv.Key];
			d.SaveCacheData();
		}
		_saveCacheCounts.Clear();
	}
	
	private void addCacheData(string module)
	{
		_saveCacheCounts[module] = 1;
	}
	
	/// <summary>
	/// Saves every registered module whether or not it was marked, then drops the pending marks
	/// since they are now covered.
	/// </summary>
	private void saveCacheData()
	{
		Dictionary<string, IDataHandler> datas = ConfigHandler<ModuleManager>.Instance.moduleDatas;
		foreach (var kv in datas)
		{
			kv.Value.SaveCacheData();
		}
		_saveCacheCounts.Clear();
	}

	/// <summary>
	/// The "gourmet" branch restarts the gourmet state machine from Prepare with index 0, because
	/// `startGourmet` now finds the system unlocked.
	/// </summary>
	private void unlockSystem(string module, UnlockSystemData data){
		if (module == "chef")
		{
			unlockSystemChef();
		}
		else if (module == "event")
		{
			unlockSystemEvent(data);
		}
		else if (module == "gourmet")
		{
			startGourmet();
		}
	}
	
	
	
	/// <summary>
	/// All three must hold: the "adBuyFood" system is unlocked, the ads handler's countdown flag is
	/// set, and the handler allows a free ad for the current highest food id.
	/// </summary>
	public bool adsHadFree
	{
		get
		{
			var isUnlockSystem = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("adBuyFood", null, false);
			return isUnlockSystem && DataHandler<AdsDataHandler>.Instance.BuyFoodCountdown &&
			       DataHandler<AdsDataHandler>.Instance.GetCanShowAdFree(currentMaxId);
		}
	}
	
	public void updateAds(float dt)
	{
		DataHandler<AdsDataHandler>.Instance.UpdateRemainingTime();
	}
	
	/// <summary>
	/// Inside an event scene chefs and Facebook give no bonus (1); elsewhere the two bonuses are
	/// added, not multiplied, e.g. a chef multiple of 2 plus an addition of 0.5 gives 2.5.
	/// </summary>
	public float chefUnionFBResourceMultiple
	{
		get
		{
			return currentEventData.isEvent
				? 1
				: DataHandler<ChefDataHandler>.Instance.mutiplyGold + DataHandler<FacebookAdditionDataHandler>.Instance.Addition;
		}
	}
	
	
	//Chef
	Dictionary<int, ChefUIData> _chefUIDatas;
	private void startChef(){
		_chefUIDatas = new Dictionary<int, ChefUIData>();
	}
	
	private void stopChef(){
		_chefUIDatas.Clear();
	}
	
	/// <summary>
	/// Lazily creates one UI wrapper per chef id and returns the same instance on later calls, so
	/// UI state kept on it survives between lookups.
	/// </summary>
	public ChefUIData getChefUIData(ChefData d){
		ChefUIData e = null;
		if(!_chefUIDatas.TryGetValue(d.id, out e)){
			e = new ChefUIData(d, this);
			_chefUIDatas[d.id] = e;
		}
		return e;
	}

	public ChefUIData getChefUIDataById(int id)
	{
		// The indexer throws if `id` has no chef entry.
		var d = DataHandler<ChefDataHandler>.Instance.chefDatas[id];
		return getChefUIData(d);
	}
	
	public ChefData[] getChefDatas()
	{
		return DictionaryConvert.getValues(DataHandler<ChefDataHandler>.Instance.chefDatas);
	}
	
	/// <summary>
	/// Collects event-type chefs in the dictionary's enumeration order and stops as soon as `count`
	/// of them are found.
	/// </summary>
	public List<ChefData> getEventChefDatas(int count = 3)
	{
		var list = new List<ChefData>();
		foreach (var kv in DataHandler<ChefDataHandler>.Instance.chefDatas)
		{
			if (kv.Value.Config.type == ChefType.Event) list.Add(kv.Value);
			if (list.Count == count) break;
		}

		return list;
	}

	public List<ChefData> getChefDatasByStatus(int status)
	{
		var list = new List<ChefData>();
		foreach (var kv in DataHandler<ChefDataHandler>.Instance.chefDatas)
		{
			if (kv.Value.status == status) list.Add(kv.Value);
		}
		return list;
	}
	
	public List<ChefData> getUnlockChefDatas()
	{
		return getChefDatasByStatus(ChefStatus.Unlock);
	}

	/// <summary>
	/// Marks the chef multiplier as never expiring once the chef system unlocks, then tells
	/// listeners the chef state changed.
	/// </summary>
	public void unlockSystemChef(){
		ResourceMultipleData m = chefMultipleData;
		m.isPerpetual = true;
		changeChefEvent();
	}

	/// <summary>
	/// The multiplier value is recomputed because the unlock can change the chef handler's gold
	/// multiple; `multipleGold` itself picks this up on the next `updateResource`.
	/// </summary>
	public void unlockChef(ChefData data)
	{
		DataHandler<ChefDataHandler>.Instance.unlockChef(data);
		chefMultipleData.multiple = chefUnionFBResourceMultiple;
		unlockChefEvent();
		addCacheData("chef");
	}

	/// <summary>
	/// Moves every chef whose config names this event into the unlocking state; the chef module is
	/// marked for saving even when none match.
	/// </summary>
	private void unlockingChefByEventId(int eventId)
	{
		foreach (var kv in DataHandler<ChefDataHandler>.Instance.chefDatas)
		{
			if (kv.Value.Config.eventId == eventId)
			{
				DataHandler<ChefDataHandler>.Instance.unlockingChef(kv.Value);
			}
		}
		addCacheData("chef");
	}
	
	/// <summary>
	/// Food id 1 never has a collect reward, and `hasClaimFoodCollectReward` reports it as claimed.
	/// The record key is the food key with the id appended, e.g. key "X" and id 3 give "X3".
	/// Rewards are paid and the collect module saved only when the handler reports the claim
	/// recorded.
	/// </summary>
	public bool claimFoodCollectReward(string eventName ,string foodKey, int id)
	{
		if (id == 1)
		{
			return false;
		}
		
		var ok = DataHandler<CollectDataHandler>.Instance.saveClaimFoodReward(foodKey + id);
		if (ok)
		{
			var rewardList =  DataHandler<CollectDataHandler>.Instance.getRewardList(foodKey + id);
			if (rewardList != null)
			{
				claimReward(rewardList);
			}
			addCacheData("collect");
		}
		return ok;
	}

	public bool hasClaimFoodCollectReward(string foodKey, int id)
	{
		if (id == 1)
		{
			return true;
		}
		return DataHandler<CollectDataHandler>.Instance.getClaimFoodReward(foodKey + id);
	}
	
	/// <summary>
	/// Only the first reward entry is returned; null when the key has no reward list.
	/// </summary>
	public ObjectKeyCount getFoodCollectReward(string foodKey, int id)
	{
		var rewardList = DataHandler<CollectDataHandler>.Instance.getRewardList(foodKey + id);
		if (rewardList != null)
		{
			return rewardList[0];
		}
		return null;
	}
	
	/// <summary>
	/// True when any event has a food id it has reached (id &lt;= currentFoodId) whose reward is
	/// unclaimed, e.g. MaxFoodId 10 and currentFoodId 4 checks ids 1 to 10 but only ids 2 to 4 can
	/// return true, since id 1 counts as claimed.
	/// </summary>
	public bool hasClaimFoodCollectReward()
	{
		foreach (var eventData in allEventDataList)
		{
			for (int i = eventData.config.MaxFoodId,cnt=1; cnt <= i; cnt++)
			{
				var claimed = hasClaimFoodCollectReward(eventData.foodKey, cnt);
				var hasUnlock = cnt <= eventData.currentFoodId;
				if (!claimed && hasUnlock)
				{
					return true;
				}
			}
		}

		return false;
	}
	
	/// <summary>
	/// Same search as the parameterless `hasClaimFoodCollectReward`, returning the first matching
	/// event in `allEventDataList` order, or null.
	/// </summary>
	public EventData GetClaimFoodCollectRewardEventData()
	{
		foreach (var eventData in allEventDataList)
		{
			for (int i = eventData.config.MaxFoodId,cnt=1; cnt <= i; cnt++)
			{
				var claimed = hasClaimFoodCollectReward(eventData.foodKey, cnt);
				var hasUnlock = cnt <= eventData.currentFoodId;
				if (!claimed && hasUnlock)
				{
					return eventData;
				}
			}
		}

		return null;
	}
	
	/// <summary>
	/// Returns the lowest reached, unclaimed food id for this event, or 0 when there is none.
	/// </summary>
	public int GetClaimFoodCollectRewardFoodId(EventData eventData)
	{
		for (int i = eventData.config.MaxFoodId,cnt=1; cnt <= i; cnt++)
		{
			var claimed = hasClaimFoodCollectReward(eventData.foodKey, cnt);
			var hasUnlock = cnt <= eventData.currentFoodId;
			if (!claimed && hasUnlock)
			{
				return cnt;
			}
		}

		return 0;
	}



	//event
	public EventData currentEventData { get; private set; }
	
	/// <summary>
	/// `eventDataList` and `allEventDataList` are separate arrays kept by the handler; UI wrappers
	/// and reward scans use the full list, while unlock and display logic use `eventDataList`.
	/// </summary>
	public EventData[] eventDataList => DataHandler<EventDataHandler>.Instance.eventDataList;
	public EventData[] allEventDataList => DataHandler<EventDataHandler>.Instance.allEventDataList;
	private Dictionary<int, EventUIData> _eventUIDatas;
	
	/// <summary>
	/// Always false inside an event scene; elsewhere true when some event is unlocked but has no
	/// food produced yet.
	/// </summary>
	public bool hasJustUnlockEvent
	{
		get
		{
			if (currentEventData.isEvent) return false;
			var arr = eventDataList;
			foreach (var e in arr)
			{
				if (e.status == EventStatus.Unlock && e.currentFoodId == 0)
				{
					return true;
				}
			}

			return false;
		}
	}
	
	/// <summary>
	/// Relies on the numeric order of the status values: any status greater than Lock counts as
	/// unlocked.
	/// </summary>
	public bool hasUnlockEvent
	{
		get
		{
			if (currentEventData.isEvent) return false;
			foreach (var e in eventDataList)
			{
				if (e.status > EventStatus.Lock)
				{
					return true;
				}
			}

			return false;
		}
	}
	
	/// <summary>
	/// Picks the event that matches the current scene name, counts the entry, makes it the only one
	/// in `eventDataList` flagged as last entered, and hands its unlock-system callback to the
	/// unlock handler.
	/// </summary>
	private void preloadEvent()
	{
		Debug.Log("preloadEvent:" +  SingletonData<SettingManager>.Instance.currentSceneName);
		currentEventData = DataHandler<EventDataHandler>.Instance.getEventData(SingletonData<SettingManager>.Instance.currentSceneName);
		currentEventData.enterCount++;
		foreach (var e in eventDataList)
		{
			e.enterLast = false;
		}

		currentEventData.enterLast = true;
		
		DataHandler<UnlockSystemDataHandler>.Instance.updateUnlockSystem = currentEventData.updateUnlockSystem;
		addCacheData("event");
	}

	/// <summary>
	/// Builds one UI wrapper for every event up front, so `getEventUIData` only works for ids
	/// present in `allEventDataList`.
	/// </summary>
	private void startEvent(){
		_eventUIDatas = new Dictionary<int, EventUIData>();
		var arr = allEventDataList;
		foreach (var e in arr)
		{
			EventUIData d = new EventUIData(e, this);
			_eventUIDatas[e.id] = d;
		}
	}
	
	private void stopEvent()	{
		_eventUIDatas.Clear();
		
		DataHandler<EventDataHandler>.Instance.cleanUIData();
	}
	
	/// <summary>
	/// Throws for an unknown id; the wrapper is refreshed on every fetch so callers see current
	/// values.
	/// </summary>
	public EventUIData getEventUIData(int id){
		EventUIData d = _eventUIDatas[id];
		d.updateValue();
		return d;
	}


	
	/// <summary>
	/// Child system keys are event ids as strings; locked children are skipped, and chef unlocking
	/// and the reload/unlock events happen only when the handler reports the event unlock took
	/// effect.
	/// </summary>
	private void unlockSystemEvent(UnlockSystemData data)
	{
		foreach (var kv in data._childSystems)
		{
			var eventId = kv.Key;
			var systemData = kv.Value;
			if (!systemData.IsUnlocked)
				continue;

			int id = kv.Key.toInt();

			bool useful = DataHandler<EventDataHandler>.Instance.unlockEventById(id);
			if(useful)
			{
				unlockingChefByEventId(id);
				
				reloadEventStatusEvent();
				unlockEventEvent(id);
			}
		}
	}
	
	
	
	/// <summary>
	/// Returns true once the current event's food progress reaches the config's max id. The status
	/// change from Unlock to Close guards the reward, so repeated calls pay it only once.
	/// </summary>
	public bool checkEventOver(){
		if (!currentEventData.isEvent)
		{
			return false;
		}
			
		if (currentEventData.currentFoodId < maxId)
		{
			return false;
		}

		if (currentEventData.status == EventStatus.Unlock)
		{
			currentEventData.status = EventStatus.Close;
			claimReward(currentEventData.rewards);
			addCacheData("event");
		}
			
		return true;
	}

	/// <summary>
	/// Priority: the last unlocked event if it is an event, else the first locked event that is not
	/// coming soon, else the last event that is not coming soon, or null if every event is coming
	/// soon.
	/// </summary>
	public EventData getCurrentShowEventData()
	{
		var unlockEvent = GetLastUnlockEventData();
		if (unlockEvent.isEvent)
		{
			return unlockEvent;
		}
		
		foreach (var e in eventDataList)
		{
			if (e.status == EventStatus.Lock)
			{
				if (e.isComingSoon) continue;
				return e;
			}
		}
		
		EventData ret = null;
		foreach (var e in eventDataList)
		{
			if (!e.isComingSoon)
			{
				ret = e;
			}
		}
		return ret;
	}
	
	/// <summary>
	/// The last unlocked, not-coming-soon event in list order wins; with none, the current scene's
	/// event is returned.
	/// </summary>
	public EventData GetLastUnlockEventData()
	{
		EventData curEvent = currentEventData;
		foreach (var e in eventDataList)
		{
			if (e.status == EventStatus.Unlock)
			{
				if (e.isComingSoon) continue;
				curEvent = e;
			}
		}
		return curEvent;
	}
	
	/// <summary>
	/// The same handler runs on login failure and login end, so the chef/Facebook multiplier is
	/// recomputed whichever way login finishes.
	/// </summary>
	void startFaceBook()
	{
		DataHandler<FacebookManager>.Instance.LoginFailEvent += refreshFacebookMultiply;
		DataHandler<UserBaseDataHandler>.Instance.FacebookLoginFailEvent += refreshFacebookMultiply;
		DataHandler<UserBaseDataHandler>.Instance.FacebookLoginEndEvent += refreshFacebookMultiply;
	}
	
	void stopFaceBook()
	{
		
		DataHandler<FacebookManager>.Instance.LoginFailEvent -= refreshFacebookMultiply;
		DataHandler<UserBaseDataHandler>.Instance.FacebookLoginFailEvent -= refreshFacebookMultiply;
		DataHandler<UserBaseDataHandler>.Instance.FacebookLoginEndEvent -= refreshFacebookMultiply;
	}
	
	/// <summary>
	/// Needs `mainNode` to be set, because the output UI is refreshed straight away.
	/// </summary>
	private void refreshFacebookMultiply()
	{
		chefMultipleData.multiple = chefUnionFBResourceMultiple;
		mainNode.updateOutputUI(); 
	}
	
	
	
	
	
	
	//food
	
	public const float FoodCircleLength = 6f;
	
	/// <summary>
	/// `maxId` is the highest food id in the config, while `currentMaxId` is the highest id the
	/// player has reached.
	/// </summary>
	public int maxId => DataHandler<FoodDataHandler>.Instance.ConfigRoot.MaxId;
	/// <summary>
	/// Allowed number of foods on the circle: the count configured for the user level plus the
	/// subscription bonus while it is active.
	/// </summary>
	public int maxCircle => DataHandler<FoodDataHandler>.Instance.foodCircleConfigs[userData.userLevel].circleCount + subscriptionCircleCount;
	public float produceInterval => DataHandler<FoodDataHandler>.Instance.ConfigRoot.ProduceInterval;
	public int currentBuyId => DataHandler<FoodDataHandler>.Instance.getCurrentBuyId;
	public int currentLimitBuyId => DataHandler<FoodDataHandler>.Instance.propertyConfig.LimitBuyId;
	public int currentStage => DataHandler<FoodDataHandler>.Instance.getCurrentStage;
	public int currentMaxId => DataHandler<FoodDataHandler>.Instance.currentMaxId;
	
	/// <summary>
	/// Per-food-id caches of derived config values; they are filled lazily and start empty on each
	/// `startFood`. `_foodBaseCost` holds cost before the per-purchase scaling.
	/// </summary>
	Dictionary<int, double> _foodOutput;
	Dictionary<int, float> _foodCircleTime;
	Dictionary<int, double> _foodBaseCost;
	Dictionary<int, FoodUIData> _foodUIDatas;
	
	private void startFood()
	{
		_foodOutput = new Dictionary<int, double>();
		_foodCircleTime = new Dictionary<int, float>();
		_foodBaseCost = new Dictionary<int, double>();
		_foodUIDatas = new Dictionary<int, FoodUIData>();
		changeMaxFoodIdEvent += onChangeMaxFoodId;
	}

	private void stopFood()
	{
		_foodUIDatas.Clear();
		changeMaxFoodIdEvent -= onChangeMaxFoodId;
	}
	
	public FoodData getNextFoodData(int id, int source)
	{
		return DataHandler<FoodDataHandler>.Instance.getNextFoodData(id, source);
	}

	/// <summary>
	/// Lazy iterator over the handler's live dictionary; changing `foodDatas` while a caller is
	/// still enumerating throws.
	/// </summary>
	public IEnumerable<FoodData> getFoodDatas()
	{
		foreach (var foodData in DataHandler<FoodDataHandler>.Instance.foodDatas.Values)
		{
			yield return foodData;
		}
	}

	/// <summary>
	/// Sources in `CountFoodSources` raise the purchase count that scales `getFoodCost`. Only
	/// source 1 grants exp and can raise the max food id, e.g. currentMaxId 5 and a new food of id
	/// 6 raises `changeMaxFoodIdEvent(6)`.
	/// </summary>
	public void addFood(FoodData data, int source)
	{
	    DataHandler<FoodDataHandler>.Instance.addFood(data, source);
	    if (FoodSource.CountFoodSources.Contains(source))
	    {
		    DataHandler<FoodDataHandler>.Instance.addFoodCount(data.id, 1);
	    }
	    if (source == 1)
	    {
		    addExp(getFoodExp(data.id));
		    // This local `maxId` holds the reached max and shadows the config `maxId` property.
		    var maxId = currentMaxId;
		    var newId = Mathf.Max(maxId, data.id);
		    if (newId > maxId)
		    {
			    // `onChangeMaxFoodId`, subscribed in `startFood`, is what writes the new max back
			    // to the food handler.
			    changeMaxFoodIdEvent(newId);
			    ChannelManager.Instance.TrackingLevelAchievedEvent(DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId,newId);
		    }
	    }
	    saveFood();
	}

	public void removeFood(FoodData data)
	{
		DataHandler<FoodDataHandler>.Instance.removeFood(data);
		saveFood();
	}

	public void saveFood()
	{
		addCacheData("plate");
		addCacheData("food");
	}

	public void addFoodProduce(int id, int source)
	{
	    DataHandler<FoodDataHandler>.Instance.produceDatas.Add(new FoodProduceData(id, source));
	}
	
	/// <summary>
	/// Status 3 marks a food as placed on the circle; only those are counted here and in
	/// `getAllFoodOutput`.
	/// </summary>
	public int getFoodCircleCount()
	{
		int count = 0;
		foreach (var data in getFoodDatas())
		{
			if (data.status == 3) count++;
		}

		return count;
	}
	
	/// <summary>
	/// Adds the base outputs of all circle foods and applies the current gold multiplier once to
	/// the total.
	/// </summary>
	public double getAllFoodOutput()
	{
		double count = 0;
		foreach (var data in getFoodDatas())
		{
			if (data.status != 3)
			{
				continue;
			}
			
			count += getFoodBaseOutput(data);
		}
		return count * multipleGold;
	}
	
	public double getFoodOutput(FoodData data)
	{
		return getFoodBaseOutput(data) * multipleGold;
	}

	/// <summary>
	/// Output is the base output times rates 0 to id-1, reusing the last rate past the list's end,
	/// e.g. base 10, rates [2,3], id 3 gives 10*2*3*3 = 180. The result is cached per id.
	/// </summary>
	public double getFoodBaseOutput(FoodData data)
	{
		double ret = 0;
		if (_foodOutput.TryGetValue(data.id, out ret))
		{
			return ret;
		}
		
		long baseOutput = DataHandler<FoodDataHandler>.Instance.ConfigRoot.Base.Output;
		RepeatedField<float> rateOutput = DataHandler<FoodDataHandler>.Instance.ConfigRoot.Rate.Output;
		
		double output = baseOutput;
		for (int index = 0; index < data.id;index++)
		{
			if (index >= rateOutput.Count)
			{
				output *= rateOutput[rateOutput.Count - 1];
				continue;
			}
			output *= rateOutput[index];
		}
		_foodOutput[data.id] = output;
		return output;
	}

	/// <summary>
	/// Speed is base*rate^(id-1) and circle time is 6/speed, e.g. base 2, rate 1.5, id 3 gives
	/// speed 4.5 and about 1.33; the result is cached per id.
	/// </summary>
	public float getFoodCircleTime(FoodData data)
	{
		float ret;
		if (_foodCircleTime.TryGetValue(data.id, out ret))
		{
			return ret;
		}
		
		float baseSpeed   = DataHandler<FoodDataHandler>.Instance.ConfigRoot.Base.Speed;
		float rateSpeed = DataHandler<FoodDataHandler>.Instance.ConfigRoot.Rate.Speed;
		ret = Mathf.Pow(rateSpeed, data.id - 1) * baseSpeed;
		ret = FoodCircleLength / ret;
		_foodCircleTime[data.id] = ret;
		return ret;
	}

	public double getFoodCirleOutput(FoodData data)
	{
		return getFoodOutput(data) * getFoodCircleTime(data);
	}
	
	public double getNextFoodCost()	
	{
		return getFoodCost(currentBuyId);
	}
	
	/// <summary>
	/// Base cost is built like output and cached, then multiplied by the extra rate to the power of
	/// times bought, e.g. base 100, rates [1.1], id 2 gives 121. With 3 purchases at 1.2 this
	/// becomes about 209.1. The extra-rate index is id-1, clamped into the list.
	/// </summary>
	public double getFoodCost(int foodId)
	{
		long baseOutput = DataHandler<FoodDataHandler>.Instance.ConfigRoot.Base.Cost;
		RepeatedField<float> rateCost = DataHandler<FoodDataHandler>.Instance.ConfigRoot.Rate.Cost;
		
		double cost;
		if (!_foodBaseCost.TryGetValue(foodId, out cost))
		{
			cost = baseOutput;
			for (int index = 0; index < foodId;index++)
			{
				if (index >= rateCost.Count)
				{
					cost *= rateCost[rateCost.Count - 1];
					continue;
				}
				cost *= rateCost[index];
			}

			_foodBaseCost[foodId] = cost;
		}

		int count = 0;
		DataHandler<FoodDataHandler>.Instance.foodCounts.TryGetValue(foodId, out count);
		RepeatedField<float> extraCost = DataHandler<FoodDataHandler>.Instance.ConfigRoot.Rate.ExtraCost;
		float extraRate = extraCost[Mathf.Clamp(foodId - 1, 0, extraCost.Count - 1)];
		// Only the local value is scaled, so the cache keeps the unscaled base cost that stays
		// valid as purchase counts grow.
		cost *= Mathd.Pow(extraRate,count);

		return cost;
	}

	public double getFoodCostGem(int foodId)
	{
		var cnst = DataHandler<FoodDataHandler>.Instance.getPropertyConfig(foodId);
		ObjectKeyCount objKeyCount = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(cnst.GemCostId);
		return objKeyCount.Count;
	}
	
	/// <summary>
	/// Weighted pick: the total weight goes to `FloatConvert.toCCRandom01`, then weights are
	/// subtracted until the draw reaches 0 or less, e.g. weights [3,1] and a draw of 3.5 select
	/// index 1, and a draw of 0 selects index 0.
	/// </summary>
	public int getFoodAutoId()
	{
		FoodProduceConfig foodProduceConfig = DataHandler<FoodDataHandler>.Instance.propertyConfig.Produce;
		float weightCount = 0;
		foreach (var count in foodProduceConfig.Weight)
		{
			weightCount += count;
		}
		float r = FloatConvert.toCCRandom01(weightCount);
		int index = 0;
		foreach (var count in foodProduceConfig.Weight)
		{
			r -= count;
			if (r <= 0)
			{
				break;
			}
			index++;
		}

		return foodProduceConfig.Id[index];
	}
	
	public bool checkFoodCircleCount()
	{
		return getFoodCircleCount() < maxCircle;
	}
	
	/// <summary>
	/// Property entries are 1-based by food id, so id 1 reads `Property[0]`.
	/// </summary>
	public long getFoodExp(int foodId)
	{
		return DataHandler<FoodDataHandler>.Instance.ConfigRoot.Property[foodId - 1].Exp;
	}

	public bool checkReachNextLevel(int id)
	{
		return DataHandler<FoodDataHandler>.Instance.checkReachNextLevel(id);
	}

	/// <summary>
	/// Wrappers are cached per id but refreshed on every fetch.
	/// </summary>
	public FoodUIData getFoodUIData(int id)
	{
		FoodUIData ret = null;
		if (!_foodUIDatas.TryGetValue(id, out ret))
		{
			ret = new FoodUIData(id, this);
			_foodUIDatas[id] = ret;
		}
		ret.updateValue();
		return ret;
	}

	public int getPrevCircleDiff(int level)
	{
		return DataHandler<FoodDataHandler>.Instance.foodCircleConfigs[level].prevCircleDiff;
	}
	
	/// <summary>
	/// Raised only when the max food id grows. It stores the new max, runs unlock checks, advances
	/// the current event's progress, refreshes the ad and right-button UI, and marks both affected
	/// modules for saving.
	/// </summary>
	private void onChangeMaxFoodId(int maxFoodId)
	{
		DataHandler<FoodDataHandler>.Instance.currentMaxId = maxFoodId;

		DataHandler<UnlockSystemDataHandler>.Instance.checkUnlockSystemByFoodId(maxFoodId);
		
		currentEventData.currentFoodId = maxFoodId;
		EducationNode.Instance.onChangeAdBuyFoodEvent();
		EducationNode.Instance.updateRightButtonUI();
		addCacheData("unlockSystem");
		addCacheData("event");
	}
	
	/// <summary>
	/// Returns the 1-based position of the first food whose LimitBuyId is at least `id`, e.g.
	/// LimitBuyIds [1,1,2,3] and id 2 give 3; with no match it returns the config max id.
	/// </summary>
	public int getUnlockLimitBuyId(int id)
	{
		int i = 0;
		foreach (var e in DataHandler<FoodDataHandler>.Instance.ConfigRoot.Property)
		{
			if (e.LimitBuyId >= id)
			{
				return i + 1;
			}
			i++;
		}

		return DataHandler<FoodDataHandler>.Instance.ConfigRoot.MaxId;
	}
	
	
	
	//Gourmet
	
	GourmetStatus _gourmetStatus;
	/// <summary>
	/// Every assignment, even to the same state, restarts the timer. Check waits 1s; Prepare waits
	/// the configured interval (4s in test mode); Stay waits the stay time; Over waits 0 and
	/// advances the visitor index. StayPrepare sets no delay and only fires the prepare event, so
	/// it waits for `setGourmetStayStatus` or `setGourmetOverStatus`.
	/// </summary>
	private GourmetStatus gourmetStatus
	{
		get
		{
			return _gourmetStatus;
		}
		set
		{
			GourmetStatus sw = _gourmetStatus;
			
			_gourmetStatus = value;
			
			_currentGourmetDelay = 0;

			if (_gourmetStatus == GourmetStatus.Check)
			{
				_gourmetDelay = 1f;
			}
			else if (_gourmetStatus == GourmetStatus.Prepare)
			{
				_gourmetDelay = _gourmetTest ? 4 : DataHandler<GourmetDataHandler>.Instance.gourmetConfig.interval;
			}
			else if (_gourmetStatus == GourmetStatus.StayPrepare)
			{
				prepareAppearGourmetEvent(GetCurrentGourmetConfig());
			}
			else if (_gourmetStatus == GourmetStatus.Stay)
			{
				_gourmetDelay = DataHandler<GourmetDataHandler>.Instance.gourmetConfig.stayTime;
			}
			else if (_gourmetStatus == GourmetStatus.Over)
			{
				_gourmetDelay = 0;
				// The disappear event fires only when leaving Stay, so ending from StayPrepare
				// after a failed creation does not announce a visitor that never appeared.
				if (sw == GourmetStatus.Stay)
				{
					disappearGourmetEvent(GetCurrentGourmetConfig());
				}
				_gourmetIndex++;
			}
		}
	}

	public GourmetConfig GetCurrentGourmetConfig()
	{
		return DataHandler<GourmetDataHandler>.Instance.gourmetConfig.getGourmetConfig(_gourmetIndex);
	}

	public GourmetConfig GetGourmetConfig(int id)
	{
		return DataHandler<GourmetDataHandler>.Instance.gourmetConfig.getGourmetConfigById(id);
	}
	
	/// <summary>
	/// Seconds left in the current stay, and 0 in any other state.
	/// </summary>
	public float gourmetStayDelay
	{
		get
		{
			return _gourmetStatus == GourmetStatus.Stay ? _gourmetDelay - _currentGourmetDelay : 0;
		}
	}

	
	/// <summary>
	/// Selects which visitor config comes next; it is advanced each time the state enters Over.
	/// </summary>
	int _gourmetIndex;
	bool _gourmetTest = false;
	
	/// <summary>
	/// Enters Prepare, starting the interval countdown, only when the gourmet system is unlocked;
	/// otherwise it parks in Lock, which `updateGourmet` never leaves.
	/// </summary>
	private void startGourmet(){
		bool isUnlockSystemGourmet = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("gourmet", null, false);
		gourmetStatus = (isUnlockSystemGourmet ? GourmetStatus.Prepare : GourmetStatus.Lock);
		_gourmetIndex = 0;
	}
	
	float _currentGourmetDelay = 0f;
	float _gourmetDelay = 0f;
	/// <summary>
	/// Time builds up in `_currentGourmetDelay` and each timed state moves on once it reaches
	/// `_gourmetDelay`. Over has delay 0, so it passes to Prepare on the next update. Start, Lock
	/// and StayPrepare have no branch and wait for outside calls.
	/// </summary>
	private void updateGourmet(float dt)
	{
		 _currentGourmetDelay += dt;
		
		
		if (_gourmetStatus == GourmetStatus.Check)
		{
			if (_currentGourmetDelay >= _gourmetDelay)
			{
				bool isUnlockSystemGourmet = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("gourmet", null, false);
				gourmetStatus = (isUnlockSystemGourmet ? GourmetStatus.Start : GourmetStatus.Lock);
			}
		}
		else if (_gourmetStatus == GourmetStatus.Prepare)
		{
			if (_currentGourmetDelay >= _gourmetDelay)
			{
				gourmetStatus = GourmetStatus.StayPrepare;
			}
		}
		else if (_gourmetStatus == GourmetStatus.Stay)
		{
			if (_currentGourmetDelay >= _gourmetDelay)
			{
				gourmetStatus = GourmetStatus.Over;
			}
		}
		else if (_gourmetStatus == GourmetStatus.Over)
		{
			if (_currentGourmetDelay >= _gourmetDelay)
			{
				gourmetStatus = GourmetStatus.Prepare;
			}
		}
	}

	/// <summary>
	/// Ignored unless a visitor is preparing or staying, so it cannot skip a Prepare countdown.
	/// </summary>
	public void setGourmetOverStatus()
	{
		if (_gourmetStatus == GourmetStatus.StayPrepare || _gourmetStatus == GourmetStatus.Stay)
		{
			gourmetStatus = GourmetStatus.Over;
		}
	}

	private void saveGourmet()
	{
		addCacheData("gourmet");
	}
	
	
	public void createGourmetSuccess(GourmetConfig gourmetConfig)
	{
		
	}
	
	public void createGourmetFail()
	{
		setGourmetOverStatus();
	}
	
	/// <summary>
	/// The state is set first so the stay timer is already running when listeners handle the appear
	/// event.
	/// </summary>
	public void setGourmetStayStatus(GourmetConfig gourmetConfig)
	{
		gourmetStatus = GourmetStatus.Stay;
		
		appearGourmetEvent(gourmetConfig);
	}
	
	/// <summary>
	/// Test mode makes future Prepare waits 4s; if already preparing, only the target delay shrinks
	/// and the time already spent still counts.
	/// </summary>
	public void testGourmet()
	{
		_gourmetTest = true;
		if (_gourmetStatus == GourmetStatus.Prepare)
		{
			_gourmetDelay = 4f;
		}
	}




	

	/// <summary>
	/// Pays for time away, capped at the config's max time: gold = capped seconds * total output
	/// per second * offline rate, e.g. 7200s away, cap 3600, output 5 and rate 1 give 18000. The
	/// duration is zeroed first so it cannot pay twice. Short absences are added silently, and
	/// longer ones go through the offline reward popup.
	/// </summary>
	public void checkPopupOffline()
	{
		var time = currentEventData.offlineDuration;
		if (currentEventData.offlineDuration <= 0)
		{
			return;
		}
		addCacheData("event");
		
		currentEventData.offlineDuration = 0;
		
		OfflineConfig offlineConfig = DataHandler<OfflineDataHandler>.Instance.offlineConfig;
		int t = Mathf.Min(time, offlineConfig.maxTime);
		double output = getAllFoodOutput();
		double add = t * output * subscriptionOfflineRate;

		Debug.Log(string.Format("EventDataHandler.checkPopupOffline:time.{0}, t.{1}, output.{2}, c.{3}， event:{4}", time, t, output, add,  currentEventData.config.Key));
		if (add <= 0)
			return;
		
		if (t < offlineConfig.minTime)
		{
			// `multiple` is false because `getAllFoodOutput` already includes the gold multiplier.
			addGold(add, false);
		}
		else
		{
			DataHandler<OfflineDataHandler>.Instance.offlineAddGold = add;
			DataHandler<OfflineDataHandler>.Instance.resourceGoldKey = currentEventData.goldKey;
			SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.OfflineRewardNode);
		}
	}
	
	/// <summary>
	/// Plates available at the user's level plus the subscription bonus while it is active.
	/// </summary>
	public int plateCount
	{
		get
		{
			int r = DataHandler<PlateDataHandler>.Instance.plateCountConfigs[userData.userLevel].count;
			r += subscriptionPlateCount;
			return r;
		}
	}

	public PlateData[] getPlateDatas()
	{
		return DataHandler<PlateDataHandler>.Instance.plateDatas;
	}
	
	/// <summary>
	/// Raises `unlockPlateEvent` for each of the first `plateCount` plates not yet unlocked, then
	/// reports the total; the plate array must hold at least that many entries.
	/// </summary>
	public void checkUnlockPlateStatus()
	{
		var count = plateCount;
		for (int i = 0; i < count; i++)
		{
			PlateData t = getPlateDatas()[i];
			if(t.status == PlateStatus.Unlock) continue;

			unlockPlateEvent(t);
		}
		
		completeUnlockPlateData(count);
	}

	public int getPlatePrevCountDiff(int level)
	{
		return DataHandler<PlateDataHandler>.Instance.plateCountConfigs[level].prevCountDiff;
	}

	
	
	
	//resource
	
	public int currentGoldKey => currentEventData.goldKey;
	/// <summary>
	/// Gold is tracked per event: the resource key comes from the current scene's event, so gold
	/// balances differ between scenes.
	/// </summary>
	public string currentGoldObjectKey => currentEventData.goldObjectKey;
	public double getTotalGold => DataHandler<ResourceDataHandler>.Instance.GetCacheData(currentGoldKey).count;
	public double getTotalGem => DataHandler<ResourceDataHandler>.Instance.GetCacheData(ResourceData.ResourceGem).count;

	/// <summary>
	/// Timed multipliers keyed by module name; type 1 entries scale gold and type 2 entries scale
	/// speed in `updateResource`.
	/// </summary>
	private Dictionary<string, ResourceMultipleData> _multipleDatas;
	public float multipleGold{get; private set;}
	public float multipleSpeed{get; private set;}
	
	public ResourceMultipleData gourmetMultipleData => _multipleDatas["gourmet"];
	
	public ResourceMultipleData speedupMultipleData => _multipleDatas["speedup"];
	
	public ResourceMultipleData chefMultipleData => _multipleDatas["chef"];
	
	
	
	
	/// <summary>
	/// Builds speedup (speed), gourmet (gold) and chef (gold, never expiring) multipliers from
	/// their handlers' saved expiry and rates, and routes their expiry callbacks to this class.
	/// </summary>
	private void startResource()
	{
		_multipleDatas = new Dictionary<string, ResourceMultipleData>();
		multipleGold = 1;
		multipleSpeed = 1;
		
		//speedup
		ResourceMultipleData speedup = new ResourceMultipleData();
		speedup.module = "speedup";
		speedup.type = 2;
		speedup.remainUpperLimitTime = DataHandler<SpeedupDataHandler>.Instance.speedupConfig.upperLimitTime;
		speedup.setExpireTime(DataHandler<SpeedupDataHandler>.Instance.expiredTime);
		speedup.multiple = DataHandler<SpeedupDataHandler>.Instance.speedupConfig.rate;
		_multipleDatas[speedup.module] = speedup;
		
		
		//gourmet
		ResourceMultipleData gourmet = new ResourceMultipleData();
		gourmet.module = "gourmet";
		gourmet.type = 1;
		gourmet.setExpireTime(DataHandler<GourmetDataHandler>.Instance.expiredTime);
		gourmet.multiple = DataHandler<GourmetDataHandler>.Instance.multiple;
		_multipleDatas[gourmet.module] = gourmet;
		
		
		//chef
		ResourceMultipleData chef = new ResourceMultipleData();
		chef.module = "chef";
		chef.type = 1;
		chef.isPerpetual = true;
		chef.multiple = chefUnionFBResourceMultiple;
		_multipleDatas[chef.module] = chef;
		
		
		foreach (var item in _multipleDatas)
		{
			item.Value.onExpireChange += onExpireChange;
			item.Value.onExpireOver += onExpireOver;
		}
	}
	
	private void preloadResourceOver()
	{
		updateResource(0);
	}
	
	/// <summary>
	/// Both products are rebuilt from scratch each frame, with speed starting at the subscription
	/// rate, e.g. gourmet 2 and chef 1.5 give gold 3, and a subscription rate of 1.5 with speedup 2
	/// gives speed 3.
	/// </summary>
	private void updateResource(float dt)
	{		
		multipleGold = 1;
		multipleSpeed = subscriptionSpeedupRate;
		foreach (var kv in _multipleDatas)
		{
			kv.Value.update(dt);
			if (kv.Value.type == 1)
			{
				multipleGold *= kv.Value.multiple;
			}else if (kv.Value.type == 2) {
				multipleSpeed *= kv.Value.multiple;
			}
		}
	}

	public void addGold(double count, bool multiple = false)
	{
		addGold(count, currentGoldKey, multiple);
	}

	/// <summary>
	/// `saveResource` is passed the gold resource id even when `goldKey` is an event's own gold
	/// key.
	/// </summary>
	public void addGold(double count, int goldKey, bool multiple = false)
	{
		if (multiple)
		{
			count *= multipleGold;
		}
		ResourceData goldData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(goldKey);
		goldData.ReloadCount(goldData.count + count);
		saveResource(ResourceData.ResourceGold);
	}
	
	/// <summary>
	/// Clamps at 0 and returns NO_ERROR on every path, so callers check `checkGoldEnough`
	/// themselves beforehand.
	/// </summary>
	public ServerErrorCode costGold(double count)
	{
		ResourceData goldData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(currentGoldKey);
		goldData.ReloadCount(Mathd.Max(goldData.count - count, 0));
		saveResource(ResourceData.ResourceGold);
		return ServerErrorCode.NO_ERROR;
	}

	/// <summary>
	/// The clamp also keeps a negative `count` from taking gems below 0.
	/// </summary>
	public void addGem(double count)
	{
		ResourceData gemData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(ResourceData.ResourceGem);
		gemData.ReloadCount(Mathd.Max(gemData.count + count, 0));
		saveResource(ResourceData.ResourceGem);
	}
	
	
	public ServerErrorCode costGem(double count)
	{	
		ResourceData gemData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(ResourceData.ResourceGem);
		gemData.ReloadCount(Mathd.Max(gemData.count - count, 0));
		saveResource(ResourceData.ResourceGem);
		return ServerErrorCode.NO_ERROR;
	}

    public bool checkGoldEnough(double cost)
    {
	    return DataHandler<ResourceDataHandler>.Instance.CheckEnough(currentGoldKey, cost);
    }

    public double getGoldLackCount(double cost)
    {
	    return DataHandler<ResourceDataHandler>.Instance.GetLackCount(currentGoldKey, cost);
    }

    public bool checkGemEnough(double cost) {
	    return DataHandler<ResourceDataHandler>.Instance.CheckEnough(2, cost);
    }

    public double getGemLackCount(double cost)
    {
	    return DataHandler<ResourceDataHandler>.Instance.GetLackCount(2, cost);
    }

    /// <summary>
    /// Marks resources for saving and tells listeners which resource id changed.
    /// </summary>
    public void saveResource(int id)
    {
	    addCacheData("resource");
	    changeResourceEvent(id);
    }
    
	/// <summary>
	/// Acts only on regaining focus; the subscription multiplier lives outside `_multipleDatas` and
	/// is not re-applied here.
	/// </summary>
	private void refreshExpireTime(bool focusStatus)
	{
		if (!focusStatus)
		{
			return;
		}
		foreach (var kv in _multipleDatas)
		{
			kv.Value.setExpireTime(kv.Value.expireTime);
		}
	}
	
	/// <summary>
	/// Copies the new expiry back to the owning handler so it persists (for gourmet, the multiple
	/// too); the chef multiplier has no handler to update.
	/// </summary>
	private void onExpireChange(ResourceMultipleData data)
	{
		addCacheData(data.module);
		if (data.module == "speedup"){
			DataHandler<SpeedupDataHandler>.Instance.expiredTime = data.expireTime;
		}else if (data.module == "gourmet"){
			DataHandler<GourmetDataHandler>.Instance.expiredTime = data.expireTime;
			DataHandler<GourmetDataHandler>.Instance.multiple = data.multiple;
		}
		expireChangeEvent(data);
	}
	
	private void onExpireOver(ResourceMultipleData data)
	{
		expireOverEvent(data);
	}
	
	/// <summary>
	/// For "reward" visitors returns the count of the first food reward; other visitor types give
	/// 0.
	/// </summary>
	public double claimGourmetRewardFoodCount(GourmetConfig gourmetConfig, bool ads = false){
		if (gourmetConfig.type == "reward")
		{
			var l = gourmetConfig.getRewards(ads, currentMaxId, maxId);
			foreach (var e in l)
			{
				if (e.Key.StartsWith("food"))
				{
					return e.Count;
				}
			}
		    return 0f;
		}
		return 0f;
	}

	/// <summary>
	/// "reward" visitors grant their reward list, and "multipleGold" visitors set the gourmet gold
	/// multiplier and extend its time; `ads` selects the ads variant of each value.
	/// </summary>
	public void claimGourmetReward(GourmetConfig gourmetConfig, bool ads = false){
		if (gourmetConfig.type == "reward")
		{
			List<ObjectKeyCount> l = gourmetConfig.getRewards(ads, currentMaxId, maxId);
			claimReward(l);
		}else if (gourmetConfig.type == "multipleGold"){
			ResourceMultipleData remd = gourmetMultipleData;
			remd.multiple = ads ? gourmetConfig.adsMultiple : gourmetConfig.noAdsMultiple;
			remd.addRemainTime(ads ? gourmetConfig.adsDuration : gourmetConfig.noAdsDuration);
		}
	}



	public void claimReward(List<ObjectKeyCount> list, bool multiple = true)
	{
		foreach (var item in list)
		{
			claimReward(item, multiple);
		}
	}

	/// <summary>
	/// Dispatches on the reward key. Food keys carry the id after "food" ("food12" is id 12) and
	/// create Count foods with source 4. For chef keys, Count holds the chef id to unlock.
	/// </summary>
	public void claimReward(ObjectKeyCount item, bool multiple = true)
	{
		if (item.Key == "resourceGold")
		{
			addGold(item.Count,multiple);
		}
		else if (item.Key == "resourceExp")
		{
			addExp(item.Count);
		}
		else if (item.Key == "resourceGem")
		{
			addGem(item.Count);
		}
		else if (item.Key.StartsWith("food"))
		{
			int foodId = item.Key.Substring("food".Length).toInt();
			for (int i=0;i < item.Count;i++)
			{
				mainNode.unitMgr.createFoodByReward(foodId, 4, true);
			}
		}
		else if (item.Key.StartsWith("chef"))
		{
			ChefData chefData = DataHandler<ChefDataHandler>.Instance.chefDatas[(int)item.Count];
			unlockChef(chefData);
		}
	}
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Right-button UI wrappers keyed by button id; gourmet buttons use `RightButtionId.Gourmet`
	/// plus the visitor config id.
	/// </summary>
	Dictionary<int, RightButtonUIData> _rightButtonDatas;

	private void startRightButton()
	{
		_rightButtonDatas = new Dictionary<int, RightButtonUIData>();
	}

	private void stopRightButton()
	{
		_rightButtonDatas.Clear();
	}

	public RightButtonUIData getRightButtonUIData(int id)
	{
		RightButtonUIData ret = null;
		if (!_rightButtonDatas.TryGetValue(id, out ret))
		{
			ret = new RightButtonUIData(id, this);
			_rightButtonDatas[id] = ret;
		}
		
		return ret;
	}
	
	public void SetRemoveRightButtonUIDataStatus(GourmetConfig config)
	{
		int id = RightButtionId.Gourmet + config.id;
		var uiData = getRightButtonUIData(id);
		uiData.RemoveStatus = true;
		uiData.isPlayedAni = false;
	}
	
	public void RemoveRightButtonUIData(int id)
	{
		_rightButtonDatas.Remove(id);
	}
	
	
	/// <summary>
	/// The wrapper is stored under its own `ret.id`, so later lookups find it only if that equals
	/// `RightButtionId.Gourmet` plus `config.id`.
	/// </summary>
	public RightButtonUIData getRightButtonUIData(GourmetConfig config)
	{
		RightButtonUIData ret = null;
		int id = RightButtionId.Gourmet + config.id;
		if (!_rightButtonDatas.TryGetValue(id, out ret))
		{
			ret = new RightButtonUIData(config, this);
			_rightButtonDatas[ret.id] = ret;
		}

		return ret;
	}
	
	/// <summary>
	/// Returns a new list sorted by ascending button id, so the display order is stable whatever
	/// order the dictionary holds.
	/// </summary>
	public List<RightButtonUIData> getRightButtonUIDataList()
	{
		List<RightButtonUIData> list = DictionaryConvert.getValuesList(_rightButtonDatas);
		list.Sort(new System.Comparison<RightButtonUIData>(delegate(RightButtonUIData x, RightButtonUIData y)
		{
			return x.id.CompareTo(y.id);
		}));
		return list;
	}

	//speedup
	
	public float speedupDelay {
		get{
			ResourceMultipleData remd = speedupMultipleData;
			return (float)remd.remainTime;
		}
	}

	/// <summary>
	/// Remaining speedup time as a percentage of its upper limit, e.g. 300 of 600 gives 50.
	/// </summary>
	public double speedDelayValue
	{
		get
		{
			ResourceMultipleData speedup = speedupMultipleData;
			return (speedup.remainTime / speedup.remainUpperLimitTime) * 100;
		}
	}

	public void addSpeedup()
	{
		ResourceMultipleData remd = speedupMultipleData;
		remd.addRemainTime(DataHandler<SpeedupDataHandler>.Instance.speedupConfig.interval);
	}
	
	public void TestAddSpeedup(double time)
	{
		ResourceMultipleData remd = speedupMultipleData;
		remd.addRemainTime(time);
	}
	
	private void saveSpeedup(){
		addCacheData("speedup");
	}
	
	
	

	/// <summary>
	/// While the subscription is expired, its plate and circle bonuses are 0 and both rates fall
	/// back to 1; otherwise each rate is 1 plus its configured rate, e.g. 0.5 gives 1.5.
	/// </summary>
	public SubscriptionConfigRoot subscriptionConfig => DataHandler<SubscriptionDataHandler>.Instance.configRoot;
	public int subscriptionPlateCount => _subscriptionMultipleData.isExpired ? 0 : subscriptionConfig.PlateCount;
	public int subscriptionCircleCount => _subscriptionMultipleData.isExpired ? 0 : subscriptionConfig.CircleCount;
	public float subscriptionSpeedupRate => (_subscriptionMultipleData.isExpired ? 0 : subscriptionConfig.SpeedupRate) + 1;
	public float subscriptionOfflineRate => (_subscriptionMultipleData.isExpired ? 0 : subscriptionConfig.OfflineRate) + 1;
	
	/// <summary>
	/// `subscriptionIsActive` checks for null; the other subscription properties dereference
	/// `_subscriptionMultipleData` directly and need `startSubscription` to have run.
	/// </summary>
	public bool subscriptionIsActive => _subscriptionMultipleData != null && !_subscriptionMultipleData.isExpired;

	private ResourceMultipleData _subscriptionMultipleData;

	/// <summary>
	/// Kept outside `_multipleDatas`, so it is ticked in `updateSubscription` and affects gold and
	/// speed only through the rate properties above.
	/// </summary>
	void startSubscription()
	{
		ResourceMultipleData remd = new ResourceMultipleData();
		remd.module = "subscription";
		remd.setExpireTime(DataHandler<SubscriptionDataHandler>.Instance.expiredTime);
		
		_subscriptionMultipleData = remd;
	}

	private void updateSubscription(float dt)
	{
		_subscriptionMultipleData.update(dt);
	}

	/// <summary>
	/// A new expiry can change `plateCount`, so plates are rechecked immediately.
	/// </summary>
	public void updateSubscriptionExpireTime(float expireTime)
	{
		_subscriptionMultipleData.setExpireTime(expireTime);
		checkUnlockPlateStatus();
	}
	
	/// <summary>
	/// The new expiry counts from the current NTP time, not from any existing expiry.
	/// </summary>
	public void buySubscriptionExpireTime()
	{
		float time = NTPManger.Instance.floatTime + subscriptionConfig.Duration;
		updateSubscriptionExpireTime(time);
	}

	private void stopSubscription()
	{
	}



	//user

	public GameUserData userData => DataHandler<UserDataHandler>.Instance.GameUserData;

	private void startUser()
	{
		changeLevelEvent += onChangeLevelEvent;
	}

	private void stopUser()
	{
		changeLevelEvent -= onChangeLevelEvent;
	}

	/// <summary>
	/// Looks up the level's config by its string key and returns 0 when the level or its needExp
	/// entry is missing.
	/// </summary>
	public long getNeedExp(int level)
	{
		var levelConfig = DictionaryConvert.dictionaryValue(DataHandler<UserDataHandler>.Instance.GetUserLevelConfig(), level.toString(), null);
		return DictionaryConvert.longValue(levelConfig, "needExp", 0L);
	}

	/// <summary>
	/// Exp is not gained inside event scenes. `UserAddExp` updates level and exp through its ref
	/// arguments, and a false result leaves the data untouched. The level event fires once with the
	/// final level even if several levels were gained.
	/// </summary>
	public void addExp(double addExp)
	{
		if (currentEventData.isEvent)
		{
			return;
		}

		GameUserData data = userData;
		int level = data.userLevel;
		int oldLevel = level;
		double exp = data.exp;
		if (!data.UserAddExp(addExp, ref level, ref exp))
		{
			return;
		}

		var values = new Dictionary<string, object>();
		values.Add("level", level);
		values.Add("exp", exp);
		data.ReloadData(values);
		if (oldLevel < level)
		{
			changeLevelEvent(level);
		}
		saveUser();
	}

	private void saveUser()
	{
		addCacheData("user");
		changeUserDataEvent();
	}

	/// <summary>
	/// A level-up can unlock systems and add plates, so both are rechecked and the right buttons
	/// refreshed.
	/// </summary>
	private void onChangeLevelEvent(int level)
	{
		DataHandler<UnlockSystemDataHandler>.Instance.checkUnlockSystemByLevel(level);
		EducationNode.Instance.updateRightButtonUI();
		checkUnlockPlateStatus();
		addCacheData("unlockSystem");
	}
}
