/*
 * Boots the game as a Unity component: Start creates the Player, hands it to the other managers,
 * loads the first stage, and sets up collect components, ads, notifications, Facebook, analytics
 * and the rating prompt, then pulls saved prefs from the server. Stages are swapped either by
 * instantiating a prefab at once or asynchronously, through an asset bundle download and an
 * additive scene load. Data meant for a stage is queued by stage name and consumed the first time
 * that stage is initialised. Collecting a bonus credits the player, stores the next collect date
 * and reschedules the local reminder notifications. OnApplicationPause saves prefs and schedules
 * notifications on the way to background, and reloads the sale, the session and the gift check on
 * resume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using ChartboostSDK;
using Facebook.Unity;

namespace MelriRia {

public class AppEnvironment : MonoBehaviour {

    private const string LOW_WARNING_TOGGLE_ON = "enabled";
	private const string LOW_WARNING_TOGGLE_OFF = "disabled";

	/// <summary>
	/// DateTime.MinValue means the app has not gone to background yet in this run, so the resume
	/// branch skips its time-away check until the first pause sets a real time.
	/// </summary>
	DateTime enteredBackgroundTime = DateTime.MinValue;

    // FB
    private bool fbInited;

    // player
    private Player _player;

    // coin store
    private CoinStoreService _coinStoreService;

    /// <summary>
    /// Keyed by stage or scene name; setPendingStageData writes entries and getPendingStageData
    /// removes each one as it reads it, so queued data reaches only the next open of that stage.
    /// </summary>
    private Dictionary<string, IStageData> pendingStagesData = new Dictionary<string, IStageData>();

    // special gift
    private SpecialGiftService specialGiftService;

    private CollectComponent _collect;
    private CollectComponent _coinStoreCollect;

    public event Action<string, bool> onCollectChange;
    public event Action<string, bool> onCoinStoreCollectChange;
    public event Action<SpecialGift> onSpecialGift;
    public event Action onSyncedFromServer;

    /// <summary>
    /// These body keys join the pool only for the non-generic notification, which is the first one
    /// scheduled by setAllCollectionNotifications.
    /// </summary>
    private List<string> localNotificationVersion = new List<string>()
	{
		LocalizationManager.LOCALIZATION_NOTIFICATION_BODY_OFFLINE_01};

	/// <summary>
	/// Body pool used by every collect notification, generic or not.
	/// </summary>
	private List<string> nonLocalNotificationVersion = new List<string>()
	{
		LocalizationManager.LOCALIZATION_NOTIFICATION_BODY_ONLINE_01,
		LocalizationManager.LOCALIZATION_NOTIFICATION_BODY_ONLINE_02,
		LocalizationManager.LOCALIZATION_NOTIFICATION_BODY_ONLINE_03,
		LocalizationManager.LOCALIZATION_NOTIFICATION_BODY_ONLINE_04,
		LocalizationManager.LOCALIZATION_NOTIFICATION_BODY_ONLINE_05,
		LocalizationManager.LOCALIZATION_NOTIFICATION_BODY_ONLINE_06,
		LocalizationManager.LOCALIZATION_NOTIFICATION_BODY_ONLINE_07,
		LocalizationManager.LOCALIZATION_NOTIFICATION_BODY_ONLINE_08,
		LocalizationManager.LOCALIZATION_NOTIFICATION_BODY_OFFLINE_09 };

	private string[] collectionNotificationTitles =
	{
		LocalizationManager.LOCALIZATION_NOTIFICATION_HEADER_OFFLINE_01,
		LocalizationManager.LOCALIZATION_NOTIFICATION_HEADER_ONLINE_01,
		LocalizationManager.LOCALIZATION_NOTIFICATION_HEADER_ONLINE_02,
		LocalizationManager.LOCALIZATION_NOTIFICATION_HEADER_ONLINE_03,
		LocalizationManager.LOCALIZATION_NOTIFICATION_HEADER_ONLINE_04,
		LocalizationManager.LOCALIZATION_NOTIFICATION_HEADER_ONLINE_05,
		LocalizationManager.LOCALIZATION_NOTIFICATION_HEADER_ONLINE_06
	};

	/// <summary>
	/// Raw localization keys, passed to GetTextValue the same way as the LocalizationManager
	/// constants.
	/// </summary>
	private string[] coinStoreCollectionNotificationTitles = {
		"coin_store_collection_notification_header_1",
		"coin_store_collection_notification_header_2"
	};

	private string[] coinStoreCollectionNotificationBodies = {
		"coin_store_collection_notification_body_1",
		"coin_store_collection_notification_body_2"
	};

	private AbstractStage stage;

	public string PreviousStageName { get; set; }

	/// <summary>
	/// Assigned in Start rather than Awake, so instance is null for any code that runs before this
	/// component's Start.
	/// </summary>
	private static AppEnvironment _instance;
    public static AppEnvironment instance {
        get { return _instance; }
    }

	private void Start() {

        _instance = this;

		// Update sets the same value again every frame.
		Application.targetFrameRate = 60;

		UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;

        ScreenManager _screenManager = ScreenManager.sharedManager();

        // create user
        _player = new Player();
		// The same Player object is handed to each manager, so changes made by one are seen by the
		// others.
		AnalyticsManager.sharedManager().setPlayer(_player);
		AssetBundleManager.instance.SetPlayer(_player);
		AppSettingsManager.Instance.getModifiersFromServer(_player);
		SoundManager.sharedManager().musicValueCoefficient = _player.musicVolume;
		SoundManager.sharedManager().effectsValueCoefficient = _player.soundEffectVolume;

		// load the first stage
		GameObject firstStageGameObject = GameObject.Find(StagesScreenNames.Stage);

		// A stage already placed in the loaded scene is adopted as it is; otherwise FIRST_STAGE is
		// instantiated from its prefab.
		if (firstStageGameObject != null) {
			AbstractStage stageScript = firstStageGameObject.GetComponent<AbstractStage>();
			InitStageScript(stageScript, StageOpenTriggerType.OnApplicationLaunch);
			this.stage = stageScript;
		} else {
			// this.stage is still null here, so ReplaceStage skips its destroy and asset-bundle
			// unload branch.
			ReplaceStage (GameConfig.data.FIRST_STAGE, StageOpenTriggerType.OnApplicationLaunch);
		}

		if (GameConfig.data.HAS_COLLECT_COMPONENT) {
			GameObject oC = new GameObject("RegularCollectComponent");
			// The component is parented under this object, and its next collect date is seeded
			// from the one saved on the player.
			_collect = (CollectComponent)oC.AddComponent(typeof(CollectComponent));
			_collect.setComponentType(eCollectComponentType.REGULAR_COLLECT);
			_collect.onCollectChange += this.OnCollectChange;
			_collect.setNextCollectDate(_player.getNextCollectDate());
			_collect.transform.parent = this.transform;
		}

		if (GameConfig.data.HAS_COIN_STORE_COLLECT_COMPONENT) {
			GameObject go = new GameObject("CoinStoreCollectComponent");
			_coinStoreCollect = (CollectComponent)go.AddComponent(typeof(CollectComponent));
			_coinStoreCollect.setComponentType(eCollectComponentType.COIN_STORE_COLLECT);
			_coinStoreCollect.onCollectChange += this.OnCoinStoreCollectChange;
			_coinStoreCollect.setNextCollectDate(_player.getNextCoinStoreCollectDate());
			_coinStoreCollect.transform.parent = this.transform;
		}

		NotificationManager.ClearRecivedNotifications();

		GameSettingsManager.sharedManager();

		BillingManager billingManager = BillingManager.sharedManager();

		if (GameConfig.data.USE_EXPERIMENTAL_ADMOB_MEDIATION)
			AdMobMediationEventManager.Create();

        AdManager.instance.setPlayer(_player);

        AdManager.instance.LoadAdUrl(_player);
        AdManager.instance.LoadShouldDisplayAds(_player);
        AdManager.instance.preFetchMoreGames(_player);

		specialGiftService = new SpecialGiftService();
		// manageSpecialGift runs as the callback once the check finishes.
		specialGiftService.checkForSpecialGift(_player, manageSpecialGift);

		_coinStoreService = new CoinStoreService();
		// On load, the sale id goes to the coin store and the sale promo is opened;
		// OnApplicationPause repeats this same callback on every resume.
		_coinStoreService.LoadDailySale(_player, delegate {
			CoinStoreManager.instance.coinStoreSaleId = _coinStoreService.sale_id;
            AdManager.instance.setSalePromoImageURL(_coinStoreService.salePromoImageURL);
            AdManager.instance.openSalePromo();
        });

		GameObject notificationsGO = new GameObject ("NotificationsManager");
		OneSignalHelper os = notificationsGO.AddComponent<OneSignalHelper>();
		os.setDeviceID(_player.getDeviceId());

		// The player's boolean notification setting is mapped to the string states the helper
		// takes.
		if (_player.getNotificationState()) {
			os.setNotificationState("enabled");
		} else {
			os.setNotificationState("disabled");
		}

		// AppsFlyer
		if (!String.IsNullOrEmpty(GameConfig.data.APPSFLYER_DEV_KEY)) {
			AppsFlyer.setCustomerUserID(_player.getDeviceId());
		}

        AdManager.instance.ShowInterstitial(AdPlacementType.LAUNCH, true);

		// FB
		if (String.IsNullOrEmpty(GameConfig.data.FB_APP_ID)) {

			Debug.LogWarning("FB APP ID is missing!");

		} else {

			Debug.Log("INIT FB");

            // onFBInit sets fbInited, which gates FB.ActivateApp on later resumes.
            Facebook.Unity.FB.Init(GameConfig.data.FB_APP_ID, true, true, true, false, true, null, null, onFBInit);
		}

		// Analytics
		AnalyticsManager.sharedManager().reportEventWithStandardParameters(ParameterValues.SESSION_START_EVENT);
		AnalyticsManager.sharedManager().reportEvent(ParameterValues.USER_ENGAGEMENT_ON_LAUNCH_EVENT);

        // Rate Us
        SetupUnirate();

        LogManager.sharedManager.Log("Start Finished");

		// sync player prefs
		syncPlayerPrefs();
	}

    /// <summary>
    /// Returns an empty string when no stage is set.
    /// </summary>
    public string getStageName() {
        if (this.stage != null) {
            return stage.getStageName();
        }
        return "";
    }

    /// <summary>
    /// Picks one of three paths. With a scene config whose version is above 0 and whose bundle is
    /// not yet loaded, it downloads first and then loads the scene. With version 0 or the bundle
    /// already loaded, it loads the scene at once. With no config, or loadFromScene false, it loads
    /// a prefab named stageName.
    /// </summary>
    public void ReplaceStageAsync(string stageName, StageOpenTriggerType openTriggerType, Action OnReplaceStageComplete) {
		AssetBundleConfiguration stageConfig = GameConfig.data.getStageConfiguration(stageName);
		if (stageConfig != null) {
			if (stageConfig.loadFromScene) {
				if (0 < stageConfig.getVersion()) {
					if (!AssetBundleManager.instance.isAssetBundleLoaded(stageConfig.name)) {
						StageRequirements stageRequirements = GameConfig.data.getStageRequirements(stageConfig.name);
						// The method returns right after starting the download, so the rest of the
						// work happens in this callback.
						AssetBundleManager.instance.DownloadAssetBundlesForStage(stageRequirements, delegate(string name, AssetBundleManager.DownloadCompletionInfo info) {
							if (info.result == AssetBundleManager.DownloadCompletionResult.DownloadSucceeded) {
								// The pending data stays for the scene init to apply.
								ReplaceCurrentStageWithStageScene(stageName, false, delegate {
									if(null != OnReplaceStageComplete) {
										OnReplaceStageComplete();
										AdManager.instance.endTransition();
									}
								});
							} else {
								// If the download does not succeed, FIRST_STAGE's prefab is loaded
								// instead, while the pending data queued for stageName is still
								// consumed and applied to it.
								ResourceManager.sharedManager.LoadPrefabAsync(StagesScreenNames.Stage, GameConfig.data.FIRST_STAGE, delegate(GameObject stagePrefab) {
									IStageData data = getPendingStageData(stageName);
									ReplaceStage(stagePrefab, openTriggerType, OnReplaceStageComplete, data);
								});
							}
						});
						return;
					}

				}
				ReplaceCurrentStageWithStageScene(stageName, false, delegate {
					if(null != OnReplaceStageComplete) {
						OnReplaceStageComplete();
						AdManager.instance.endTransition();
					}
				});
				return;
			}
		}
		ResourceManager.sharedManager.LoadPrefabAsync(StagesScreenNames.Stage, stageName, delegate(GameObject stagePrefab) {
			IStageData data = getPendingStageData(stageName);
			ReplaceStage(stagePrefab, openTriggerType, OnReplaceStageComplete, data);
		});
	}

	/// <summary>
	/// Synchronous prefab path: loads, instantiates and initialises within this call, consuming any
	/// pending data for stageName.
	/// </summary>
	public void ReplaceStage(string stageName, StageOpenTriggerType openTriggerType) {
		GameObject stagePrefab = ResourceManager.sharedManager.LoadPrefab(StagesScreenNames.Stage, stageName);
		IStageData stageData = getPendingStageData(stageName);
		ReplaceStage(stagePrefab, openTriggerType, null,stageData);
	}

	public void ReplaceCurrentStageWithStageScene(string stageSceneName, bool waitForNewStageToBeReady = true, Action onCompletion = null) {
		// startTransition is paired with the endTransition in ReplaceCurrentStageAndNotify, which
		// the coroutine reaches on both its wait paths.
		AdManager.instance.startTransition();
		StartCoroutine(ReplaceCurrentStageWithStageSceneCoroutine(stageSceneName, waitForNewStageToBeReady, onCompletion));
	}

	/// <summary>
	/// The additive load leaves the old and new stages in the scene together until the old one is
	/// destroyed.
	/// </summary>
	IEnumerator ReplaceCurrentStageWithStageSceneCoroutine(string stageSceneName, bool waitForNewStageToBeReady, Action onCompletion) {
		AsyncOperation asyncLoadingOperation = Application.LoadLevelAdditiveAsync(stageSceneName);

		yield return asyncLoadingOperation;

		// The outgoing stage is moved 20 units along z while both stages coexist.
		Vector3 position = stage.transform.position;
		position.z += 20;
		stage.transform.position = position;

		// Transition buttons on both stages stay off until the swap completes and the completion
		// callback turns them back on for the new stage.
		stage.setStageTransitionButtonsEnabledStatus (false);
		AbstractStage replacementStage = null;
		// The new stage is the first AbstractStage found that is not the current one.
		AbstractStage[] abstractStages = FindObjectsOfType<AbstractStage>();
		foreach (AbstractStage abstractStage in abstractStages) {
			if (abstractStage != stage) {
				replacementStage = abstractStage;
				break;
			}
		}
		replacementStage.setStageTransitionButtonsEnabledStatus (false);
		AnalyticsManager.sharedManager().ClearSharedParameters();
		// Pending data is looked up by the scene name, so it must be queued under that name.
		InitStageScript(replacementStage, StageOpenTriggerType.OpenedFromAnotherStage, getPendingStageData(stageSceneName));
		stage.close(null);
		// When true, the old stage is destroyed only after the new stage's open callback; when
		// false, it is destroyed right away.
		if (waitForNewStageToBeReady) {
			replacementStage.open(delegate {
				ReplaceCurrentStageAndNotify(replacementStage, delegate {
					if (null != onCompletion) {
						onCompletion();
					}
					replacementStage.setStageTransitionButtonsEnabledStatus(true);
				});
			});
		} else {
			ReplaceCurrentStageAndNotify(replacementStage, delegate {
				if (null != onCompletion) {
					onCompletion();
				}
				replacementStage.setStageTransitionButtonsEnabledStatus(true);
			});
		}
		yield break;
	}

	/// <summary>
	/// Records the outgoing name, destroys the old GameObject, swaps the reference and releases
	/// unused assets before running onCompletion and ending the transition.
	/// </summary>
	void ReplaceCurrentStageAndNotify(AbstractStage newStage, Action onCompletion) {
		PreviousStageName = stage.getStageName();
		Destroy(stage.gameObject);
		stage = newStage;
		AsyncOperation asyncUnload = Resources.UnloadUnusedAssets ();
		if (null != onCompletion) {
			onCompletion();
		}
		AdManager.instance.endTransition();
	}

	/// <summary>
	/// Prefab path shared by the sync and async callers; stageData defaults to null, which leaves
	/// the new stage's own data untouched.
	/// </summary>
	private void ReplaceStage(GameObject stagePrefab, StageOpenTriggerType openTriggerType, Action OnReplaceStageComplete, IStageData stageData = null) {
		GameObject stageGO = (GameObject)Instantiate(stagePrefab);
		AbstractStage stageScript = stageGO.GetComponentInChildren<AbstractStage>();
		if (this.stage != null) {
			PreviousStageName = stage.getStageName();
			// Unity defers Destroy to the end of the frame, so the old stage can still report its
			// name in the lookup below.
			Destroy(stage.gameObject);
			List<StageRequirements> stagesData = GameConfig.data.STAGES_REQUIREMENTS;
			// List.Find returns null when no requirements entry matches a name, and that null is
			// passed on to the unload call.
			StageRequirements currentReq = stagesData.Find(delegate(StageRequirements stageReq) {
				return stageReq.stageName.Equals(stage.getStageName());
			});
			StageRequirements futureReq = stagesData.Find(delegate(StageRequirements stageReq) {
				return stageReq.stageName.Equals(stageScript.getStageName());
			});
			AssetBundleManager.instance.unloadOldStageAndKeepNewStage(currentReq, futureReq);
		}
		// Shared analytics parameters are cleared before the new stage is initialised, so the new
		// stage starts from an empty set.
		AnalyticsManager.sharedManager().ClearSharedParameters();
		InitStageScript (stageScript, openTriggerType, stageData);
		this.stage = stageScript;
		AsyncOperation asyncUnload = Resources.UnloadUnusedAssets ();
		if(null != OnReplaceStageComplete) {
			OnReplaceStageComplete();
		}
	}

	/// <summary>
	/// setStageData is called only for non-null data.
	/// </summary>
	private void InitStageScript(AbstractStage stageScript, StageOpenTriggerType openTriggerType, IStageData data = null) {
		stageScript.setPlayer(_player);
		stageScript.setOpenTriggerType(openTriggerType);
		if (data != null) {
			stageScript.setStageData(data);
		}
	}

    /// <summary>
    /// Null data is ignored, and a later call for the same name replaces the earlier data, so the
    /// last write wins.
    /// </summary>
    public void setPendingStageData(string stage, IStageData data) {
		if (data == null) {
			return; 
		}
		if (pendingStagesData.ContainsKey (stage)) {
			pendingStagesData [stage] = data;
		} else {
			pendingStagesData.Add (stage, data);
		}
	}

	/// <summary>
	/// Read-once: a second call for the same name returns null until new data is queued.
	/// </summary>
	private IStageData getPendingStageData(string stage) {
		if (pendingStagesData.ContainsKey (stage)) {
			IStageData data = pendingStagesData [stage];
			pendingStagesData.Remove (stage);
			return data;
		}
		return null;
	}

	/// <summary>
	/// Forwards only when there is a subscriber and the feature is still enabled in config.
	/// </summary>
	private void OnCollectChange(string newLabel, bool canCollect) {
		if (onCollectChange != null) {
			if (GameConfig.data.HAS_COLLECT_COMPONENT) {
				onCollectChange(newLabel, canCollect);
			}
		}
	}

	public void initiateCollectUpdate() {
		// _collect exists only when HAS_COLLECT_COMPONENT was set at Start.
		_collect.initiateUpdate();
	}

	private void OnCoinStoreCollectChange(string newLabel, bool canCollect) {
		if (onCoinStoreCollectChange != null) {
			if (GameConfig.data.HAS_COIN_STORE_COLLECT_COMPONENT) {
				onCoinStoreCollectChange(newLabel, canCollect);
			}
		}
	}

	public void initiateCoinStoreCollectUpdate() {
		if (_coinStoreCollect != null) {
			_coinStoreCollect.initiateUpdate();
		}
	}

	/// <summary>
	/// Configures the rating-prompt singleton and reports rate and decline choices to analytics.
	/// </summary>
	private void SetupUnirate() {
		GameObject go = UniRate.Create();
		UniRate.Instance.eventsUntilPrompt = 5;
		UniRate.Instance.daysUntilPrompt = 0f;
		UniRate.Instance.usesUntilPrompt = 0;
		UniRate.Instance.usesPerWeekForPrompt = 0f;
		UniRate.Instance.remindPeriod = 2;
		UniRate.Instance.autoLocalization = false;
		UniRate.Instance.promptAtLaunch = false;
		UniRate.Instance.onlyPromptIfLatestVersion = false;
		UniRate.Instance.useCustomizedPromptView = true;
		UniRate.Instance.OnUserAttemptToRate += delegate {
			AnalyticsManager.instance.reportEvent(AnalyticsManager.RATE_US);
		};
		UniRate.Instance.OnUserDeclinedToRate += delegate {
			AnalyticsManager.instance.reportEvent(AnalyticsManager.RATE_US_DECLINE);
		};
	}

    public List<CoinPackData> getCoinPacks() {
        // Returns the service's own list reference, so callers see whatever the service holds at
        // the time of access.
        return _coinStoreService.coinPacks;
    }

    public string getDefaultCoinPack() {
        return _coinStoreService.defaultCoinPack;
    }

	public List<CoinPackData> getPremiumCoinPacks() {
		return _coinStoreService.premiumCoinPacks;
	}

	private void manageSpecialGift() {
		if (specialGiftService.HasSpecialGift())
		{
			SpecialGift specialGift = specialGiftService.GetSpecialGift();
			openSpecialGiftScreen(specialGift);
		}
		else
		{
			LogManager.sharedManager.Log("no special gift detected");
		}
	}

	/// <summary>
	/// A subscriber such as a gift screen takes over the grant; with no subscriber, coins, premium
	/// coins and levels are added straight to the player. The message is logged either way.
	/// </summary>
	private void openSpecialGiftScreen(SpecialGift gift) {
		if(null != onSpecialGift) {
			onSpecialGift(gift);
		} else {
			_player.addBalance(gift.Coins);
			_player.addPremiumBalance(gift.PremiumCoins);
			_player.addLevel(gift.Levels);
		}
        LogManager.sharedManager.Log(gift.Message);
    }

    private void onFBInit()
    {
        fbInited = true;
		FacebookManager.instance.getFacebookDetails (_player, null);
	}

	/// <summary>
	/// Unity calls OnEnable before Start, so this runs before _instance and _player are set; Start
	/// later sets the AppsFlyer customer id.
	/// </summary>
	void OnEnable() {
		LogManager.sharedManager.Log("Start OnEnable");

		if (!ChartboostSDK.Chartboost.hasMoreApps(CBLocation.Default)) {
			ChartboostSDK.Chartboost.cacheMoreApps(CBLocation.Default);
		}

		// AppsFlyer
		if (!String.IsNullOrEmpty(GameConfig.data.APPSFLYER_DEV_KEY)) {

			AppsFlyer.setAppsFlyerKey(GameConfig.data.APPSFLYER_DEV_KEY);
			AppsFlyer.trackAppLaunch();
		}
	}

	// don't delete
	public int getCollectAmountForLevel(int level) {
		// Needs _collect, which exists only when HAS_COLLECT_COMPONENT was set at Start.
		return _collect.getCollectBonus(level);
	}

	// don't delete
	public bool canCollect() { 
		return _collect.canCollect();
	}

    // collect bonus
	public void Collect() {
		// The bonus is taken at the player's current level before anything else changes. The
		// player's stored next date is then read back into the component, so both hold the same
		// value.
		int collectAmount = _collect.getCollectBonus(_player.getLevel());
		_player.addBalance(collectAmount);
		_player.increaseEventCounter ();

		DateTime nextCollectDateTime = _collect.makeNextCollectDate();
		_player.setNextCollectDate(nextCollectDateTime);
		_collect.setNextCollectDate(_player.getNextCollectDate());

		// Reschedules all five regular reminders from the new collect date.
		setAllCollectionNotifications ();

		Dictionary<string, string> parameters = new Dictionary<string, string> ()
		{
			{ParameterValues.BONUS_COLLECT_PARAM, collectAmount.ToString()}
		};
		Dictionary<string, string> standardParameters = Reporter.makeStandardReportWithParameters (_player, parameters);
		AnalyticsManager.sharedManager ().reportEvent (ParameterValues.BONUS_COLLECT_EVENT, standardParameters);
	}

    // don't delete
    public bool canCollectCoinStoreBonus() {
        return _coinStoreCollect.canCollect();
    }

	// collect bonus coin store
    public void CollectCoinStoreBonus() {
		// Same order as Collect, but it uses the coin store component, stores its own next date
		// and sets the one-time taken flag.
		int collectAmount = _coinStoreCollect.getCollectBonus(_player.getLevel());
		_player.addBalance(collectAmount);
        _player.increaseEventCounter();

        if (!_player.hasTakenCoinStoreBonus) {
            _player.hasTakenCoinStoreBonus = true;
        }

        DateTime nextCollectDateTime = _coinStoreCollect.makeNextCollectDate();
		_player.setNextCollectCoinStoreDate(nextCollectDateTime);
		_coinStoreCollect.setNextCollectDate(_player.getNextCoinStoreCollectDate());

        // Replaces only the coin store reminder, id 5, and leaves the regular ids 0 to 4 in place.
        setCoinStoreCollectNotifications();

        Dictionary<string, string> parameters = new Dictionary<string, string>() {
			{ParameterValues.BONUS_COLLECT_PARAM, collectAmount.ToString()}
		};
        Dictionary<string, string> standardParameters = Reporter.makeStandardReportWithParameters(_player, parameters);
        AnalyticsManager.sharedManager().reportEvent(ParameterValues.COIN_STORE_BONUS_COLLECT_EVENT, standardParameters);
    }

    public int getCollectCoinStoreAmount() {
        return _coinStoreCollect.getCollectBonus(_player.getLevel());
    }

	/// <summary>
	/// delay is in seconds; isGeneric false adds the offline bodies to the pool.
	/// </summary>
	private void setCollectNotification(int delay, bool isGeneric, int notificationId)
	{
		string title = LocalizationManager.sharedManager.GetTextValue(getRandomCollectionNotificationHeader());
		string notificationBody = LocalizationManager.sharedManager.GetTextValue(getRandomCollectionNotificationBody(isGeneric));
		NotificationManager.SendNotification(_player, title, notificationBody, delay, notificationId);
    }

	/// <summary>
	/// The generic pool has the 9 online entries; the non-generic pool adds 1 more, giving 10, so
	/// Next(0, 10) picks an index from 0 to 9.
	/// </summary>
	private string getRandomCollectionNotificationBody(bool isGeneric)
	{
		List<string> tmpList = new List<string>(nonLocalNotificationVersion);
		if (!isGeneric) {
			for (int i=0; i<this.localNotificationVersion.Count; i++) {
				tmpList.Add(localNotificationVersion[i]);
			}
		}

		int numRes = tmpList.Count;
		System.Random rnd = new System.Random();
		int resnum = rnd.Next(0,numRes);

		return tmpList[resnum];
	}

	private string getRandomCollectionNotificationHeader()
	{
		// Next's upper bound is exclusive, so with 7 titles the index runs from 0 to 6.
		int numRes = collectionNotificationTitles.Length;
		System.Random rnd = new System.Random();
		int resnum = rnd.Next(0,numRes);

		return collectionNotificationTitles[resnum];
	}

	private string getRandomCoinStoreCollectionNotificationHeader() {
		// The integer Range excludes its max, so with two entries the index is 0 or 1.
		int resnum = UnityEngine.Random.Range(0, coinStoreCollectionNotificationTitles.Length);
		return coinStoreCollectionNotificationTitles[resnum];
	}

	private string getRandomCoinStoreCollectionNotificationBody() {
		int resnum = UnityEngine.Random.Range(0, coinStoreCollectionNotificationBodies.Length);
		return coinStoreCollectionNotificationBodies[resnum];
	}

	/// <summary>
	/// Returns false only while both score and level are still at their initial values.
	/// </summary>
	private bool isPlayerPerformAnySpin() {
		if (_player.getScore() == GameData.INITIAL_SCORE && _player.getLevel () == GameData.INITIAL_LEVEL) {
			return false;
		} 
		else
		{
			return true;		   
		}
	}

	/// <summary>
	/// Back-key handling runs only on Android, where Escape is the back button.
	/// </summary>
	void Update()
	{
		Application.targetFrameRate = 60;

		bool isEscapeSupported = false;

		if( Application.platform == RuntimePlatform.Android )
			isEscapeSupported = true;
		
		if( isEscapeSupported )
		{			
			if(Input.GetKeyDown(KeyCode.Escape))
			{
                // A visible ad impression takes the back press, so no exit dialog opens.
                if (ChartboostSDK.Chartboost.isImpressionVisible())
                {
                    return;
                }

				// The exit interstitial is shown only to players who have not yet changed score or
				// level.
				if (!isPlayerPerformAnySpin ()) {
					AdManager.instance.ShowInterstitial (AdPlacementType.EXIT, true);
				}

				Dialog dialog = DialogManager.sharedManager().displayDialog(DialogManager.EXIT_DIALOG_NAME, "2125","2126","2127",GameConfig.data.FIRST_STAGE);
				// When no dialog is returned, nothing is paused and the key press has no further
				// effect.
				if (dialog != null)
				{
					// Both buttons lift this same "EXIT_DIALOG" pause key.
					PauseManager.sharedManager().Pause("EXIT_DIALOG");
					dialog.onButton1Press = delegate {
						LogManager.sharedManager.Log("Exit button pressed");
						PauseManager.sharedManager().UnPause("EXIT_DIALOG");
						AnalyticsManager.sharedManager().reportEvent(AnalyticsManager.EXIT_CONFIRM_EVENT);
						AnalyticsManager.sharedManager().endSession();
						// Before quitting, reminders are scheduled only for components whose bonus
						// is collectable right now.
						if (GameConfig.data.HAS_COLLECT_COMPONENT) {
							if (_collect != null)
							{
								if (_collect.canCollect()) {
									setAllCollectionNotifications();
								}
							}
						}
						if (GameConfig.data.HAS_COIN_STORE_COLLECT_COMPONENT) {
							if (_coinStoreCollect != null)
							{
								if (_coinStoreCollect.canCollect()) {
									setCoinStoreCollectNotifications();
								}
							}	
						}
						Application.Quit();
					};
					dialog.onButton2Press = delegate {
						PauseManager.sharedManager().UnPause("EXIT_DIALOG");
					};
				}
			}
		}
	}

	/// <summary>
	/// true means going to background and false means returning to foreground; the player checks
	/// guard against a pause that arrives before Start creates _player.
	/// </summary>
	void OnApplicationPause(bool isApplicationPaused)
	{
		LogManager.sharedManager.Log("OnApplicationPause = " + isApplicationPaused);

		// sync player prefs
		if(_player != null) {
			if (isApplicationPaused) {
				PlayerPreferencesSyncer.savePlayerPrefsToDB(_player);
			} else {
                AdManager.instance.preFetchMoreGames(_player);
			}
		}

		if (isApplicationPaused)
		{
			// Stored so that the resume branch can measure how long the app was away.
			enteredBackgroundTime = DateTime.Now;
			AnalyticsManager.sharedManager().endSession();
			if (GameConfig.data.HAS_COLLECT_COMPONENT) {
				if (_collect != null)
				{
					if (_collect.canCollect()) {
						setAllCollectionNotifications();
					}
				}
			}
			if (GameConfig.data.HAS_COIN_STORE_COLLECT_COMPONENT) {
				if (_coinStoreCollect != null)
				{
					if (_coinStoreCollect.canCollect()) {
						setCoinStoreCollectNotifications();
					}
				}	
			}
		}
		else
		{
			NotificationManager.ClearRecivedNotifications();

			if (_coinStoreService != null) {
				_coinStoreService.LoadDailySale(_player, delegate {
					CoinStoreManager.instance.coinStoreSaleId = _coinStoreService.sale_id;
                    AdManager.instance.setSalePromoImageURL(_coinStoreService.salePromoImageURL);
                    AdManager.instance.openSalePromo();
				});
			}

			// Example: back after 4.9 minutes shows nothing; back after 5 minutes or more shows
			// the launch interstitial and the launch promotion.
			if (enteredBackgroundTime != DateTime.MinValue)
			{
				double backgroundInterval = DateTime.Now.Subtract(enteredBackgroundTime).TotalMinutes;
				if (backgroundInterval >= 5d)
				{
					LogManager.sharedManager.Log("TopNotQueryRequest");
                    AdManager.instance.ShowInterstitial (AdPlacementType.LAUNCH, true);
                    AdManager.instance.showPromotion (AdPlacementType.LAUNCH);
                }
			}
			BillingManager.sharedManager().Wake();

			AnalyticsManager.sharedManager().startSession();
			if (_player != null) {
				Dictionary<string, string> standardParameters = Reporter.makeStandardReport (_player);
				standardParameters.Add (ParameterValues.LOCALE_PARAM, ResourceManager.sharedManager.getDeviceLanguageCode());
				AnalyticsManager.sharedManager ().reportEvent (ParameterValues.SESSION_START_EVENT, standardParameters);
			}

			if (specialGiftService != null)
			{
				specialGiftService.checkForSpecialGift(_player, manageSpecialGift);
			}

			// FB.ActivateApp is called only once Facebook init has completed.
			if (fbInited) {
				FB.ActivateApp();
			}
		}
	}

	/// <summary>
	/// With notifications off, only the cancel runs. Otherwise the existing ids 0 to 4 are
	/// cancelled first so rescheduling never stacks duplicates.
	/// </summary>
	public void setAllCollectionNotifications()
	{
		if (!_player.getNotificationState())
		{
			NotificationManager.CancelRegularCollectNotifications(_player);
			return;
		}

		int[] numArray = new int[5];
		// Converts hours to seconds and rounds; for example, 4 hours gives 14400. The later slots
		// are fixed at 1, 2, 4 and 7 days in seconds.
		numArray[0] = (int)System.Math.Round(_collect.getInitialBonusHoursInterval() * 3600);
		numArray[1] = 86400;
		numArray[2] = 172800;
		numArray[3] = 345600;
		numArray[4] = 604800;

		NotificationManager.CancelRegularCollectNotifications(_player);

		int notificationId = 0;
		// Only the first reminder is non-generic and draws from the larger body pool.
		setCollectNotification(numArray[0], false, notificationId);

		for (int i = 1; i < numArray.Length; i++)
		{
			notificationId = i;
			setCollectNotification(numArray[i], true, notificationId);
		}
	}

	public void setCoinStoreCollectNotifications()
	{
		// Id 5 stays clear of the regular ids 0 to 4 so the two cancels do not overlap.
		int notificationId = 5;
		if (!_player.getNotificationState())
		{
			NotificationManager.CancelCoinStoreCollectNotifications();
			return;
		}

		// Uses the coin store component's interval, in hours, converted to seconds and rounded, as
		// the only delay.
		int delay = (int)System.Math.Round(_coinStoreCollect.getInitialBonusHoursInterval() * 3600);
		NotificationManager.CancelCoinStoreCollectNotifications();

		string title = LocalizationManager.sharedManager.GetTextValue(getRandomCoinStoreCollectionNotificationHeader());
		string notificationBody = LocalizationManager.sharedManager.GetTextValue(getRandomCoinStoreCollectionNotificationBody());
		NotificationManager.SendNotification(_player, title, notificationBody, delay, notificationId);
	}

	public void syncPlayerPrefs() {
		PlayerPreferencesSyncer.loadPlayerPrefsFromDB (_player, delegate {
			LogManager.instance.Log("finish download db player prefs");
			_player.load();
			if(null != onSyncedFromServer) {
				onSyncedFromServer();
			}
		}, delegate {
			LogManager.instance.Log ("Failed download db player prefs");
		});
	}

	public void StartAutoSavePlayerPrefsDB() {
		// Runs first after 30 seconds and then every 30 seconds; it is invoked by method name, so
		// renaming savePlayerPrefsDB stops it with no compile error.
		InvokeRepeating ("savePlayerPrefsDB", 30f, 30f);
	}

	public void savePlayerPrefsDB() {
		PlayerPreferencesSyncer.savePlayerPrefsToDB (_player);
	}
}

}
