/*
 * Handles ads, purchases, local notifications, sharing and store links through the static
 * Initiates. Start sets up the ad, purchase and video ad services. It then either hides the
 * banner, when the no-ads product is owned and the local flag is set, or creates and shows a
 * bottom-centred banner whose id later calls reuse. Update counts toward TimeForIntersitial, after
 * which ShowIntersitial may show an interstitial outside the Game state. User-facing texts depend
 * on whether the system language is Russian.
 */
using UnityEngine;

using Assets.Scripts.Core;
using Assets.Scripts.Core.InternalControllers;

/// <summary>
/// Social controller.
/// </summary>
public class SocialController : MonoBehaviour {

	/// <summary>
	/// Identifiers passed to the ad, store and purchase calls below.
	/// </summary>
	public static readonly string BannerGp = "YOUR_BANNER_AD_UNIT_ID";
	public static readonly string IniGp = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	public static readonly string UnityadsId = "YOUR_UNITY_ADS_GAME_ID";
	public static readonly string PackageId = "com.valbefen.icehockeyheroes";
	public static readonly string Noads = "com.valbefen.noads";

	public static SocialController Initiates;
	/// <summary>
	/// Holds -1 until Start creates a banner; ShowBanner and HideBanner pass whatever value it has.
	/// </summary>
	private int _bannerID = -1;
	private float _currentTime = 0f;

	public float TimeForIntersitial=30f;
	/// <summary>
	/// Set by Update when the timer passes TimeForIntersitial, and cleared when an interstitial
	/// starts.
	/// </summary>
	public bool _rdyForIntersitial = false;
	public Texture2D Texture2DForSharing;


	/// <summary>
	/// Same singleton pattern: the first instance wins, and later duplicates drop only this
	/// component.
	/// </summary>
	public void Awake()
	{
		if (Initiates == null)
		{
			Initiates = this;
		}
		else if (!Initiates.Equals (this)) 
		{
			Destroy (this);
		}
	}

	void Start() {
		SA_Singleton<UM_AdManager>.instance.Init ();
		SA_Singleton<UM_InAppPurchaseManager>.instance.Init ();
		UnityEngine.Advertisements.Advertisement.Initialize(UnityadsId);
		if (SA_Singleton<UM_InAppPurchaseManager>.instance.IsProductPurchased (Noads) && 
		    PrefabController.GetNoAdsItem()) 
		{
			PrefabController.SetNoAdsItem(true);
			SA_Singleton<UM_AdManager>.instance.HideBanner (_bannerID);
		} 
		else 
		{
			_bannerID = SA_Singleton<UM_AdManager>.instance.CreateAdBanner (TextAnchor.LowerCenter);
			SA_Singleton<UM_AdManager>.instance.ShowBanner (_bannerID);
		}
	}


		
	
	/// <summary>
	/// Cancels all pending local notifications before scheduling five new ones, so repeated calls
	/// do not stack; the last argument is the delay given to the scheduler: 1, 3, 5, 14 and 28.
	/// </summary>
	public void PushNotifier()
	{
		SA_Singleton<UM_NotificationController>.instance.CancelAllLocalNotifications  ();
		if(Application.systemLanguage.Equals(SystemLanguage.Russian))
		{
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("Реальный Хоккей!", "🏆 Хоккей - наша игра! 🏆", 1);
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("Реальный Хоккей!", "🏆 Займись спортом! Сыграй в Реальный хоккей, например! 🏆", 3);
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("Реальный Хоккей!", "🏆 В хоккей играют настоящие мужчины: трус не играет в хоккей! 🏆", 5);
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("Реальный Хоккей!", "🏆 И все в порядке если только на площадке, великолепная пятерка и вратарь! 🏆", 14);	
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("Реальный Хоккей!", "🏆 Сыграй в Реальный хоккей! 🏆", 28);
		}
		else
		{
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("in Ice Hockey Heroes!", "🏆 4 out of 5 dentists recommend hockey 🏆", 1);
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("in Ice Hockey Heroes!", "🏆 Don't go through life without goals 🏆", 3);
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("in Ice Hockey Heroes!", "🏆 Hockey : Making dentist rich since 1875 🏆", 5);
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("in Ice Hockey Heroes!", "🏆 If you can't play nice, play hockey! 🏆", 14);
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("in Ice Hockey Heroes!", "🏆 Play to Hockey! 🏆", 28);
		}
	}

