/*
 * Plays scene 3 through the host, from level 1 as the base class sets it, covering truck and
 * control choice, the clock and speed cash, checkpoints, mines, crates, water and other triggers,
 * the end panels, pause, replay, and the ad and rating offers. Tests check shown objects, labels,
 * shared GlobalVariable flags, saved prefs and printed lines.
 */
using UnityEngine;
using Xunit;

/// <summary>A level (scene 3).</summary>
public class LevelTests : GameTest
{
    void Complete()
    {
        Run("trigger cp1 car1", "trigger cp2 car1", "trigger cp3 car1");
    }

    void Fail()
    {
        // Terrain hitting a crate fails the level; hits from car1, another crate or collider do
        // not.
        Run("hit crate Terrain");
    }

    [Fact]
    public void ALevelStartsWithTheChosenTruckAndSettings()
    {
        // Truck 2 gives car3, the accel controller gives the brakeAccel controls, and Sound false
        // gives zero volume.
        PlayerPrefs.SetInt("Truck", 2);
        PlayerPrefs.SetString("controller", "accel");
        PlayerPrefs.SetString("Sound", "false");
        Run("scene 3");
        Assert.True(Shown("Level1") && Shown("car3") && Shown("bomb") && Shown("brakeAccel") && Shown("watchAdsClearBomb"));
        Assert.False(Shown("car1") || Shown("Level2") || Shown("brakeSteer"));
        Assert.Equal(0f, AudioListener.volume);
    }

    [Fact]
    public void TheNoMinesRunLastsOneLevel()
    {
        // The flag removes the mines and their clear-ad button for one run only; a replay brings
        // the mines back.
        PlayerPrefs.SetInt("StartGameWithoutBomb", 1);
        Run("scene 3");
        Assert.False(Shown("bomb") || Shown("watchAdsClearBomb"));
        Assert.True(Shown("brakeSteer"));
        Run("click GameControllerScript.replayBtnScript");
        Assert.True(Shown("bomb"));
    }

    [Fact]
    public void TheTimerCountsDownAndSpeedEarnsCash()
    {
        // At speed 20 for 2 s the clock reads 01:57 and the cash label reads 20; a further second
        // at speed 10 adds nothing.
        Run("scene 3", "drive 20", "wait 2");
        Assert.Equal("01:57", TextOf("timeText"));
        Assert.Equal("1", TextOf("LevelText"));
        Assert.Equal("20", TextOf("speedText"));
        Assert.Equal("20", TextOf("cashText"));
        Run("drive 10", "wait 1");
        Assert.Equal("20", TextOf("cashText"));
    }

    [Fact]
    public void RunningOutOfTimeFailsTheLevel()
    {
        // The 120-second clock fails the level between 119 and 120.1 s; the respawn ad clears the
        // failure and restarts it, reading 01:59 half a second later.
        Run("scene 3", "wait 119");
        Assert.False(Shown("LevelFailed"));
        Run("wait 1.1");
        Assert.True(Shown("LevelFailed"));
        Run("wait 4", "click GameControllerScript.WatchAdsRespawnCar", "wait 0.5");
        Assert.False(GlobalVariable.levelFailed || Shown("LevelFailed"));
        Assert.Equal("01:59", TextOf("timeText"));
    }

    [Fact]
    public void CheckpointsOpenTheNextOneAndPay()
    {
        // Terrain entering cp1 is ignored; car1 hides it, opens cp2, moves the arrow pointer and
        // pays 100 run cash; after cp3 the level completes with the hand brake on.
        Run("scene 3", "trigger cp1 Terrain");
        Assert.True(Shown("cp1"));
        Assert.Same(Find("cp1"), GlobalVariable.arrowPointer);
        Run("trigger cp1 car1");
        Assert.False(Shown("cp1"));
        Assert.True(Shown("cp2"));
        Assert.Same(Find("cp2"), GlobalVariable.arrowPointer);
        Assert.Equal(100f, GlobalVariable.gameCash);
        Assert.False(GlobalVariable.levelComp);
        Run("trigger cp2 car1", "trigger cp3 car1");
        Assert.True(GlobalVariable.levelComp && GlobalVariable.isHandBrake);
    }

    [Fact]
    public void CompletingShowsSuccessUnlocksTheNextLevelAndSavesCash()
    {
        // Completion raises saved cash from 50 to 250, swaps the HUD for the success and rate
        // panels, unlocks level 2 and shows an interstitial within 0.6 s.
        PlayerPrefs.SetInt("Cash", 50);
        Run("scene 3");
        Complete();
        Assert.True(Shown("GameSuccessUIPanel") && Shown("GameRate"));
        Assert.False(Shown("HUD"));
        Assert.Equal("yes", PlayerPrefs.GetString("isLevel2Open"));
        Assert.Equal(250, PlayerPrefs.GetInt("Cash"));
        Assert.Contains("Ad: interstitial", Run("wait 0.6"));
    }

