using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {

	[RequireComponent(typeof(Screen))]

	public class MoreCoinsScreen : MonoBehaviour {

		private Screen m_screenComponent;

		public GameObject m_CloseButtonObject;
		public GameObject m_VideoButtonObject;
		public GameObject m_FacebookButtonObject;
		public GameObject m_DownloadBufferObject;

		private tk2dUIItem m_VideoButton;
		private tk2dUIItem m_FacebookButton;
		private tk2dUIItem m_CloseButton;

		private ITextComponent m_VideoText;
		private ITextComponent m_FacebookText;

		private IPlayer m_player;

		private System.Action<int> onVideoSeen;
		private System.Action<long, long> onFacebookConnect;

		private int videoReward = 0;
		private int facebookReward = 0;
		private int fbConnectPremiumReward = 0;
		private int VideoReward {
			get {
				return videoReward;
			}
			set {
				videoReward = value;

				if (m_VideoText != null) {
					m_VideoText.text = videoReward.ToString();
				}
			}
		}
		private int FacebookReward {
			get {
				return facebookReward;
			}
			set {
				facebookReward = value;

				if (m_FacebookText != null) {
					m_FacebookText.text = facebookReward.ToString();
				}
			}
		}

		private bool bContinue = false;

		static readonly string warningDialogTitle = "warning";
		static readonly string analyticsEnterEventKey = "pcs_chartboost";
		static readonly string analyticsClickEventKey = "pcs_chartboost_click";
		static readonly string analyticsReportErrEventKey = "pcs_chartboost_err";
		static readonly string analyticsFacebookClickEventKey = "pcs_facebook_connect_click";
		static readonly string analyticsFBSuccessEventKey = "pcs_facebook_connect_success";
		static readonly string analyticsFBFailedEventKey = "pcs_facebook_connect_failed";

		void Awake() {

			m_screenComponent = GetComponent<Screen>();
			
			m_CloseButton = m_CloseButtonObject.GetComponent<tk2dUIItem>();

			m_CloseButton.OnClick += onClose;
			
			if (m_VideoButtonObject != null) {
				m_VideoButton = m_VideoButtonObject.GetComponent<tk2dUIItem>();
				m_VideoButton.OnClick += onVideoButtonPress;

				m_VideoText = m_VideoButtonObject.GetComponentInChildren<ITextComponent>();
			}
			
			if (m_FacebookButtonObject != null) {
				if(FacebookManager.instance.isLoggedIn()) {
					m_FacebookButtonObject.SetActive(false);
				}
				else {
					m_FacebookButton = m_FacebookButtonObject.GetComponent<tk2dUIItem>();
					m_FacebookButton.OnClick += onFacebookButtonPress;
					m_FacebookText = m_FacebookButtonObject.GetComponentInChildren<ITextComponent>();	
				}
			}
			gameObject.SetActive(false);

			ChartboostSDK.Chartboost.didCompleteRewardedVideo += OnChartboostVideoSeen;
			ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += OndidFailToLoadRewardedVideo;
			ChartboostSDK.Chartboost.didCloseRewardedVideo += OnDidCloseRewardedVideo;
		}
		void Start() {
			VideoReward = videoReward; //inspector initializes sets only m_VideoText
			FacebookReward = facebookReward; //inspector initializes sets only m_FacebookText
		}

		void OndidFailToLoadRewardedVideo (ChartboostSDK.CBLocation cbLoc, ChartboostSDK.CBImpressionError cbError){
			if (!ChartboostSDK.Chartboost.isAnyViewVisible()){
				AnalyticsManager.sharedManager().reportEventWithStandardParameters(analyticsReportErrEventKey,new Dictionary<string,string>{{"ERR_STATUS", cbError.ToString()}});
			}
			switch (cbError) {
				case ChartboostSDK.CBImpressionError.ImpressionAlreadyVisible : 
					return;
				case ChartboostSDK.CBImpressionError.NoAdFound :
					//no videos are shown in iOS until approval, so no error dialog is shown there if no videos are available
					if (!ChartboostSDK.Chartboost.isAnyViewVisible()){
#if UNITY_ANDROID
						Dialog dialogErr1 = DialogManager.sharedManager().displayAlert(warningDialogTitle,Constants.WARNING_VIDEO_IS_NOT_LOADED, Constants.OK, GameConfig.data.FIRST_STAGE);
#endif
					}
					break;
				default : 
					if (!ChartboostSDK.Chartboost.isAnyViewVisible()){
						Dialog dialogErr2 = DialogManager.sharedManager().displayAlert(warningDialogTitle,Constants.WARNING_CONNECTION_PROBLEM, Constants.OK, GameConfig.data.FIRST_STAGE);
					}
					break;
			}
			LoadingManager.sharedManager().stopLoading();
		}

		void OnDidCloseRewardedVideo(ChartboostSDK.CBLocation cbLoc) {
			LoadingManager.sharedManager().stopLoading();
		}

		void OnDidCacheRewardedVideo(ChartboostSDK.CBLocation cbLoc) {
		}

		private void OnChartboostVideoSeen(ChartboostSDK.CBLocation cbLoc, int reward) {
			LoadingManager.sharedManager().stopLoading();
			AnalyticsManager.sharedManager().reportEventWithStandardParameters(analyticsEnterEventKey, new Dictionary<string,string>{{"REWARD",VideoReward.ToString()}});
			if (onVideoSeen != null) {
				onVideoSeen(VideoReward);
			} else {
				LogManager.sharedManager.LogError("MoreCoinsScreen.OnChartboostVideoSeen : callback to give coins is null");
			}
		}

		public static MoreCoinsScreen Create(string resourceRequestTag, Player player, int videoReward ,int facebookReward, int facebookConnectPremiumReward, System.Action<int> onVideoSeen, System.Action<long,long> onFacebookConnect) {

			
			GameObject moreCoinsPrefab = ResourceManager.sharedManager.LoadPrefab(Constants.RESOURCES_PREFAB_MORE_COINS,resourceRequestTag);
			GameObject m_MoreCoinsInstance = GameObject.Instantiate(moreCoinsPrefab);
			MoreCoinsScreen moreCoinsComponent = m_MoreCoinsInstance.GetComponent<MoreCoinsScreen>();
			moreCoinsComponent.Construct(videoReward, facebookReward,facebookConnectPremiumReward,onVideoSeen, onFacebookConnect, player);
			return moreCoinsComponent;
		}

		public void Construct(int videoReward, int facebookReward, int facebookConnectPremiumReward,System.Action<int> onVideoSeen, System.Action<long, long> onFacebookConnect,Player player ) {

			VideoReward = videoReward;
			FacebookReward = facebookReward;
			fbConnectPremiumReward = facebookConnectPremiumReward;
			m_player = player;
			this.onVideoSeen = onVideoSeen;
			this.onFacebookConnect = onFacebookConnect;

			gameObject.SetActive(true);
		}

		void onClose() {

			m_CloseButton.OnClick -= onClose;

			if(m_VideoButton != null) {
				m_VideoButton.OnClick -= onVideoButtonPress;
			}
			if(m_FacebookButton != null){
				m_FacebookButton.OnClick -= onFacebookButtonPress;
			}

			m_screenComponent.Close();
		}
		


		void onFacebookButtonPress() {

			AnalyticsManager.sharedManager().reportEventWithStandardParameters(analyticsFacebookClickEventKey,new  Dictionary<string,string>{{"REWARD",VideoReward.ToString()}});
			FacebookManager.instance.login(m_player as IFacebookData,onFacebookLoginSuccess,onFacebookLoginFail);

		}

		void onVideoButtonPress() {

			LoadingManager.sharedManager().startLoading(LoadingScreen.DEFAULT_TIMEOUT, Constants.LOADING_TEXT_GETTING_REWARD_VID);
			AnalyticsManager.sharedManager().reportEventWithStandardParameters(analyticsClickEventKey,new  Dictionary<string,string>{{"REWARD",VideoReward.ToString()}});
			ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.locationFromName(ChartboostSDK.CBLocation.LOCATION_GAMEOVER)); 
		}

		void onFacebookLoginSuccess() {
			AnalyticsManager.sharedManager().reportEventWithStandardParameters(analyticsFBSuccessEventKey,new  Dictionary<string,string>{{"REWARD",VideoReward.ToString()}});
			if (m_FacebookButtonObject != null) {
				m_FacebookButtonObject.SetActive(!FacebookManager.instance.isLoggedIn());

			}
			if (onFacebookConnect != null) {
				onFacebookConnect(facebookReward, fbConnectPremiumReward);
			}
		}

		void onFacebookLoginFail() {
			AnalyticsManager.sharedManager().reportEventWithStandardParameters(analyticsFBFailedEventKey,new  Dictionary<string,string>{{"REWARD",VideoReward.ToString()}});
			if (m_FacebookButtonObject != null) {
				m_FacebookButtonObject.SetActive(!FacebookManager.instance.isLoggedIn());
			}
		}
		void OnDestroy() {
			ChartboostSDK.Chartboost.didCompleteRewardedVideo -= OnChartboostVideoSeen;
			ChartboostSDK.Chartboost.didFailToLoadRewardedVideo -= OndidFailToLoadRewardedVideo;
			ChartboostSDK.Chartboost.didCloseRewardedVideo -= OnDidCloseRewardedVideo;

		}
	}

}
