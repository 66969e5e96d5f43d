/*
 * Wraps the TJ SDK for ads, in-app purchase, analytics events and store rating behind one
 * component reached through Ads.ins. Awake waits for TJCfg data, then derives HasAds from the
 * SDK's ad tags and the remote ad switch. Banner, normal and reward calls all return early while
 * HasAds is false. Banners run as repeating coroutines: one is started in Start when the scene
 * flag is set and stopped in OnDestroy, and another is started by ShowBanners and stopped by
 * RemoverBanner. Reward and purchase calls register a callback for each SDK event type and pass
 * only the success event on to the caller.
 */
using UnityEngine;
using TJ.DevKit;
using System.Collections;
using EventType = TJ.DevKit.EventType;

public class Ads : MonoBehaviour {
    /// <summary>
    /// 是否显示横幅广告
    /// </summary>
    [Tooltip("是否显示banner广告")]
    public bool IsShowBannerInThisScene;
    /// <summary>
    /// HasAds stays false until the TJCfg data callback in Awake runs, so ad requests made before
    /// then show nothing.
    /// </summary>
    [HideInInspector] public bool HasAds;
    [HideInInspector] public bool HasPay;

    #region 懒加载创建脚本
    static Ads Ins;

    /// <summary>
    /// Creates a new GameObject named "Ads" carrying this component whenever Ins is null; Awake
    /// does not assign Ins.
    /// </summary>
    public static Ads ins {
        get {
            if (Ins == null) {
                Ins = new GameObject("Ads").AddComponent<Ads>();
            }
            return Ins;
        }
    }
    #endregion

    /// <summary>
    /// Seconds between banner requests after the first one, which comes 1 second after the loop
    /// starts.
    /// </summary>
    float show_banner_interval = 60f;

    private void Awake() {
        TJCfg.WaitForData(() => {
            // adsOpen must be assigned before HasAds is computed, because HasSelfAD reads it.
            adsOpen = TJCfg.adOpen;
            HasAds = HasChannelAD() || HasSelfAD();
        });
    }
    public static bool adsOpen = false;
    Coroutine showBannerCoroutine;
    void Start() {
        if (IsShowBannerInThisScene) showBannerCoroutine = StartCoroutine(ShowBannerLoop());
    }

    /// <summary>
    /// A channel tag alone is enough for HasAds, whatever adsOpen says.
    /// </summary>
    static bool HasChannelAD() {
        return TJAds.tags.Contains(TJAds.Tag.channel);
    }

    /// <summary>
    /// Self-run ads need the remote switch on and at least one of the gdt or ttad tags.
    /// </summary>
    static bool HasSelfAD() {
        return adsOpen && (TJAds.tags.Contains(TJAds.Tag.gdt) || TJAds.tags.Contains(TJAds.Tag.ttad));
    }

    /// <summary>
    /// Runs until it is stopped, requesting a banner at 1, 61, 121 seconds and so on after it
    /// starts.
    /// </summary>
    IEnumerator ShowBannerLoop() {
        yield return new WaitForSeconds(1f);
        ShowBanner();
        while (true) {
            yield return new WaitForSeconds(show_banner_interval);
            ShowBanner();
        }
    }

