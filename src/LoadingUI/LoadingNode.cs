/*
 * Runs the startup loading sequence as a step state machine, with the progress bar as its display.
 * Awake registers Update with Timers.inst so it runs once per frame; it also subscribes to the app
 * pause event and the login-end event, and OnDestroy (run from Dispose) removes all three. On each
 * tick, a step whose status is Complete is advanced by StepIn, and a step whose status is Begin is
 * marked Waiting and dispatched by DoLoadingStep. Step handlers report success through
 * StepComplete, either at once or later from a coroutine, the login event or an alert button. The
 * bar value eases toward a target taken from the _loadingProgress table for the current step.
 */
using UnityEngine;
using FairyGUI;
using System;
using System.Collections;
using System.Collections.Generic;
using GameSDK;
using GamePurchasing;
namespace LoadingUI
{
	public class LoadingNode:GComponent
	{
		/// <summary>
		/// Plain wrappers over _loadingStep and _loadingStatus; the class reads the fields and the
		/// properties interchangeably.
		/// </summary>
		protected LoadingStep LoadingStep { get => _loadingStep; set => _loadingStep = value; }
		protected LoadingStepStatus LoadingStatus { get => _loadingStatus; set => _loadingStatus = value; }

		#region variables
		private LoadingStep _loadingStep;
		private LoadingStepStatus _loadingStatus;
		/// <summary>
		/// Target the bar animates toward; StepIn sets it from the table and StepInWithoutStep
		/// nudges it upward while the bar is stalled.
		/// </summary>
		private float _currentPercentage;
		/// <summary>
		/// Bar percentages indexed by the numeric value of LoadingStep; filled in Awake with 16
		/// entries, indices 0 to 15.
		/// </summary>
		private float[] _loadingProgress;
		/// <summary>
		/// Value currently shown on the bar, moved toward _currentPercentage a little each tick.
		/// </summary>
		private float _loadingPercentage;
		public const string DeleteVersionCode = "0.0.0";
		public const string hasAgreePrivacyPolicyKey = "hasAgreePrivacyPolicy";

		public GLoader background;
		public GRichTextField loadingLabel;
		public GProgressBar loadingBar;
		public GTextField versionLabel;
		public GTextField userIdLabel;
		public GGroup idGroup;
		public const string URL = "ui://qzw832sig7oo0";
		#endregion

		#region Interface

		//Constructor, do not move
		public override void ConstructFromResource()
		{
			// Awake writes versionLabel, so it has to run after the base call has built the
			// children.
			base.ConstructFromResource();
			Awake();
		}

		// Destructor, do not move
		public override void Dispose()
		{
			// Unsubscribes first, so no timer or event calls back into a component that is being
			// disposed.
			OnDestroy();
			base.Dispose();
		}

		private void Awake()
		{
			Common.PropertyTestLog("Profile LoadingNode Awake ");

			_loadingProgress = new[] { 0f, 5f, 10f, 15f, 20f, 30f, 35f, 40f, 50f, 60f, 70f, 80f, 89f, 90f, 99f, 100f };
			// Starting at Begin with StepNone makes the first tick dispatch StepNone. That step
			// completes at once, and the tick after it advances to the first real step.
			LoadingStatus = LoadingStepStatus.LoadingStepBegin;
			LoadingStep = LoadingStep.StepNone;

			// Update is the only driver of the sequence; if it is not registered, no step ever
			// runs.
			Timers.inst.AddUpdate(Update);

			versionLabel.text = string.Format("v{0}", Application.version);

			Common.PropertyTestLog("Profile LoadingNode this.setting ");
			Common.PropertyTestLog("Profile LoadingNode GameSoundManager.playSFX ");
			Common.PropertyTestLog("Profile LoadingNode Regiseter Notification ");
			Global.Instance.OnPause += OnApplicationPause;
			changeTipsLabel();
			Common.PropertyTestLog("Profile LoadingNode changeTipsLabel ");
			// Login finishes asynchronously, so its completion arrives through this event and not
			// through a return value.
			DataHandler<UserBaseDataHandler>.Instance.LoginEndEvent += LoginEndEvent;
		}
		private void LoginEndEvent()
		{
			// The event is ignored at any other step, so a login that ends outside the login step
			// does not complete an unrelated step.
			if (_loadingStep == LoadingStep.StepLogin)
			{
				StepComplete();
			}
		}

