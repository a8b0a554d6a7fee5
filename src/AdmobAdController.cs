/*
 * Sets up an AdMob interstitial, a bottom banner and rewarded video, picking iOS or Android unit
 * IDs by runtime platform. Awake creates the ad objects, hooks the rewarded-video events, then
 * loads ads unless the persisted "AdClicked" preference is 1; Start then shows the banner. The
 * static adClicked mirrors that preference and gates interstitial and banner loading and showing,
 * and StopShowingBanner sets both and destroys the banner. Rewarded video is loaded on request,
 * shown as soon as it loads, and raises OnRewarded when the reward arrives. The object survives
 * scene loads and is reachable through the static Instance.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System.Collections;

public class AdmobAdController : MonoBehaviour
{
    public string admobUIDAndroid = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";


    public string admobBannerAndroid = "YOUR_ANDROID_BANNER_AD_UNIT_ID";


    private InterstitialAd interstitial;
    private BannerView bannerView;

    public string rewardedVideoAndroid = "YOUR_ANDROID_REWARDED_AD_UNIT_ID";

    public string admobBannerIOS = "YOUR_IOS_BANNER_AD_UNIT_ID";
    public string admobInterstitialIOS = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
    public string rewardedVideoIOS = "YOUR_IOS_REWARDED_AD_UNIT_ID";

    string rewardedVideoId { get { return iOS ? rewardedVideoIOS : rewardedVideoAndroid; } }

    // The iOS unit IDs are used on iOS devices, the Android ones everywhere else.
    bool iOS { get { return Application.platform == RuntimePlatform.IPhonePlayer; } }

    private RewardBasedVideoAd rewardedVideo;

    public event System.EventHandler<System.EventArgs> OnRewarded;

    public static AdmobAdController Instance;

    private AdRequest requestAdmob;

    /// <summary>
    /// 1 blocks interstitial and banner loading and showing; rewarded video ignores it.
    /// </summary>
    public static int adClicked;
	string prevLevelName;
	// Use this for initialization
	void Start () 
	{
        ShowBanner();
	}

	void Awake() 
	{
        Instance = this;
        interstitial  = new InterstitialAd(iOS ? admobInterstitialIOS : admobUIDAndroid);
        bannerView = new BannerView(iOS ? admobBannerIOS : admobBannerAndroid, AdSize.Banner, AdPosition.Bottom);

        RewardBasedVideoAd.Instance.OnAdLoaded += OnRewardedVideoLoaded;
        RewardBasedVideoAd.Instance.OnAdRewarded += OnRewardedVideoWatched;

		
			// A 1 saved by StopShowingBanner in an earlier session means the banner is hidden and
			// destroyed here, before it is ever loaded.
			if(PlayerPrefs.GetInt("AdClicked")!=1){
				LoadInterstitial();
				LoadBanner();
				adClicked = 0;
			}else{
				StopShowingBanner();
				adClicked = 1;
			}
			
		

		DontDestroyOnLoad(this.gameObject);
	}

	public void LoadInterstitial()
	{
        if(adClicked!=1)
        {
            requestAdmob = new AdRequest.Builder().Build();
            interstitial.LoadAd(requestAdmob);
        }
	}
	public void LoadBanner()
	{
        if(adClicked!=1)
        {
            requestAdmob = new AdRequest.Builder().Build();
            bannerView.LoadAd(requestAdmob);
        }
	}
    IEnumerator ShowInterstitialAdWhenReady() 
	{
        if (adClicked != 1)
        {
            // Polls once per frame until the interstitial reports it is loaded.
            while (!interstitial.IsLoaded()) 
            {
                yield return null;
            }
            interstitial.Show();
        }
	}

    public void Call_InterstitialAdWhenReady()
    {
        if (adClicked != 1)
        {
            // Started by name, so StopCoroutine with the same string can stop it.
            StartCoroutine("ShowInterstitialAdWhenReady");
        }
    }

    IEnumerator ShowBannerAdWhenReady() 
	{
        if (adClicked != 1)
        {
            yield return null;
            bannerView.Show();
        }
	}

	public void StopShowingBanner(){
		bannerView.Hide();
		bannerView.Destroy();

        // Persisting the flag makes later launches skip ad loading in Awake.
        PlayerPrefs.SetInt("AdClicked", 1);
        adClicked = 1;
    }


    void Update()
    {
    }



    public void ShowBanner() 
	{
        if (adClicked != 1)
        {
            StartCoroutine("ShowBannerAdWhenReady");
        }
	}
	public void HideBanner() 
	{
		bannerView.Hide();
	}
	public void ShowRewardedVideo()
	{
		AdRequest requestAd = new AdRequest.Builder().Build();
		RewardBasedVideoAd.Instance.LoadAd(requestAd, rewardedVideoId);
	}
	void OnRewardedVideoLoaded(object sender, System.EventArgs e)
	{
		// Showing on load makes ShowRewardedVideo a single load-then-play call.
		RewardBasedVideoAd.Instance.Show();
	}

	void OnRewardedVideoWatched(object sender, Reward r)
	{
		if(OnRewarded != null)
		{
			OnRewarded(this, new System.EventArgs());
		}
	}
}
