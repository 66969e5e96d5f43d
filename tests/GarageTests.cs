/*
 * Drives the garage scene through the host: browsing the three trucks, buying, upgrading stats,
 * ads for coins or a trial, and starting a level. Each test seeds PlayerPrefs, loads scene 1, then
 * checks shown objects, labels, saved prefs and the event, toast and ad lines the host prints.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The garage (scene 1).</summary>
public class GarageTests : GameTest
{
    [Fact]
    public void EachSceneBuildsAndStarts()
    {
        // Each scene must run a tenth of a second without printing an error; Game loads last, so
        // its controller is the one checked below.
        foreach (var scene in new[] { "Menu", "Garage", "LevelSelection", "Game" })
            Assert.DoesNotContain("Error", Run("scene " + scene, "wait 0.1"));
        Assert.True(Shown("GameControllerScript"));
    }

    [Fact]
    public void OpeningShowsTheSavedTruckAndItsStats()
    {
        PlayerPrefs.SetInt("Truck", 1);
        PlayerPrefs.SetString("Truck1", "yes");
        PlayerPrefs.SetString("Truck1Speed", "100");
        PlayerPrefs.SetInt("Cash", 500);
        Run("scene 1");
        Assert.True(Shown("truck1"));
        Assert.Equal("500", TextOf("cashText"));
        Assert.Equal("已购买", TextOf("buyText"));
        Assert.False(Shown("lockImage") || Shown("pricePanel") || Shown("watchAdsTryUse"));
        // A stat saved at 100 fills its bar and uses the upgraded sprite; the unset oil stat shows
        // half a bar and the base sprite.
        Assert.Equal(1f, Find("speedImg").GetComponent<Image>().fillAmount);
        Assert.Equal("upgraded", Find("speedValueImg").GetComponent<Image>().sprite.name);
        Assert.Equal(0.5f, Find("oilImg").GetComponent<Image>().fillAmount);
        Assert.Equal("base", Find("oilValueImg").GetComponent<Image>().sprite.name);
        Assert.True(Shown("preBtn") && Shown("nextBtn") && Shown("watchAdsForCoins"));
    }

    [Fact]
    public void BrowsingStopsAtEitherEnd()
    {
        // With no prefs truck 0 is selected and free, so the trial button hides, as does the
        // previous button at the low end.
        Run("scene 1");
        Assert.Equal("免费", TextOf("buyText"));
        Assert.False(Shown("preBtn") || Shown("watchAdsTryUse"));
        Run("click TruckScript.nextBtnScript");
        Assert.True(Shown("truck1") && Shown("lockImage") && Shown("watchAdsTryUse"));
        Assert.False(Shown("truck0"));
        Assert.Equal("10000", TextOf("priceText"));
        // Truck 2 is the last one, where the next button hides; three previous clicks walk back to
        // truck 0.
        Run("click TruckScript.nextBtnScript", "click TruckScript.nextBtnScript");
        Assert.True(Shown("truck2"));
        Assert.False(Shown("nextBtn"));
        Run("click TruckScript.preBtnScript", "click TruckScript.preBtnScript", "click TruckScript.preBtnScript");
        Assert.True(Shown("truck0"));
        Assert.False(Shown("preBtn") || Shown("truck1"));
    }

    [Fact]
    public void BuyingATruckSpendsCash()
    {
        PlayerPrefs.SetInt("Cash", 25000);
        // Truck 2 costs 20000, so confirming leaves 25000 - 20000 = 5000; buying it again
        // afterwards opens no dialog.
        Run("scene 1", "click TruckScript.nextBtnScript", "click TruckScript.nextBtnScript", "click TruckScript.buyCarScript");
        Assert.Equal("20000", TextOf("info"));
        Assert.Contains("Event: buy_car 买车2", Run("click TruckScript.okBtnScript"));
        Assert.Equal(5000, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("yes", PlayerPrefs.GetString("Truck2"));
        Assert.Equal("已购买", TextOf("buyText"));
        Assert.False(Shown("BuyCarDialog") || Shown("lockImage"));
        Run("click TruckScript.buyCarScript");
        Assert.False(Shown("BuyCarDialog"));
    }

    [Fact]
    public void BuyingWithTooLittleCashOrClosingBuysNothing()
    {
        PlayerPrefs.SetInt("Cash", 9999);
        // Truck 0 is owned, so buying it opens nothing; 9999 is one short of truck 1's 10000
        // price, so confirming shows NoCash and changes no pref.
        Run("scene 1", "click TruckScript.buyCarScript");
        Assert.False(Shown("BuyCarDialog"));
        Run("click TruckScript.nextBtnScript", "click TruckScript.buyCarScript", "click TruckScript.OnCloseBuyCarDialog");
        Assert.False(Shown("BuyCarDialog"));
        Run("click TruckScript.buyCarScript", "click TruckScript.okBtnScript");
        Assert.True(Shown("NoCash"));
        Assert.False(PlayerPrefs.HasKey("Truck1"));
        Assert.Equal(9999, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void UpgradingRaisesAStatToFull()
    {
        PlayerPrefs.SetInt("Cash", 22000);
        // The two upgrades spend all 22000: the accel upgrade is priced 12000, so the speed
        // upgrade cost 10000.
        Assert.Contains("Event: update_car 升级车A", Run("scene 1", "click TruckScript.speedBtnClick"));
        Assert.Equal("100", PlayerPrefs.GetString("Truck0Speed"));
        Assert.Equal(1f, Find("speedImg").GetComponent<Image>().fillAmount);
        Run("click TruckScript.ShowQiangHuaUI 1");
        Assert.True(Shown("QiangHua"));
        Assert.Equal("12000", TextOf("qiangHuaPriceTxt"));
        Run("click TruckScript.OnQiangHuaOkClick");
        Assert.False(Shown("QiangHua"));
        Assert.Equal("100", PlayerPrefs.GetString("Truck0Accel"));
        Assert.Equal("0", TextOf("cashText"));
        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void UpgradeIsRefusedWhenLockedPoorOrMaxed()
    {
        PlayerPrefs.SetInt("Cash", 50000);
        PlayerPrefs.SetString("Truck0Brake", "100");
        // Brake is already saved at 100, so index 2 hides the price and confirming spends nothing.
        Run("scene 1", "click TruckScript.brakeBtnClick", "click TruckScript.ShowQiangHuaUI 2");
        Assert.False(Shown("qianghuaPrice"));
        Run("click TruckScript.OnQiangHuaOkClick");
        Assert.Equal(50000, PlayerPrefs.GetInt("Cash"));
        // On locked truck 1 the upgrade panel only prints a toast, and the accel button neither
        // opens the panel nor saves a stat.
        Assert.Contains("Toast: 该车辆暂未解锁,不能强化", Run("click TruckScript.nextBtnScript", "click TruckScript.ShowQiangHuaUI 0"));
        Run("click TruckScript.accelBtnClick");
        Assert.False(Shown("QiangHua") || PlayerPrefs.HasKey("Truck1Accel"));
        PlayerPrefs.SetInt("Cash", 100);
        // Back on truck 0 with 100 cash, a speed upgrade shows NoCash and saves nothing.
        Run("click TruckScript.preBtnScript", "click TruckScript.speedBtnClick");
        Assert.True(Shown("NoCash"));
        Assert.False(PlayerPrefs.HasKey("Truck0Speed"));
    }

    [Fact]
    public void AnAdPaysAThousandCoins()
    {
        PlayerPrefs.SetInt("Cash", 200);
        Run("scene 1", "click NoCash.SetActive true", "click TruckScript.WatchAdsForCoins");
        // Saved cash gains 1000 at once, while the label counts up from 200: partway at 0.5 s and
        // at 1200 by 1.6 s.
        Assert.Equal(1200, PlayerPrefs.GetInt("Cash"));
        Assert.False(Shown("NoCash"));
        Run("wait 0.5");
        Assert.InRange(int.Parse(TextOf("cashText")), 201, 1199);
        Run("wait 1.1");
        Assert.Equal("1200", TextOf("cashText"));
    }

    [Fact]
    public void ATrialTruckIsUsedForOneLevel()
    {
        // The trial stores truck index 2 in TryUseOnce and goes on to the mode screen without
        // buying.
        Run("scene 1", "click TruckScript.nextBtnScript", "click TruckScript.nextBtnScript", "click TruckScript.OnTryUseClick");
        Assert.Equal(2, PlayerPrefs.GetInt("TryUseOnce"));
        Assert.True(Shown("GameModeScript"));
        // The level shows car3, one above the trial index, and clears the trial, so a replay uses
        // the unset saved truck and shows car1.
        Run("scene 3");
        Assert.True(Shown("car3"));
        Assert.Equal(0, PlayerPrefs.GetInt("TryUseOnce"));
        Run("click GameControllerScript.replayBtnScript");
        Assert.True(Shown("car1"));
        Assert.False(Shown("car3"));
    }

    [Fact]
    public void PlayOffersTheNoMinesRunThenLoadsLevelSelection()
    {
        PlayerPrefs.SetString("Truck1", "yes");
        // With ads on, play shows the no-mines offer; accepting prints a rewarded ad and saves
        // both the truck and the StartGameWithoutBomb flag that scene 3 reads.
        Assert.Contains("Event: game_start", Run("scene 1", "click TruckScript.nextBtnScript", "click TruckScript.playBtnScript"));
        Assert.True(Shown("NoBombTips"));
        Assert.Contains("Ad: rewarded", Run("click TruckScript.StartGameWithAds"));
        Assert.True(Shown("GameModeScript"));
        Assert.Equal(1, PlayerPrefs.GetInt("Truck"));
        Assert.Equal(1, PlayerPrefs.GetInt("StartGameWithoutBomb"));
    }

    [Fact]
    public void PlayWithoutTheOfferOrWithoutAdsStartsAsIs()
    {
        // Declining saves the flag as 0; with ads off the ad buttons hide and play skips the
        // offer.
        Run("scene 1", "click TruckScript.playBtnScript", "click TruckScript.StartGameWithoutAds");
        Assert.True(Shown("GameModeScript"));
        Assert.Equal(0, PlayerPrefs.GetInt("StartGameWithoutBomb"));
        NoAds();
        Run("scene 1");
        Assert.False(Shown("watchAdsForCoins") || Shown("watchAdsTryUse"));
        Run("click TruckScript.playBtnScript");
        Assert.True(Shown("GameModeScript"));
    }

    [Fact]
    public void ALockedTruckCannotBePlayed()
    {
        // Truck 1 is locked by default, so play only prints a toast and the garage stays on
        // screen.
        Assert.Contains("Toast: 该车辆暂未解锁", Run("scene 1", "click TruckScript.nextBtnScript", "click TruckScript.playBtnScript"));
        Assert.True(Shown("TruckScript"));
        Assert.False(Shown("NoBombTips"));
    }

    [Fact]
    public void OnVivoTheOfferNeedsTheConfigSwitch()
    {
        // On vivo the offer depends on the ad config switch: turning only that switch off, with
        // the ad tags left in place, skips the offer.
        TJApp.channel = "vivo";
        Run("scene 1", "click TruckScript.playBtnScript");
        Assert.True(Shown("NoBombTips"));
        TJCfg.adOpen = false;
        Run("scene 1", "click TruckScript.playBtnScript");
        Assert.True(Shown("GameModeScript"));
    }

    [Fact]
    public void HomeAndMenuGoToTheMenuAndEscapeQuits()
    {
        // Home and menu both load the menu; Escape sets the engine's quit flag.
        Run("scene 1", "click TruckScript.OnHomeBtnClick");
        Assert.True(Shown("MenuScript"));
        Run("scene 1", "click TruckScript.menuBtnScript");
        Assert.True(Shown("MenuScript"));
        Run("scene 1", "key Escape");
        Assert.True(Engine.quit);
    }
}