		private void OnDestroy()
		{
			DataHandler<UserBaseDataHandler>.Instance.LoginEndEvent -= LoginEndEvent;
			Timers.inst.Remove(Update);
			Global.Instance.OnPause -= OnApplicationPause;
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();
		}

		private void CheckGuide()
		{
			// When skipping is not allowed, the step completes without asking.
			if (!CommonConfig.canSkipGuide)
			{
				StepComplete();
				return;
			}
			// Both alert buttons store true under this key, so the prompt appears at most once
			// until the stored value is cleared.
			bool skipGuide = Common.BoolFromUserDefaults("SkipGuide");
			if (!DataHandler<GuideDataHandler>.Instance.CheckAllGuideComplete() &&
				!skipGuide)
			{
				// The first callback also marks every guide complete before continuing; the second
				// continues without doing so. The step waits until one of them is pressed.
				CommonUI.SimpleAlertWindow window = new CommonUI.SimpleAlertWindow("测试跳过引导", "是否要跳过所有引导!", () =>
				{
					Common.SetBoolToUserDefaults(true, "SkipGuide");
					DataHandler<GuideDataHandler>.Instance.TestCompleteAllGuide();
					StepComplete();
				}, () =>
				{
					Common.SetBoolToUserDefaults(true, "SkipGuide");
					StepComplete();
				});
				SingletonData<PopupManager>.Instance.ShowWindow(window);
			}
			else
            {
				StepComplete();
            }
		}
		/// <summary>
		/// This and the three handlers below complete at once. Each such step still takes two
		/// ticks: one to dispatch it and one for StepIn to advance.
		/// </summary>
		private void CheckFacebookFriends()
		{
			StepComplete();
		}
		private void getLeagueDefenseLog()
		{
			StepComplete();
		}
		private void getCupRankDefenseLog()
		{
			StepComplete();
		}
		private void getMyAlliance()
		{
			StepComplete();
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			// Only a pause (true) restores touchability; resuming (false) changes nothing.
			if (pauseStatus)
			{
				touchable = true;
				Common.Log("激活按钮");
			}
		}

		private void StepComplete()
		{
			// Completion only sets the status; the next Update tick performs the advance.
			LoadingStatus = LoadingStepStatus.LoadingStepComplete;
			// The id label is refreshed only when a non-empty hash id is stored.
			if (Common.StringFromUserDefaults("userHashId") != string.Empty)
			{
				userIdLabel.text = Common.StringFromUserDefaults("userHashId");
			}
		}

		private void StepIn()
		{
			LoadingStatus = LoadingStepStatus.LoadingStepBegin;
			// Advances to the next enum value, so the declaration order of LoadingStep defines the
			// order in which DoLoadingStep runs the steps.
			LoadingStep = _loadingStep + 1;
			// The index is clamped to the last table entry. For example, step 3 gives a target of
			// 15, and any step past 15 gives 100.
			_currentPercentage = _loadingProgress[Mathf.Min((int)_loadingStep, _loadingProgress.Length-1)];
		}
		private void StepInWithoutStep()
		{
			const float resolve = 0.1f;
			// Looks one entry ahead, clamped to index 15, the table's last index.
			float nextPercentage = _loadingProgress[Mathf.Min((int)_loadingStep + 1, 15)];
			// Each call closes 10% of the remaining gap. For example, with 15 and a next entry of
			// 20, the target goes to 15.5, then 15.95, approaching 20 without reaching it, so the
			// bar keeps creeping but never passes the next step's mark.
			_currentPercentage += (nextPercentage - _currentPercentage) * resolve;
		}

		private void DoLoadingStep()
		{
			Common.PropertyTestLog("Profile LoadingNode DoLoadingStep step: " + _loadingStep);
			switch (_loadingStep)
			{
				case LoadingStep.StepNone:
					StepComplete();
					break;
				case LoadingStep.StepLoadInitAsset:
					LoadInitAsset();
					break;
				case LoadingStep.StepGetServerUrl:
					WebGetServerUrl();
					break;
				case LoadingStep.StepGetServerConfig:
					WebGetServerConfig();
					break;
				case LoadingStep.StepManifestUpdate:
					ManifestUpdate();
					break;
				case LoadingStep.StepAssetUpdate:
					AssetUpdate();
					break;
				case LoadingStep.StepCheckLocalData:
					CheckLocalData();
					break;
				case LoadingStep.StepLogin:
					UserLogin();
					break;
				case LoadingStep.StepCheckGuide:
					CheckGuide();
					break;
				case LoadingStep.StepCheckFacebookFriends:
					CheckFacebookFriends();
					break;
				case LoadingStep.StepLeagueDefenseLog:
					getLeagueDefenseLog();
					break;
				case LoadingStep.StepCupRankDefenseLog:
					getCupRankDefenseLog();
					break;
				case LoadingStep.StepGetMyAlliance:
					getMyAlliance();
					break;
				case LoadingStep.StepInitScene:
					StepComplete();
					break;
				// ReplaceGameScene does not call StepComplete, so the status stays Waiting and no
				// further step is advanced from here.
				case LoadingStep.StepReplaceScene:
					ReplaceGameScene();
					break;
				// StepFinish also leaves the status at Waiting, which stops the state machine.
				case LoadingStep.StepFinish:
					// do nothing.
					break;
				default:
					break;
			}
		}

