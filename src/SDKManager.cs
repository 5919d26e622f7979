/*
 * Bridges the game to the Android activity for ads, purchases, sharing and more-game links, and
 * takes results back in the M2U methods. Each Java call looks up the current activity through
 * com.unity3d.player.UnityPlayer and invokes a Java method by name, so those calls work only on
 * Android. The remove-ads flag is read from PlayerPrefs on enable, saved by RemoveAds and checked
 * before interstitials and banners. Returning to the app after a long absence shows an
 * interstitial.
 */
using UnityEngine;

public class SDKManager : MonoBehaviour
{
    public const string appPkg = "com.melrira.brick";
    public const string googlePkg = "com.android.vending";

    public const string MODE_TRYPLAY = "MODE_TRYPLAY";

    /// <summary>
    /// HASAD and NOAD are the two values stored under save_ad_data.
    /// </summary>
    public const int HASAD  = 0;
    public const int NOAD = 1;

    private int isNoAD = 0;
    private int isFirstStartUpGame = 0;

    [HideInInspector]
    public bool IsHasMoreGame;
    [HideInInspector]
    public bool IsShowRedPoint;
    [HideInInspector]
    public bool IsInterstitialLoadcomplelte;
    [HideInInspector]
    public bool IsShowInterstitialSplash;

    public static SDKManager Instance { get; private set; }

    void Awake()
    {
        // A duplicate instance is destroyed at once, keeping the first as the only one.
        if (Instance)
            DestroyImmediate(gameObject);
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    void OnEnable()
    {
        // A missing key defaults to 0, so ads stay on until a purchase saves NOAD.
        isNoAD = PlayerPrefs.GetInt("save_ad_data", 0);
        isFirstStartUpGame = PlayerPrefs.GetInt("save_first_launch", 0);
    }

    void OnDisable()
    {

    }

    public void OnGameStateChanged(Game_State oldState, Game_State newState)
    {
    }

    //初始化
    void Start()
    {
        // Zero means no time away has been recorded.
        enterBackTime = 0;
        IsInterstitialLoadcomplelte = false;
        IsShowInterstitialSplash = false;

        U2M_LoadBannerAd();
    }

    // Update is called once per frame
    void Update()
    {

    }


    long enterBackTime = 0;
    void OnApplicationFocus(bool focus)
    {
        if(focus)
        {
            // After an absence of at least 3 * 60 timestamp units an interstitial is shown. The
            // stamp is cleared on every return, so each absence counts once.
            if(enterBackTime != 0 && (TimeUtils.GetNowTimeStamp() - enterBackTime >= 3 * 60))
            {
                // Invoke runs on scaled time and would not fire while timeScale is 0, so a paused
                // game shows the ad at once; otherwise it waits two seconds.
                if (Time.timeScale == 0.0f)
                {
                    DelayShowInterstitial();
                }
                else
                {
                    Invoke("DelayShowInterstitial", 2.0f);
                }
            }

            enterBackTime = 0;
        }
        else
        {
            // Losing focus records when the app was left.
            enterBackTime = TimeUtils.GetNowTimeStamp();
        }
    }

    public void DelayShowInterstitial()
    {
        U2M_ShowAdChaping();
    }

    //此接口用来专门判断满游戏是否去广告
    public bool IsNoAD()
    {
        // Any stored value other than NOAD counts as having ads.
        return isNoAD == NOAD;
    }

    //去广告
    public void RemoveAds()
    {
        // Saved immediately so the choice survives restarts, and the banner is hidden as well.
        isNoAD = NOAD;
        PlayerPrefs.SetInt("save_ad_data", isNoAD);
        PlayerPrefs.Save();

        U2M_HideBannerAd();
    }


    //游戏是否支持视频广告安装奖励模式
    public bool U2M_IsInstallRewardMode()
    {
        bool isRewardMode = false;

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        isRewardMode = jo.Call<bool>("isVideoInstallRewardMode");

        return isRewardMode;
    }

    //恢复支付
    public void U2M_Restore()
    {
        if(Application.platform == RuntimePlatform.WindowsEditor)
        {

        }
        else if(Application.platform == RuntimePlatform.Android)
        {

        }
        else
        {

        }
    }

    //展示插屏广告
    public void U2M_ShowAdChaping()
    {
        // Skipped once ads are removed; the pre-show event runs before the Java call.
        if (IsNoAD())
        {
            return;
        }        

        U2M_EventInterstitialPreShow();

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showAdChaping");
    }

    //展示视频广告
    public void U2M_ShowAdReward(string mode, bool isNeedInstall = false)
    {
        // Reward videos are not gated by IsNoAD, so try play stays available after ads are
        // removed.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showAdReward", mode, isNeedInstall);
    }

    //加载banner广告
    public void U2M_LoadBannerAd()
    {
        if (IsNoAD())
        {
            return;
        }

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("loadBanner");
    }

    //展示banner广告
    public void U2M_ShowBannerAd()
    {
        if (IsNoAD())
        {
            return;
        }

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showBanner");
    }

    //隐藏banner广告
    public void U2M_HideBannerAd()
    {
        // Hiding is not gated, so RemoveAds can call it after setting NOAD.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("hideBanner");
    }

    //购买商品
    public void U2M_BuyProduct(string sku)
    {
        // The wait UI stays up until M2U_BuyOver hides it.
        UIManager.Instance.ShowWaitUI();

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("buyProduct", sku);
    }

    //Android消费商品
    public void U2M_ConsumeProduct()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("consumeProduct");
    }


