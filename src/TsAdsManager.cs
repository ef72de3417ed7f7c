using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;
using ChartboostSDK;
using UnityEngine.Advertisements;
using System;


public class TsAdsManager: MonoBehaviour{
	

	[Space(20)]
	public AMPosition BannerPosition;

	[Space(20)]
	public AccountName GameAccount;

	[Space(20)]
	public GameType GameGenre;

	[Header("Google Ad Id's")]
	public string PSBannerID = string.Empty;

	[Space(8)]
	public string PSInterstitialID = string.Empty;

	[Space(8)]
	public string PSUnityID = string.Empty;

	[Space(20)]
	public string GooglePackage = string.Empty;

	[Header("Apple Ad Id's")]
	[Space(8)]
	public string APBannerID = string.Empty;

	[Space(8)]
	public string APInterstitialID = string.Empty;

	[Space(8)]
	public string APUnityID = string.Empty;

	[Space(8)]
	public string AppleURL = string.Empty;

	public bool IOSBannerTest;



	private static string AMInterstitialLoc;

	private static string AndroidUnityIDLoc;

	private static string IOSUnityIDLoc;

	private static string AppleUrlLoc;

	private static string BannerPosLoc;

	private static string GooglePackageLoc;

	private static string AccountNameLoc;

	private static string GameGenreLoc;

	private static bool BannerTestLoc;

	private static string AMBannerLoc = null;

	public static bool FirstTimeFlag;


	public static BannerView banner;

	public static InterstitialAd interstitial;



	// Use this for initialization
	void Start (){

		if (!FirstTimeFlag) {

			FirstTimeFlag = true;

			BannerPosLoc = BannerPosition.ToString ();

			AccountNameLoc = GameAccount.ToString ();

			GameGenreLoc = GameGenre.ToString ();

			AMBannerLoc = PSBannerID;

			AMInterstitialLoc = PSInterstitialID;

			AndroidUnityIDLoc = PSUnityID;

			GooglePackageLoc = GooglePackage;

			InitializeAdmobBanner ();

			InitializeAdmobInterstitial ();

			InitializeUnityAds ();

			InitializeChartboost ();
		}
	}



	// Initialize Admob Banner 
	private static void InitializeAdmobBanner()
	{


		if (BannerPosLoc.Equals ("Top")) {

			// Create a smart banner at the top of the screen.
			banner = new BannerView (AMBannerLoc, AdSize.SmartBanner, AdPosition.Top);

		} else {

			// Create a smart banner at the bottom of the screen.
			banner = new BannerView (AMBannerLoc, AdSize.SmartBanner, AdPosition.Bottom);

		}


		AdRequest request = createAdRequest ();

		// Load the banner with the request.
		banner.LoadAd(request);

		banner.Show ();
	}



	// Initialize Admob Interstitial
	public static void InitializeAdmobInterstitial()
	{
		

		interstitial = new InterstitialAd (AMInterstitialLoc);

		// Load the interstitial with the request.
		AdRequest request = createAdRequest ();

		interstitial.LoadAd(request);

	}


	public static void ShowAdmobInterstitial()
	{

		interstitial.Show ();

	}


	private static AdRequest createAdRequest()
	{
		if (GameGenreLoc.Equals ("Game2D")) {

			return new AdRequest.Builder ().TagForChildDirectedTreatment(true).Build ();

		
		} else if (GameGenreLoc.Equals ("Game3D")) {

			return new AdRequest.Builder ().Build ();
		

		} else {

			return new AdRequest.Builder ().Build ();
		}
	}


	public static void VisibleAdmob()
	{
		banner.Show ();
	}


	public static void HideAdmob()
	{
		banner.Hide ();
	}


	public void InitializeUnityAds()
	{
		string gameId = null;


		#if UNITY_ANDROID

			gameId = AndroidUnityIDLoc;

		#endif


		if (Advertisement.isSupported)
			Advertisement.Initialize (gameId);
	}


	public static void ShowUnityAd()
	{
		if (Advertisement.IsReady("video"))
			Advertisement.Show ("video");
		else
		{
			ShowAdmobInterstitial();
			InitializeAdmobInterstitial();
		}
			
	}


	private void InitializeChartboost()
	{

		Chartboost.cacheInterstitial (CBLocation.Default);

	}


	public static void ShowChartboost()
	{

		Chartboost.showInterstitial (CBLocation.Default);
	}



	public static void RateUs()
	{
		if(!GameManager.Instance.b_ExitDialogEnable)
		Application.OpenURL("market://details?id=" + GooglePackageLoc);
	}



	public static void LoadMoreFun()
	{
		if (!GameManager.Instance.b_ExitDialogEnable) {

			if (AccountNameLoc.Equals ("JalvaNex")) {
				Application.OpenURL ("market://search?q=pub:JalvaNex");


			} else if (AccountNameLoc.Equals ("DorralorStudio")) {
				Application.OpenURL ("market://search?q=pub:Dorralor Studio");

			} else if (AccountNameLoc.Equals ("BrameFen")) {
				Application.OpenURL ("market://search?q=pub:BrameFen");

			} else if (AccountNameLoc.Equals ("TalriZa")) {
				Application.OpenURL ("market://search?q=pub:TalriZa");

			} else if (AccountNameLoc.Equals ("BrataLio")) {
				Application.OpenURL ("market://search?q=pub:Top 3D Gamers");

			} else if (AccountNameLoc.Equals ("SelvaLin")) {
				Application.OpenURL ("market://search?q=pub:SelvaLin");

			} else if (AccountNameLoc.Equals ("RenbeBex")) {
				Application.OpenURL ("market://search?q=pub:RenbeBex");

			} 

		}
	}

}