		private void LoadInitAsset()
		{
			// Registers the shared UI package and creates the network-wait overlay; both are
			// synchronous, so the step completes right after.
			SingletonData<SettingManager>.Instance.AddCommonPackage();
			//添加公共资源
			Global.Instance.CreatNetworkLoadingNode();
			Common.PropertyTestLog("Profile LoadingController CreatNetworkLoadingNode ");
			StepComplete();
		}

		private void WebGetServerUrl()
		{
			CommonConfig.InitServerUrl();
			StepComplete();
		}

		private void WebGetServerConfig()
		{
			StepComplete();
		}

		private void ManifestUpdate()
		{
			StepComplete();
		}

		/// <summary>
		/// Coroutine that initialises the asset bundle manager and waits for its request when one
		/// is returned. It shows a retry alert if no manifest is loaded; otherwise it completes the
		/// step.
		/// </summary>
		protected IEnumerator InitAssetBundleManager()
		{
			var request = AssetBundles.AssetBundleManager.Initialize();
			if (request != null)
				yield return CoroutineUtils.Instance.StartCoroutine(request);
			if (FileUtils.AssetBundleManifestObject == null)
			{
				CommonUI.SimpleAlertWindow window = new CommonUI.SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("Get manifest file fail!"), () =>
				{
					// The retry calls ManifestUpdate, which completes the step directly.
					ManifestUpdate();
				});
				SingletonData<PopupManager>.Instance.ShowWindow(window);
			}
			else
			{
				StepComplete();
			}
		}

		private void AssetUpdate()
		{
			StepComplete();
		}