    public void U2M_GetDuGameCount()
    {
        int count = 0;
        count = 1;
        if (count > 0)
        {
            IsHasMoreGame = true;

            // The red point is raised only on the first run where save_first_launch is still 0.
            // Saving 1 makes later calls skip it.
            isFirstStartUpGame = PlayerPrefs.GetInt("save_first_launch", 0);
            if (isFirstStartUpGame == 0)
            {
                isFirstStartUpGame = 1;
                PlayerPrefs.SetInt("save_first_launch", isFirstStartUpGame);
                PlayerPrefs.Save();

                IsShowRedPoint = true;
            }
        }
    }

    public void U2M_MoreGame()
    {
        // Opening the list clears the red point.
        IsShowRedPoint = false;

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("moreGame");
    }

    public void U2M_ShareToFacebook()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("shareToFacebook");
    }

    public void U2M_EventPlayCnt()
    {
        if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
    }

    public void U2M_EventInterstitialPreShow()
    {
        if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
    }

    public void U2M_EventRewardPreShow()
    {
        if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
    }

    public void U2M_EventBuySuccess(string proID, double price)
    {
        if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
    }


    /******************回调接口**************************/
    //没有视频可用
    public void M2U_RewardNotReady()
    {
        UIManager.Instance.ShowTipUI("No useful video, please try again later");
    }

    //获取视频奖励完毕
    public void M2U_ShowAdRewardComplete(string str)
    {  
        // Only the try-play mode string starts play, through GameManager.OnTryPlay, which ignores
        // it if play is already running.
        if(str.Equals(MODE_TRYPLAY))
        {
            GameManager.Instance.OnTryPlay();
        }
    }

    /// <summary>
    /// 购买成功以后给游戏的回调
    /// </summary>
    /// <param name="productId">商品id</param>
    public void M2U_Buycompleted(string productId)
    {
        // The purchase is granted before the price lookup; an unknown id grants nothing and is
        // reported at price 0.
        PurchaseManager.Instance.BuyComplete(productId);
        float price = PurchaseManager.Instance.GetPurchasePrice(productId);
        U2M_EventBuySuccess(productId, price);
    }

    /// <summary>
    /// 检查更多游戏，并且会设置该游戏的红点标记
    /// </summary>
    /// <param name="showRed">是否显示红点表示更多游戏中有新游戏</param>
    public void M2U_RefreshMoreGame(string showRed)
    {
        IsHasMoreGame = true;

        // Only the exact string "true" raises the red point; any other value leaves it unchanged.
        if(showRed == "true")
        {
            IsShowRedPoint = true;
        }
    }
        
    //关闭等待界面
    public void M2U_BuyOver()
    {
        UIManager.Instance.HideWaitUI();
    }
        
    public void M2U_IniterstitialLoadComplete(string msg)
    {
        IsInterstitialLoadcomplelte = true;
    }

    public void M2U_RestoreCompelete(string sku)
    {
        // Restored purchases take the same BuyComplete path, so ads are removed or levels unlocked
        // again.
        PurchaseManager.Instance.BuyComplete(sku);
    }

    public void M2U_BannerLoadcompleted(string msg)
    {
        // Showing the banner after it loads is still subject to IsNoAD.
        U2M_ShowBannerAd();
    }
}
