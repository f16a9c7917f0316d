/*
 * Checks the video buttons, the in-app store and the interstitials by making the same taps a
 * player makes, then reading gold from GameManager and PlayerPrefs. With the store answer as it
 * stands, purchases and restores only log a failure. A test that swaps
 * Polymer.PolyBaseApi.storeAnswer for one returning 0 gets paid coins and the ad removal.
 * Interstitials are detected by text in the log that Log captures.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdsAndStoreTests : GameTest
{
    /// <summary>
    /// Reaches the top-up panel from the menu: the aircraft button, 0.3 s for the skin screen, then
    /// the gold counter's image.
    /// </summary>
    static void OpenTopUp()
    {
        Tap("Canvas/Loding/Aircraft");
        Wait(0.3f);
        Tap("Canvas/Skin/GoldShow/Image");
        Assert.True(Shown("Canvas/TopUp"));
    }

    [Fact]
    public void VideosOnTheGameOverPanelTheShopAndTheTopUpEachGive200Gold()
    {
        // Prefs saves no Gold0 key, so gold starts at 0 and each video's 200 adds up to 200, 400,
        // then 600.
        StartRun(Prefs(("finishMissionFore", 1), ("TaskID0", 1)));
        EndRun();
        Assert.True(Shown("Canvas/Defeated/Video"));
        Tap("Canvas/Defeated/Video/Image");
        Host.Step();
        Assert.Equal(200, GameManager.Gold);
        Assert.False(Shown("Canvas/Defeated/Video"));

        // Share is tapped before the menu's aircraft button, and the locked Plane_2 popup's Buy
        // button is the shop's video.
        Tap("Canvas/Defeated/Share");
        Tap("Canvas/Loding/Aircraft");
        Wait(0.5f);
        Tap("Canvas/Skin/BG_01/Prop_01/PlayerModel/Plane_2/Locked");
        Wait(0.5f);
        Tap("Canvas/Skin/Popup_3/Bg/Buy");
        Host.Step();
        Assert.Equal(400, GameManager.Gold);
        Assert.False(Shown("Canvas/Skin/Popup_3"));

        Tap("Canvas/Skin/GoldShow/Image");
        Tap("Canvas/TopUp/Bg/Video");
        Host.Step();
        Assert.Equal(600, GameManager.Gold);
        // The total is already in PlayerPrefs under Gold0 without any quit.
        Assert.Equal(600, PlayerPrefs.GetInt("Gold0"));
    }

    [Fact]
    public void PurchasesAndRestoresAreAnsweredUnpaid()
    {
        Launch(ReturningPlayer);
        OpenTopUp();
        // The ADS button and both coin packs each log a failed purchase and give nothing.
        foreach (string button in new[] { "Canvas/TopUp/Bg/ADS", "Canvas/TopUp/Bg/TopUp_1/Image (1)", "Canvas/TopUp/Bg/TopUp_2/Image (1)" })
            Assert.Contains("purchase failed", Log(() => { Tap(button); Host.Step(); }));
        Assert.Equal(0, GameManager.Gold);
        Assert.False(PlayerPrefs.HasKey("CleanChaYe"));
        Tap("Canvas/TopUp/Bg/Exit");
        // The panel needs up to 0.4 s to close after Exit.
        Wait(0.4f);
        Assert.False(Shown("Canvas/TopUp"));
        Tap("Canvas/Skin/Exit");
        Assert.Contains("nothing to restore", Log(() => { Tap("Canvas/Loding/Set/ros"); Host.Step(); }));
        Assert.Equal(0, GameManager.Gold);
    }

    [Fact]
    public void APaidStoreGrantsTheCoinsAndRemovesTheInterstitials()
    {
        Launch(ReturningPlayer);
        // The answer is restored in finally, so an assertion that throws still leaves later tests
        // with the failing store.
        Func<string, int> store = Polymer.PolyBaseApi.storeAnswer;
        Polymer.PolyBaseApi.storeAnswer = product => 0;
        try
        {
            BuyEverything();
        }
        finally
        {
            Polymer.PolyBaseApi.storeAnswer = store;
        }
    }

    void BuyEverything()
    {
        OpenTopUp();
        Tap("Canvas/TopUp/Bg/TopUp_1/Image (1)");
        Host.Step();
        // The first pack gives 3000, and the second gives 12000 more, for 15000 in all.
        Assert.Equal(3000, GameManager.Gold);
        Tap("Canvas/TopUp/Bg/TopUp_2/Image (1)");
        Host.Step();
        Assert.Equal(15000, GameManager.Gold);
        Tap("Canvas/TopUp/Bg/ADS");
        Host.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("CleanChaYe"));

        Tap("Canvas/TopUp/Bg/Exit");
        Tap("Canvas/Skin/Exit");
        Tap("Canvas/Loding/Play");
        Wait(0.5f);
        string log = Log(() =>
        {
            // Four pause cycles: without the ad removal, the fourth pause would log an
            // interstitial, as the last test shows.
            for (int pause = 0; pause < 4; pause++)
            {
                Tap("Canvas/PauseBtn");
                Tap("Canvas/PlayBtn");
                Host.Step();
            }
        });
        Assert.DoesNotContain("interstitial", log);
    }

    [Fact]
    public void EveryFourthGameOverAndPauseShowsAnInterstitialWhoseCloseOpensTheSignInOnce()
    {
        StartRun(Prefs(("finishMissionFore", 1), ("TaskID0", 1)));
        for (int game = 1; game <= 4; game++)
        {
            if (game > 1)
            {
                Tap("Canvas/Defeated/Play");
                Wait(1);
            }
            string log = Log(EndRun);
            Assert.Equal(game == 4, log.Contains("show interstitial"));
        }
        Host.Step();
        Assert.True(Shown("Canvas/SignIn"));

        Tap("Canvas/Defeated/Play");
        Wait(1);
        // Again only the fourth pause logs an interstitial.
        for (int pause = 1; pause <= 4; pause++)
        {
            string log = Log(() => Tap("Canvas/PauseBtn"));
            Assert.Equal(pause == 4, log.Contains("show interstitial"));
            Tap("Canvas/PlayBtn");
            Host.Step();
        }
    }
}
