/*
 * Keeps one ad controller alive across scenes. On its first Awake it initializes AdMob, builds and
 * preloads a hidden banner chosen by the inspector size and position, preloads an AdMob
 * interstitial, initializes Unity Ads and requests an AdMob rewarded video. Later show calls use
 * whichever network has an ad ready, falling back from AdMob to Unity Ads (or the other way round
 * in ShowUnityAd), and request AdMob ads again as they are used up. Rewards from either network go
 * through the same routing: the MainZone scene pays coins through MainUIManager, and other scenes
 * use GameManager.PlaySceneWatchingRewardedAdFor to choose between resuming after game over and
 * doubling coins through PlayUIManager. The interstitial and rewarded fields are only assigned in
 * Awake, so the show methods rely on it having run.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// Class Defines High Level API Calls
/// </summary>
public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Enum to reference Banner Sizes Easily
    /// </summary>
    public enum BannerSize { Smart, Simple,None }
    /// <summary>
    /// Enum to reference Banner Positions Easily
    /// </summary>
    public enum BannerAt { Top, Bottom,None }

    /// <summary>
    /// Ad unit and app identifiers set in the inspector; Awake and the Init methods read them when
    /// they run, so they must be filled in on the scene object.
    /// </summary>
    [SerializeField] string AdmobAppId;
    [SerializeField] string BannerAdId;
    [SerializeField] string InterstitialAdId;
    [SerializeField] string RewardedVideoId;
    [SerializeField] string UnityAdId;

    /// <summary>
    /// Define your Banner Sizes Here
    /// </summary>
    public BannerSize Banner_Size;
    /// <summary>
    /// Define Your Banner Positions Here
    /// </summary>
    public BannerAt Banner_Position;

    /// <summary>
    /// The single banner built in Awake; every Show*Banner method shows this same view, so its size
    /// and position are fixed when it is created, and it stays null when either enum is None.
    /// </summary>
    private BannerView AdmobBanner;

    private InterstitialAd AdmobInterstitial;

    /// <summary>
    /// The shared AdMob rewarded object; its callbacks are wired once in Awake, and a new request
    /// is sent after each reward and whenever a show is asked for while nothing is loaded.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo;

    public static bool IsDoubleCash;

    #region Singleton
    public static bool IsAdWatched = false;
    private static AdsManager instance;

    public static AdsManager Instance
    {
        get
        {
            // Creates a host object when no instance exists yet; AddComponent runs Awake at once,
            // which assigns instance and starts the ad setup. An instance made this way has no
            // inspector values for the ids.
            if (instance == null)
            {
                instance = new GameObject("AdsManager").AddComponent<AdsManager>();
            }
            return instance;
        }
    }
    #endregion

    void Awake()
    {
        // A second copy destroys its whole GameObject at once, so the first instance, kept across
        // scene loads, stays the only one and ads are not set up twice.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            // AdMob is initialized first. Then one of four banner builders is picked from the two
            // inspector enums; when either enum is None no branch matches and AdmobBanner stays
            // null.
            MobileAds.Initialize(AdmobAppId);
            // For Admob Banners
            // here 1st literal describes banner size
            // 2nd literal describes banner position on screen

            if (Banner_Size == BannerSize.Simple && Banner_Position == BannerAt.Top)  
            {
                Debug.Log ("Simple top");
                InitBannerAtTop ();
            } 
            else if (Banner_Size == BannerSize.Simple && Banner_Position == BannerAt.Bottom)
            {
                Debug.Log ("Simple Bottom");
                InitBannerAtBottom ();
            }
            else if (Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Top)
            {
                Debug.Log ("smart top");
                InitSmartBannerAtTop ();
            }
            else if (Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Bottom)
            {
                Debug.Log ("smart Bottom");
                InitSmartBannerAtBottom ();
            }

            // Preloads the interstitial here because ShowInterstitial and ShowUnityAd call
            // AdmobInterstitial directly and rely on it being set.
            InitInterstitial();

            // Unity Ads is the second network for both interstitials and rewarded videos.
            InitUnity();

            // Handlers are attached only in the branch that keeps this instance, so a destroyed
            // duplicate never subscribes to the shared rewarded object.
            rewardBasedVideo = RewardBasedVideoAd.Instance;

            // Called when an ad request has successfully loaded.
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            // Called when an ad request failed to load.
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            // Called when an ad is shown.
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            // Called when the ad starts to play.
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            // Called when the user should be rewarded for watching a video.
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            // Called when the ad is closed.
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            // Called when the ad click caused the user to leave the application.
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

            // The first rewarded request is sent only after the handlers are attached, so its load
            // and reward events reach this object.
            this.RequestRewardBasedVideo();
        }
    }

    #region Banner

    /// <summary>
    /// Each Init*Banner method replaces AdmobBanner with a new view of its size and position, loads
    /// it with an empty request and hides it at once, so nothing appears until a Show*Banner call.
    /// </summary>
    public void InitSmartBannerAtTop()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.SmartBanner, AdPosition.Top);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        AdmobBanner.LoadAd(request);
        AdmobBanner.Hide();
    }

    public void InitSmartBannerAtBottom()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.SmartBanner, AdPosition.Bottom);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        AdmobBanner.LoadAd(request);
        AdmobBanner.Hide();
    }

    public void InitBannerAtTop()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.Banner, AdPosition.Top);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        AdmobBanner.LoadAd(request);
        AdmobBanner.Hide();
    }

    public void InitBannerAtBottom()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.Banner, AdPosition.Bottom);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        AdmobBanner.LoadAd(request);
        AdmobBanner.Hide();
    }

    /// <summary>
    /// All four Show*Banner methods only show the existing view and change neither its size nor its
    /// position, so the method name does not pick the layout. Each does nothing when no banner was
    /// built.
    /// </summary>
    public void ShowSmartBannerAtTop()
    {
        if (AdmobBanner != null) AdmobBanner.Show();
    }

    public void ShowSmartBannerAtBottom()
    {
        if (AdmobBanner != null) AdmobBanner.Show();
    }

    public void ShowBannerAtTop()
    {
        if (AdmobBanner != null) AdmobBanner.Show();
    }

    public void ShowBannerAtBottom()
    {
        if (AdmobBanner != null) AdmobBanner.Show();
    }

    public void HideBanner()
    {
        if (AdmobBanner != null) AdmobBanner.Hide();
    }

    /// <summary>
    /// After this the field still holds the destroyed view; only an Init*Banner call assigns a new
    /// one.
    /// </summary>
    public void DestroyBanner()
    {
        if (AdmobBanner != null) AdmobBanner.Destroy();
    }

    #endregion

    #region Interstitial
    public void InitInterstitial()
    {
        // Each call builds a fresh interstitial, replaces the previous object in the field and
        // starts loading it.
        AdmobInterstitial = new InterstitialAd(InterstitialAdId);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        AdmobInterstitial.LoadAd(request);
    }

    public void ShowInterstitial()
    {
        // AdMob goes first. When it is not loaded, a new AdMob load is started for a later call
        // and the Unity Ads default placement is shown instead if it is ready, so a call can show
        // nothing when neither network is ready.
        if (AdmobInterstitial.IsLoaded())
        {
            AdmobInterstitial.Show();
        } // For rare cases when admob interstitial ad fails to load, ad will load from unity ads
        else
        {
            InitInterstitial();
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
        }
    }
    #endregion

    #region Rewarded

    private void RequestRewardBasedVideo()
    {
        AdRequest request = new AdRequest.Builder().Build();

        // Loads into the shared rewarded object with the rewarded unit id; the result arrives
        // through the handlers wired in Awake.
        rewardBasedVideo.LoadAd(request, RewardedVideoId);

    }

    #region Rewarded Video Callback Handlers

    public event EventHandler<EventArgs> OnAdLoaded;

    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    public event EventHandler<EventArgs> OnAdOpening;

    public event EventHandler<EventArgs> OnAdStarted;

    public event EventHandler<EventArgs> OnAdClosed;

    public event EventHandler<Reward> OnAdRewarded;

    public event EventHandler<EventArgs> OnAdLeavingApplication;

    /// <summary>
    /// The load, open, start, close, leave-app and load-failure callbacks do nothing; only the
    /// reward callback changes game state.
    /// </summary>
    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    /// <summary>
    /// Checked in order: in the MainZone scene coins are always paid through MainUIManager,
    /// whatever PlaySceneWatchingRewardedAdFor holds. In any other scene the value ResumeGame
    /// resumes after game over and any other value doubles coins.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print("User rewarded with: " + amount.ToString() + " " + type);
        if (SceneManager.GetActiveScene().name.Equals("MainZone"))
        {
            GameManager.IsMainRewardedAdShown = true;
            MainUIManager m = (MainUIManager)FindObjectOfType(typeof(MainUIManager));
            m.EarnCoinsByVideoResultFunc("Success");
        }
        else if (GameManager.PlaySceneWatchingRewardedAdFor.Equals("ResumeGame"))
        {
            // The purpose is cleared before the reward is given so that a later ad cannot reuse
            // it.
            GameManager.PlaySceneWatchingRewardedAdFor = string.Empty;
            GameManager.IsResumedWithVideo = true;
            PlayUIManager.instance.StartCoroutine("GameOverResumeSuccess");
        }
        else
        {
            GameManager.PlaySceneWatchingRewardedAdFor = string.Empty;
            PlayUIManager.instance.RewardingDoubleCoins();
        }
        // Reload the ad so that we can show another as soon as possible.
        RequestRewardBasedVideo();

    }




    #endregion

    /// <summary>
    /// The AdMob rewarded video goes first. Otherwise a new AdMob load starts and the Unity Ads
    /// rewardedVideo placement is shown at once, with its outcome handled by HandleShowResult.
    /// </summary>
    public void ShowRewardedVideoAd()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            RequestRewardBasedVideo();
            ShowUnityRewardedAd();
        }
    }

    #endregion

    #region Unity RewardedVideo

    /// <summary>
    /// The guard means repeated calls, such as the ones after each result in HandleShowResult, do
    /// not initialize Unity Ads again.
    /// </summary>
    public void InitUnity()
    {
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(UnityAdId);
        }
    }

    /// <summary>
    /// The order is the reverse of ShowInterstitial: Unity Ads first, the AdMob interstitial
    /// second, and neither is reloaded here.
    /// </summary>
    public void ShowUnityAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            if (AdmobInterstitial.IsLoaded())
            {
                AdmobInterstitial.Show();
            }
        }
    }

    public void ShowUnityRewardedAd()
    {
        // The result callback sends this placement's outcome to HandleShowResult, which handles
        // finished, skipped and failed shows.
        ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };

        Advertisement.Show("rewardedVideo", options);
    }

    /// <summary>
    /// Finished matches HandleRewardBasedVideoRewarded and sets IsMainRewardedAdShown to true.
    /// Skipped and Failed set it to false and report failure the same three ways: Fail to
    /// MainUIManager, the CantGameOverResume coroutine, or the DoubleCoinsNotRewarded coroutine,
    /// each with a message naming the cause.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                if (SceneManager.GetActiveScene().name.Equals("MainZone"))
                {
                    GameManager.IsMainRewardedAdShown = true;
                    MainUIManager m = (MainUIManager)FindObjectOfType(typeof(MainUIManager));
                    m.EarnCoinsByVideoResultFunc("Success");
                }
                else if (GameManager.PlaySceneWatchingRewardedAdFor.Equals("ResumeGame"))
                {
                    GameManager.PlaySceneWatchingRewardedAdFor = string.Empty;
                    GameManager.IsResumedWithVideo = true;
                    PlayUIManager.instance.StartCoroutine("GameOverResumeSuccess");
                }
                else
                {
                    GameManager.PlaySceneWatchingRewardedAdFor = string.Empty;
                    PlayUIManager.instance.RewardingDoubleCoins();
                }
                InitUnity();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                if (SceneManager.GetActiveScene().name.Equals("MainZone"))
                {
                    GameManager.IsMainRewardedAdShown = false;
                    MainUIManager m = (MainUIManager)FindObjectOfType(typeof(MainUIManager));
                    m.EarnCoinsByVideoResultFunc("Fail");
                }
                else if (GameManager.PlaySceneWatchingRewardedAdFor.Equals("ResumeGame"))
                {
                    GameManager.PlaySceneWatchingRewardedAdFor = string.Empty;
                    GameManager.IsResumedWithVideo = false;
                    PlayUIManager.instance.StartCoroutine("CantGameOverResume", "Can't Resume. Video Was Skipped");
                }
                else
                {
                    GameManager.PlaySceneWatchingRewardedAdFor = string.Empty;
                    PlayUIManager.instance.StartCoroutine("DoubleCoinsNotRewarded", "Can't Double Coins. Video Was Skipped");
                }
                InitUnity();
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                if (SceneManager.GetActiveScene().name.Equals("MainZone"))
                {
                    GameManager.IsMainRewardedAdShown = false;
                    MainUIManager m = (MainUIManager)FindObjectOfType(typeof(MainUIManager));
                    m.EarnCoinsByVideoResultFunc("Fail");
                }
                else if (GameManager.PlaySceneWatchingRewardedAdFor.Equals("ResumeGame"))
                {
                    GameManager.PlaySceneWatchingRewardedAdFor = string.Empty;
                    GameManager.IsResumedWithVideo = false;
                    PlayUIManager.instance.StartCoroutine("CantGameOverResume", "Can't Resume. Video Failed To Shown");
                }
                else
                {
                    GameManager.PlaySceneWatchingRewardedAdFor = string.Empty;
                    PlayUIManager.instance.StartCoroutine("DoubleCoinsNotRewarded", "Can't Double Coins. Video Failed To Shown");
                }
                InitUnity();
                break;
        }
    }

    #endregion

}