	//ADS
	public void ShowIntersitial()
	{
		// Does nothing until the interval has passed; the timer restarts only when an interstitial
		// is actually requested.
		if (_rdyForIntersitial)
		{
			if (!PrefabController.GetNoAdsItem() &&
			    !GameManager.Initiates.state.Equals(GameManager.State.Game)) 
			{
				_rdyForIntersitial = false;
				_currentTime = 0f;
				SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();
			} 
			else 
			{
				PrefabController.SetNoAdsItem(true);
			}
		}
	}

	public void ShowBanner()
	{
		// The banner stays hidden only when both the purchase record and the local flag say no
		// ads; otherwise it is shown and reloaded.
		if (SA_Singleton<UM_InAppPurchaseManager>.instance.IsProductPurchased (Noads) && 
			PrefabController.GetNoAdsItem()) 
		{
			PrefabController.SetNoAdsItem(true);
			SA_Singleton<UM_AdManager>.instance.HideBanner (_bannerID);
		} 
		else 
		{
			SA_Singleton<UM_AdManager>.instance.ShowBanner(_bannerID);
			SA_Singleton<UM_AdManager>.instance.RefreshBanner (_bannerID);
		}
	}

	public void Share()
	{
		GooglePlayGamesServicesManager.Initiates.ReportTellAFriend ();
		string title = "in Ice Hockey Heroes!";
		// The stored score for the hockey game type is read at call time and put into both
		// messages.
		string msg   = "🏆 Just scored " + PrefabController.GetScoreForGameType(CONSTANTS.GameType.Hockey) + " in Ice Hockey Heroes! Try to beat that! http://game.example/share #icehockeyheroes 🏆";
		string titleRu = "Реальный Хоккей!";
		string msgRu   = "🏆 Мой рекорд в Реальном хоккее " + 
			PrefabController.GetScoreForGameType(CONSTANTS.GameType.Hockey) + ", попробуй его побить #реальныйхоккей #реальныйхоккейигра 🏆";
		if(Application.systemLanguage.Equals(SystemLanguage.Russian))
		{
			UM_ShareUtility.ShareMedia(titleRu, msgRu, Texture2DForSharing);
		}
		else
		{
			UM_ShareUtility.ShareMedia(title, msg, Texture2DForSharing);
		}

	}

	public void Rate()
	{
		Application.OpenURL("market://details?id="+PackageId);
	}

	public void MoreApps()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
	}

	public void NoAdsInApp()
	{
		if (!SA_Singleton<UM_InAppPurchaseManager>.instance.IsProductPurchased (Noads)) {
			SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase (Noads);
		}
	}

	/// <summary>
	/// Returns true when a video ad was ready and shown, reporting it to the games service;
	/// otherwise shows a connection popup and returns false.
	/// </summary>
	public bool ShowUnity3DAds()
	{
		if(UnityEngine.Advertisements.Advertisement.isReady())
		{
			UnityEngine.Advertisements.Advertisement.Show();
			GooglePlayGamesServicesManager.Initiates.ReportHelpForDevelopers();
			return true;
		}
		SA_Singleton<UM_NotificationController>.instance.ShowNotificationPoup("Check your connection", "Please check your Internet connection");
		return false;
	}

	/// <summary>
	/// Counts only while not ready, so _currentTime stops just past TimeForIntersitial until
	/// ShowIntersitial resets it.
	/// </summary>
	void Update () 
	{
		if (!_rdyForIntersitial) {
			_currentTime+=Time.deltaTime;
			if(_currentTime>TimeForIntersitial){_rdyForIntersitial=true;}
		}

	}

	/// <summary>
	/// Shows only a localized "coming soon" popup with an empty title.
	/// </summary>
	public void CharacterSelect()
	{
			if(Application.systemLanguage.Equals(SystemLanguage.Russian))
			{
				SA_Singleton<UM_NotificationController>.instance.ShowNotificationPoup (string.Empty, "Скоро");
			}
			else
			{
				SA_Singleton<UM_NotificationController>.instance.ShowNotificationPoup (string.Empty, "Coming soon");
			}
	}
}
