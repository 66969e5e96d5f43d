/*
 * Checks shared helpers: MyUnityTools timers, which keep running across scene loads; the NoCash
 * and QiangHua panels sliding on unscaled time; the Ads wrapper's availability rules, banner
 * timing, rewards and purchases; and the Singleton accessor. Ad and purchase activity is checked
 * through the "Ad:" and "Purchase:" lines in the text that Run returns.
 */
using System.Collections.Generic;
using TJ.DevKit;
using UnityEngine;
using Xunit;

/// <summary>Panels, the Ads wrapper, timers and Singleton.</summary>
public class PartsTests : GameTest
{
    [Fact]
    public void TimersRunOnceAndLoopUntilRemoved()
    {
        Run("scene 0");
        var calls = new List<string>();
        // The loop timer added with true fires as soon as it is added, so "loop" comes before any
        // wait, and the once timer fires at 0.5 s.
        MyUnityTools.ins.AddOnTimeCallBackOnce(0.5f, () => calls.Add("once"));
        MyUnityTools.ins.AddOnTimeCallBackLoop("loop", 2, () => calls.Add("loop"), true);
        Assert.Equal(new[] { "loop" }, calls);
        Run("wait 0.6");
        Assert.Equal(new[] { "loop", "once" }, calls);
        // Timers survive loading scene 1. By 4.1 s after being added, the 2 s loop has fired again
        // at 2 s and 4 s, so the count is 4.
        Run("scene 1", "wait 3.5");
        Assert.Equal(4, calls.Count);
        // After removal, 4 more seconds add no calls.
        MyUnityTools.ins.RemoveOnTimeCallBack("loop");
        Run("wait 4");
        Assert.Equal(4, calls.Count);
    }

    [Fact]
    public void RepeatedTimerIdIsLogged()
    {
        // The second add with the same id is reported, and the report appears in the output of a
        // Run with no commands.
        MyUnityTools.ins.AddOnTimeCallBackLoop("a", 1, null);
        MyUnityTools.ins.AddOnTimeCallBackLoop("a", 1, null);
        Assert.Contains("事件Id重复eventId :a", Run());
    }

    [Fact]
    public void PanelsSlideInFromTheirSideAndBackOutOnUnscaledTime()
    {
        Run("scene 1");
        // With timeScale at 0 the panels still move, so they slide on unscaled time. NoCash comes
        // in from the right to x 0 within 0.5 s, and BackLeft sends it to -1880.
        Time.timeScale = 0;
        Run("click NoCash.SetActive true");
        var panel = Find("NoCash").GetComponent<NoCash>();
        Assert.InRange(panel.RectTrans.anchoredPosition.x, 1, 1879);
        Run("wait 0.5");
        Assert.Equal(0f, panel.RectTrans.anchoredPosition.x);
        panel.BackLeft();
        Run("wait 0.5");
        Assert.Equal(-1880f, panel.RectTrans.anchoredPosition.x);
        Run("click QiangHua.SetActive true", "wait 0.5");
        // The positions are compared as formatted strings.
        Assert.Equal(Vector2.zero.ToString(), Find("QiangHua").GetComponent<RectTransform>().anchoredPosition.ToString());
    }

    [Theory]
    [InlineData(TJAds.Tag.channel, false, true)]
    [InlineData(TJAds.Tag.gdt, true, true)]
    [InlineData(TJAds.Tag.ttad, false, false)]
    public void AdsComeFromTheChannelOrFromSelfServedTagsWhenOpen(TJAds.Tag tag, bool adOpen, bool hasAds)
    {
        // The channel tag gives ads even when adOpen is false, gdt needs adOpen, and ttad with
        // adOpen false gives none.
        TJAds.tags = new List<TJAds.Tag> { tag };
        TJCfg.adOpen = adOpen;
        Assert.Equal(hasAds, Ads.ins.HasAds);
    }

    [Fact]
    public void TheGarageShowsBannersAfterASecondThenEveryMinute()
    {
        // Scene 1 shows a bottom banner after 1 s and again 60 s later. Loading scene 0 removes
        // it, and no banner follows.
        Run("scene 1");
        Assert.Contains("Ad: banner BOTTOM", Run("wait 1"));
        Assert.DoesNotContain("Ad: banner", Run("wait 59"));
        Assert.Contains("Ad: banner BOTTOM", Run("wait 1"));
        Assert.Contains("Ad: banner removed", Run("scene 0"));
        Assert.DoesNotContain("Ad: banner", Run("wait 61"));
    }

    [Fact]
    public void BannersStartAndStopOnRequest()
    {
        // Starting and stopping by hand, outside any scene, gives the same cycle.
        Ads.ins.ShowBanners();
        Assert.Contains("Ad: banner BOTTOM", Run("wait 1"));
        Ads.ins.RemoverBanner();
        Assert.Contains("Ad: banner removed", Run());
        Assert.DoesNotContain("Ad: banner", Run("wait 61"));
    }

    [Fact]
    public void WithoutAdsNothingIsShownOrRewarded()
    {
        // After NoAds(), the reward callback never runs and scene 1 logs no ad.
        NoAds();
        bool rewarded = false;
        Ads.ins.ShowReward(() => rewarded = true);
        Ads.ins.ShowNormal();
        Assert.False(rewarded);
        Assert.DoesNotContain("Ad:", Run("scene 1", "wait 2"));
    }

    [Fact]
    public void APurchaseIsUnpaidAndCallsItsFailureCallback()
    {
        string result = null;
        // The failure callback runs before the call returns, and the log line names the product
        // and the 6.
        Ads.ins.OnPayCallBack(6, "coins", "1000 coins", () => result = "paid", () => result = "failed");
        Assert.Equal("failed", result);
        Assert.Contains("Purchase: coins 6 unpaid", Run());
    }

    [Fact]
    public void SingletonMakesOneInstance()
    {
        // Both reads give the same object.
        Assert.Same(Singleton<List<int>>.instances, Singleton<List<int>>.instances);
    }
}