    void ShowBanner() {
        if (!HasAds) return;
        var param = new TJAds.Param { place = TJAds.Place.BOTTOM };
        TJAds.ShowBanner(param);
        Debug.Log("调用ShowBanner方法");
    }
    public void ShowNormal() {
        if (!HasAds) return;
        var param = new TJAds.Param();
        TJAds.ShowNormal(param);
        Debug.Log("调用ShowNormal方法");
    }
    Coroutine coroutine_show_banner;
    /// <summary>
    /// 开始循环显示横幅
    /// </summary>
    public void ShowBanners() {
        // Stops the previous loop first, so this method never leaves two of its own loops running.
        if (coroutine_show_banner != null) StopCoroutine(coroutine_show_banner);
        coroutine_show_banner = StartCoroutine(ShowBannerLoop());
    }
    /// <summary>
    /// 移除横幅
    /// </summary>
    public void RemoverBanner() {
        // Stops only the loop from ShowBanners; the loop started in Start keeps running.
        if (coroutine_show_banner!=null) StopCoroutine(coroutine_show_banner);
        TJAds.RemoveBanner();
    }
    /// <summary>
    /// 播放激励广告
    /// </summary>
    /// <param name="OnShowRewardSuccessEvent">发放奖励回调</param>
    public void ShowReward(System.Action OnShowRewardSuccessEvent = null) {
        // The caller's callback runs only on the reward event; when there are no ads, nothing
        // happens and the callback is never called.
        if (!HasAds) return;
        var param = new TJAds.Param();
        param.cbi.Add(EventType.发放奖励, () => {
            OnShowRewardSuccessEvent?.Invoke();
        });
        param.cbi.Add(EventType.关闭, () => {
        });
        param.cbi.Add(EventType.没有广告, () => {
            TJSDKBase.Instance.ShowToast("暂无广告");
        });
        param.cbi.Add(EventType.不发奖励, () => {
            TJSDKBase.Instance.ShowToast("不发奖励");
        });
        TJAds.ShowReward(param);
        Debug.Log("调用ShowReward方法");
    }
    /// <summary>
    /// 支付回调
    /// </summary>
    /// <param name="price">支付价格</param>
    /// <param name="itemName">支付道具名</param>
    /// <param name="description">支付道具描述</param>
    /// <param name="OnPayFinishCallBack">成功支付回调</param>
    /// <param name="OnPayFailedCallBack">支付失败回调</param>
    public void OnPayCallBack(float price, string itemName, string description, System.Action OnPayFinishCallBack, System.Action OnPayFailedCallBack = null) {
        // Does not check HasAds or HasPay; success runs the finish callback and failure runs the
        // optional failed callback.
        var param = new TJIap.Param();
        param.product.price = price;
        param.product.name = itemName;
        param.product.description = description;
        param.cbi.Add(EventType.发放奖励, () => {
            OnPayFinishCallBack?.Invoke();
        });
        param.cbi.Add(EventType.不发奖励, () => {
            OnPayFailedCallBack?.Invoke();
        });
        TJIap.Purchase(param);
    }

    /// <summary>
    /// 事件统计
    /// </summary>
    /// <param name="id">事件id，通常填写名字</param>
    /// <param name="value">value值</param>
    public void Event(string id, string value) {
        var para = new TJGsa.Param();
        para.id = id;
        // The value is used as both the key and the value of the single entry in this new
        // parameter's dictionary.
        para.dic.Add(value, value);
        TJGsa.Event(para);
    }

    void OnDestroy() {
        if (showBannerCoroutine != null) StopCoroutine(showBannerCoroutine);
        // The banner is removed only when this scene showed banners and ads were available.
        if (IsShowBannerInThisScene && HasAds) {
            TJAds.RemoveBanner();
        }
    }

    public void RateGame() {
        // Maps the channel string to the SDK's channel enum, for example "4399" to m4399 and
        // "qihoo360" to qihoo; any unlisted channel leaves the game unrated.
        switch (TJApp.channel) {
            case "oppo":
                TJSDKBase.Instance.RateGame(TomatoJoy.Rate.RateApp.Channel.oppo);
                break;
            case "xiaomi":
                TJSDKBase.Instance.RateGame(TomatoJoy.Rate.RateApp.Channel.xiaomi);
                break;
            case "lenovo":
                TJSDKBase.Instance.RateGame(TomatoJoy.Rate.RateApp.Channel.lenovo);
                break;
            case "baidu":
                TJSDKBase.Instance.RateGame(TomatoJoy.Rate.RateApp.Channel.baidu);
                break;
            case "4399":
                TJSDKBase.Instance.RateGame(TomatoJoy.Rate.RateApp.Channel.m4399);
                break;
            case "vivo":
                TJSDKBase.Instance.RateGame(TomatoJoy.Rate.RateApp.Channel.vivo);
                break;
            case "qihoo360":
                TJSDKBase.Instance.RateGame(TomatoJoy.Rate.RateApp.Channel.qihoo);
                break;
            case "jiuyou":
                TJSDKBase.Instance.RateGame(TomatoJoy.Rate.RateApp.Channel.jiuyou);
                break;
            case "haoyou":
                TJSDKBase.Instance.RateGame(TomatoJoy.Rate.RateApp.Channel.haoyou);
                break;
        }
    }
}