		/// <summary>
		/// Downloads every cloud-supported bundle whose hash differs from the bundled manifest, or
		/// that is absent from it, then waits for all downloads to finish before completing or
		/// offering a retry.
		/// </summary>
		protected IEnumerator CorUpdateAssetBundles()
		{
            // Names from the bundled manifest, gathered so each remote bundle can be checked
            // against them.
            List<string> nativeAssetBundleList = new List<string>();
			AssetBundleManifest nativeManifest = FileUtils.NativeAssetBundleManifestObject;
			string[] nativeAssetBundles = nativeManifest.GetAllAssetBundles();
			foreach (string assetBundleName in nativeAssetBundles)
			{
				nativeAssetBundleList.Add(assetBundleName);
			}
			
			AssetBundleManifest manifest = FileUtils.AssetBundleManifestObject;
			string[] assetBundles = manifest.GetAllAssetBundles();
			foreach (string assetBundleName in assetBundles)
			{
				// Bundles that FileUtils does not mark as cloud-capable are never downloaded.
				if (FileUtils.supportCloudAsset(assetBundleName) == false)
				{
					continue;
				}
				
				// A bundle that exists locally with the same hash is unchanged, so it is skipped.
				if (nativeAssetBundleList.Contains(assetBundleName) && nativeManifest.GetAssetBundleHash(assetBundleName) == manifest.GetAssetBundleHash(assetBundleName))
				{
					continue;
				}
				
				AssetBundles.AssetBundleManager.LoadAssetBundle(assetBundleName, false);
				Debug.Log("update asset bundle: " + assetBundleName + " Hash: " + manifest.GetAssetBundleHash(assetBundleName));
			}
			
			// Polls once per frame until the manager has no downloads in flight.
			while (AssetBundles.AssetBundleManager.DownloadingWWWs.Count > 0)
				yield return null;
			
			Debug.Log("all downloading progress has finished");
			
			// Unloads every bundle named in the manifest after the downloads, releasing those that
			// were loaded only to fetch them.
			foreach (string assetBundleName in assetBundles)
			{
				AssetBundles.AssetBundleManager.UnloadAssetBundle(assetBundleName);
			}

            if (AssetBundles.AssetBundleManager.HasDownloadError())
			{
				CommonUI.SimpleAlertWindow window = new CommonUI.SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("download asset fail!"), () =>
				{
					// The retry runs AssetUpdate again, repeating the update step.
					AssetUpdate();
				});
				SingletonData<PopupManager>.Instance.ShowWindow(window);
			}
			else
			{
				StepComplete();
			}
		}

		private void CheckLocalData()
		{
			// The node is a GComponent and not a MonoBehaviour, so its coroutine runs on the
			// shared CoroutineUtils instance.
			CoroutineUtils.Instance.StartCoroutine(CorReloadConfig());
		}

		/// <summary>
		/// Loads the module list first, because it supplies the handlers. It then loads each
		/// handler in list order, waiting for each one's configLoaded flag before starting the
		/// next, and finally waits for the stat SDK to report started.
		/// </summary>
		protected IEnumerator CorReloadConfig()
		{
			//绑定拷贝本地定义表文件
			ConfigHandler<ModuleManager>.Instance.LoadConfig();
			while (ConfigHandler<ModuleManager>.Instance.configLoaded == false)
				yield return null;

			List<IConfigHandler> configHandlers = ConfigHandler<ModuleManager>.Instance.moduleConfigs.getValuesList();

			int count = configHandlers.Count;
			for (int i = 0; i < count; ++i)
			{
				IConfigHandler item = configHandlers[i];
                Debug.Log("item loadConfig: " + item);
				item.LoadConfig();
				while (item.configLoaded == false)
					yield return null;
			}

            // Completion also depends on the stat SDK; until its flag turns true, the step stays
            // Waiting.
            while (ChannelManager.isStatSDKStarted == false)
            {
                yield return null;
            }
            
			StepComplete();
		}

		

		private void UserLogin()
		{
			// Starts login; the step completes in LoginEndEvent. IAP initialisation is started
			// alongside it and is not awaited here.
			DataHandler<UserBaseDataHandler>.Instance.LoginStart();
			IAPManager iapManager = SingletonData<IAPManager>.Instance;
            Debug.Log("iapManager init"+ iapManager.ToString());
			iapManager.Initialize(DataHandler<ShopDataHandler>.Instance.IAPProductConfigs);
		}

		private void ReplaceGameScene()
		{
			Global.Instance.LoadNewScene(SceneName.StoreMapScene);
		}

		private void Update(object param)
		{
			// At most one state change happens per tick: either an advance, or a dispatch that
			// sets Waiting before the handler runs, so a handler that completes at once cannot be
			// dispatched twice.
			if (_loadingStatus == LoadingStepStatus.LoadingStepComplete)
			{
				StepIn();
			}
			else if (_loadingStatus == LoadingStepStatus.LoadingStepBegin)
			{
				LoadingStatus = LoadingStepStatus.LoadingStepWaiting;
				DoLoadingStep();
			}

			var beforePercentage = _loadingPercentage;
			// Moves the bar up at 250 per second, capped at the target and floored at 0. At 60
			// fps, one frame adds about 4.17, so going from 0 to 15 takes about four frames.
			_loadingPercentage = Math.Max(Math.Min(_loadingPercentage + 250*Time.deltaTime, _currentPercentage),0);
			// When the bar did not move (it has reached the target), the target is nudged toward
			// the next entry and the bar is not redrawn this tick.
			if (Math.Abs(_loadingPercentage - beforePercentage) < float.Epsilon)
			{
				StepInWithoutStep();
			} else
			{
				loadingBar.value = _loadingPercentage;
			}
		}

		private void changeTipsLabel()
		{
		}
		#endregion

		public static LoadingNode CreateInstance()
		{
			return (LoadingNode)UIPackage.CreateObject("LoadingUI", "LoadingNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Children are bound by their index in the package layout, so reordering children in
			// the editor breaks these casts.
			background = (GLoader)GetChildAt(0);
			loadingLabel = (GRichTextField)GetChildAt(1);
			loadingBar = (GProgressBar)GetChildAt(2);
			versionLabel = (GTextField)GetChildAt(3);
			userIdLabel = (GTextField)GetChildAt(4);
			idGroup = (GGroup)GetChildAt(5);
		}
	}
}