    [Fact]
    public void FailingShowsTheFailPanelThenGameOverWithButtonsLater()
    {
        PlayerPrefs.SetInt("Cash", 50);
        // 1.25 s at speed 20 earns 12, saved as 50 + 12 = 62 on failure; the fail panel gives way
        // to GameOver at 2 s, whose buttons appear between 3.5 and 4.1 s.
        Run("scene 3", "drive 20", "wait 1.25");
        Fail();
        Assert.True(Shown("LevelFailed"));
        Assert.False(Shown("HUD"));
        Assert.Equal(62, PlayerPrefs.GetInt("Cash"));
        Run("wait 2");
        Assert.True(Shown("GameOver"));
        Assert.False(Shown("LevelFailed"));
        Run("wait 1.5");
        Assert.False(Shown("gameOverBtns"));
        Run("wait 0.6");
        Assert.True(Shown("gameOverBtns") && Shown("watchAdsRespawn"));
    }

    [Fact]
    public void WithoutAdsTheGameOverButtonsShowAtOnceAndAdButtonsNever()
    {
        // With ads off the clear-mines button never shows, the game-over buttons are up by 2 s and
        // the respawn ad button stays hidden.
        NoAds();
        Run("scene 3");
        Assert.False(Shown("watchAdsClearBomb"));
        Fail();
        Run("wait 2");
        Assert.True(Shown("gameOverBtns"));
        Assert.False(Shown("watchAdsRespawn"));
    }

    [Fact]
    public void AMineBlowsUpTheTruckAndFailsTheLevel()
    {
        // car1 entering the mine does nothing; collider sets off the explosion, and 0.3 s later
        // the environment hides and the fail panel shows.
        Run("scene 3", "trigger bomb car1");
        Assert.False(GlobalVariable.levelFailed);
        Run("trigger bomb collider");
        Assert.True(Object.FindObjectOfType<BombExplodeScript>().explosionParticle.isPlaying);
        Run("wait 0.3");
        Assert.False(Shown("environment"));
        Assert.True(Shown("LevelFailed"));
    }

    [Fact]
    public void OnlyAForeignObjectOnACrateFailsAndTheDestinationCompletes()
    {
        // Crate hits by car1, a crate or collider, and car1 reaching the destination, change
        // nothing; only collider at the destination completes.
        Run("scene 3", "hit crate car1", "hit crate crate", "hit crate collider", "hit destination car1");
        Assert.False(GlobalVariable.levelFailed || GlobalVariable.levelComp);
        Run("hit destination collider");
        Assert.True(Shown("GameSuccessUIPanel"));
    }

    [Fact]
    public void WaterBarrierAndRootReactToWhatEnters()
    {
        // Water starts when collider enters but ends only when car1 leaves; the barrier plays only
        // for collider; the root is non-kinematic 0.9 s after the trigger and kinematic again by
        // 1.1 s.
        Run("scene 3", "trigger water car1", "trigger water collider", "leave water collider");
        Assert.True(Shown("inWater") && GlobalVariable.inWater);
        Run("leave water car1");
        Assert.False(Shown("inWater") || GlobalVariable.inWater);
        Run("trigger barrier car1");
        Assert.False(Find("barrier").GetComponent<Animation>().isPlaying);
        Run("trigger barrier collider");
        Assert.True(Find("barrier").GetComponent<Animation>().isPlaying);
        Run("trigger allow root", "wait 0.9");
        Assert.False(Find("root").GetComponent<Rigidbody>().isKinematic);
        Run("wait 0.2");
        Assert.True(Find("root").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void PauseStopsTimeAndSoundAndResumeBringsThemBack()
    {
        PlayerPrefs.SetInt("Cash", 7);
        // Pausing saves run cash, 7 + 12 = 19, mutes, stops the clock and slides the panel to x 0;
        // resuming restores sound and clock, and a pause one second later saves 29.
        Run("scene 3", "drive 20", "wait 1.25", "click GameControllerScript.pauseBtnScript", "wait 0.5");
        Assert.True(Shown("GamePaused"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(19, PlayerPrefs.GetInt("Cash"));
        var time = TextOf("timeText");
        Run("wait 2");
        Assert.Equal(time, TextOf("timeText"));
        Assert.Equal(0f, Find("GamePaused").GetComponent<RectTransform>().anchoredPosition.x);
        Run("click GameControllerScript.resumeBtnScript");
        Assert.True(Shown("HUD"));
        Assert.False(Shown("GamePaused"));
        Assert.Equal(1f, AudioListener.volume);
        Run("wait 1");
        Assert.NotEqual(time, TextOf("timeText"));
        Run("click GameControllerScript.pauseBtnScript");
        Assert.Equal(29, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void ResumeKeepsSoundOffWhenItIsOffInPrefs()
    {
        PlayerPrefs.SetString("Sound", "false");
        // With Sound false in prefs, resuming leaves the volume at 0 instead of 1.
        Run("scene 3", "click GameControllerScript.pauseBtnScript", "click GameControllerScript.resumeBtnScript");
        Assert.Equal(0f, AudioListener.volume);
    }

    [Fact]
    public void ReplayNextAndHomeResetTheRun()
    {
        // Replay prints a restart event, reopens cp1 and zeroes cpNo; next after completion loads
        // Level2 with cp1 open and completion cleared.
        Assert.Contains("Event: game_restart", Run("scene 3", "trigger cp1 car1", "click GameControllerScript.replayBtnScript"));
        Assert.True(Shown("cp1"));
        Assert.Equal(0, GlobalVariable.cpNo);
        Complete();
        Run("click GameControllerScript.nextBtnScript");
        Assert.True(Shown("Level2") && Shown("cp1"));
        Assert.False(Shown("Level1") || GlobalVariable.levelComp);
        Assert.Equal("2", TextOf("LevelText"));
        Run("click GameControllerScript.homeBtnScript");
        Assert.True(Shown("MenuScript"));
    }

    [Theory]
    [InlineData(0, "car1")]
    [InlineData(1, "car2")]
    public void SpaceRespawnsTheTruckAfterAMine(int trial, string truck)
    {
        // With TryUseOnce 0 the unset saved truck gives car1, with 1 it gives car2. After a mine
        // and 2.5 s, Space moves the truck from z 300 back to 0 and clears the failure, game-over
        // panel and hand brake.
        PlayerPrefs.SetInt("TryUseOnce", trial);
        Run("scene 3");
        var car = Find(truck);
        car.transform.position = new Vector3(0, 0, 300);
        Run("trigger bomb collider", "wait 2.5", "key Space");
        Assert.True(Shown("environment") && Shown("HUD"));
        Assert.False(Shown("GameOver") || GlobalVariable.levelFailed || GlobalVariable.isHandBrake);
        Assert.Equal(0f, car.transform.position.z);
    }

    [Fact]
    public void AnAdRespawnsFromTheGameOverPanel()
    {
        Run("scene 3");
        Fail();
        Run("wait 4", "click GameControllerScript.WatchAdsRespawnCar");
        Assert.True(Shown("HUD"));
        Assert.False(Shown("GameOver") || GlobalVariable.levelFailed);
    }

    [Fact]
    public void AnAdClearsTheMines()
    {
        Assert.Contains("Event: destorybomb_ad", Run("scene 3", "click GameControllerScript.OnClearBombBtnClick"));
        Assert.False(Shown("bomb") || Shown("watchAdsClearBomb"));
    }

    [Theory]
    [InlineData("oppo", "RateGame: oppo")]
    [InlineData("4399", "RateGame: m4399")]
    [InlineData("huawei", "")]
    public void RatingGoesToTheChannelsStoreAndPaysOnce(string channel, string rated)
    {
        // Each channel prints its own store line, or none for huawei; rating adds 1000 to the 200
        // completion pay, giving 1200, and the prompt does not return on the next completion.
        TJApp.channel = channel;
        Run("scene 3");
        Complete();
        var printed = Run("click GameControllerScript.OnGameRateClick true");
        Assert.Equal(rated != "", printed.Contains("RateGame"));
        Assert.Contains(rated, printed);
        Assert.False(Shown("GameRate"));
        Assert.Equal(1200, PlayerPrefs.GetInt("Cash"));
        Run("click GameControllerScript.replayBtnScript");
        Complete();
        Assert.False(Shown("GameRate"));
    }

    [Fact]
    public void RatingLaterOnlyCloses()
    {
        Run("scene 3");
        Complete();
        // Declining closes the prompt, pays nothing beyond the 200 and saves no IsRateGame key.
        Run("click GameControllerScript.OnGameRateClick false");
        Assert.False(Shown("GameRate"));
        Assert.Equal(200, PlayerPrefs.GetInt("Cash"));
        Assert.False(PlayerPrefs.HasKey("IsRateGame"));
    }

    [Fact]
    public void BrakeButtonsHoldTheBrakeAndEscapeQuits()
    {
        Run("scene 3", "click GameControllerScript.brakeDownBtnScript");
        Assert.True(RCCUIController.pressing && GlobalVariable.isBrake);
        Run("click GameControllerScript.brakeUpBtnScript");
        Assert.False(RCCUIController.pressing || GlobalVariable.isBrake);
        Run("key Escape");
        Assert.True(Engine.quit);
    }
}
