/*
 * Walks the shop's three tabs, planes, fever trails and scene backgrounds, checking lock taps,
 * charges against saved gold and selection toggles. It also checks the shortfall and mission
 * popups and what carries over after exit or relaunch. Tiles are addressed by a tab path below
 * plus a tile name. Unlock taps a tile's Locked child and waits out its shrink before the next
 * assertion. Prices seen here are 1111 for Plane_2, 5555 for Fever_5 and 5000 for BG_5.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Each path ends with a slash so a tile name can be appended directly.
    /// </summary>
    const string Planes = "Canvas/Skin/BG_01/Prop_01/PlayerModel/";
    const string Fevers = "Canvas/Skin/BG_02/ShopBG/Eff_Ferver/";
    const string Backgrounds = "Canvas/Skin/BG_03/ShopBG/Eff_BG/";

    static void OpenShop()
    {
        Tap("Canvas/Loding/Aircraft");
        Wait(0.3f);
        Assert.True(Shown("Canvas/Skin"));
    }

    /// <summary>A tap on a tile's lock, then the lock's 0.2 s shrink.</summary>
    static void Unlock(string tile)
    {
        Tap(tile + "/Locked");
        Wait(0.3f);
    }

    static Toggle ToggleAt(string path) => Host.Find(path).GetComponent<Toggle>();

    [Fact]
    public void APlaneBoughtWithTheExactBalanceIsUnlockedSelectedAndFliesAfterExit()
    {
        // 1111 is exactly Plane_2's price, so buying leaves 0, selects the plane with modeIdKey 2
        // and clears its New marker. The Aircraft Image marker is hidden once the shop closes.
        Launch(Prefs(("Gold0", 1111)));
        Assert.True(Shown("Canvas/Loding/Aircraft/Image"));
        OpenShop();
        Assert.Equal("1111", TextAt("Canvas/Skin/GoldShow/Text"));
        Assert.True(Shown(Planes + "Plane_2/New"));
        // A locked tile's toggle is not interactable; only its Locked button buys.
        Assert.False(ToggleAt(Planes + "Plane_2").interactable);
        Unlock(Planes + "Plane_2");
        Assert.Equal(0, GameManager.Gold);
        Assert.Equal("0", TextAt("Canvas/Skin/GoldShow/Text"));
        Assert.False(Shown(Planes + "Plane_2/Locked"));
        Assert.False(Shown(Planes + "Plane_2/New"));
        Assert.True(ToggleAt(Planes + "Plane_2").isOn);
        Assert.False(ToggleAt(Planes + "Plane_1").isOn);
        Assert.Equal(2, PlayerPrefs.GetInt("modeIdKey"));

        Tap("Canvas/Skin/Exit");
        Assert.False(Shown("Canvas/Skin"));
        // The plane object is replaced on the frame after exit, and the choice survives a
        // relaunch.
        Host.Step();
        Assert.Equal("Player_2(Clone)", Plane.name);
        Assert.False(Shown("Canvas/Loding/Aircraft/Image"));

        Relaunch();
        Assert.Equal("Player_2(Clone)", Plane.name);
        OpenShop();
        Assert.False(Shown(Planes + "Plane_2/Locked"));
    }

    [Fact]
    public void ALockTakesNoSecondTapDuringItsShrinkAndChargesOnce()
    {
        Launch(Prefs(("Gold0", 20000)));
        OpenShop();
        // Each lock disables itself on the first tap, so the second tap inside the shrink is
        // ignored. 20000 − 1111 − 5555 − 5000 = 8334 proves each price was charged once.
        foreach ((string tab, string tile) in new[] { ("Model", Planes + "Plane_2"), ("Fever", Fevers + "Fever_5"), ("SceneBG", Backgrounds + "BG_5") })
        {
            Tap("Canvas/Skin/Button/" + tab);
            Tap(tile + "/Locked");
            Assert.False(Host.Find(tile + "/Locked").GetComponent<Button>().interactable);
            Wait(0.3f);
        }
        Assert.Equal(20000 - 1111 - 5555 - 5000, GameManager.Gold);
    }

    [Fact]
    public void ShortOfGoldTheVideoTipStatesTheShortfall()
    {
        // 1000 against 1111 leaves 111 short, so the video tip appears, nothing is charged and the
        // lock remains.
        Launch(Prefs(("Gold0", 1000)));
        OpenShop();
        Unlock(Planes + "Plane_2");
        Assert.True(Shown("Canvas/Skin/Popup_3"));
        Assert.Equal("You have 1000 gold coins, 111 short; watch a video for 200 gold coins", TextAt("Canvas/Skin/Popup_3/Bg/tipText"));
        Assert.Equal(1000, GameManager.Gold);
        Assert.True(Shown(Planes + "Plane_2/Locked"));
    }

    [Fact]
    public void TabsSwitchPanelsAndTrailsAndBackgroundsTwoToFourOpenByMissionProgress()
    {
        // With the current mission at index 2, tapping Fever_2 shows the third mission, 3/100, and
        // keeps the lock. BG_2 opens without charge, while BG_5 costs the whole 5000.
        Launch(Prefs(("TaskID0", 2), ("Gold0", 5000)));
        OpenShop();
        Tap("Canvas/Skin/Button/Fever");
        Assert.True(Shown("Canvas/Skin/BG_02"));
        Assert.False(Shown("Canvas/Skin/BG_01"));
        Unlock(Fevers + "Fever_2");
        Assert.True(Shown("Canvas/Skin/Popup_1"));
        Assert.Equal("3/100", TextAt("Canvas/Skin/Popup_1/Bg/numText"));
        Assert.Equal("Collect 3 gold coins in total", TextAt("Canvas/Skin/Popup_1/Bg/tipText"));
        Assert.True(Shown(Fevers + "Fever_2/Locked"));

        Tap("Canvas/Skin/Button/SceneBG");
        Assert.True(Shown("Canvas/Skin/BG_03"));
        Assert.False(Shown("Canvas/Skin/BG_02"));
        Assert.True(Shown(Backgrounds + "BG_2/New"));
        Unlock(Backgrounds + "BG_2");
        Assert.False(Shown(Backgrounds + "BG_2/Locked"));
        Assert.Equal(5000, GameManager.Gold);
        Unlock(Backgrounds + "BG_5");
        Assert.Equal(0, GameManager.Gold);
        // Selecting BG_2 saves bgIdkey 2 and clears BG_5. A second tap leaves BG_2 on, so the
        // selected tile cannot be switched off by tapping it.
        Tap(Backgrounds + "BG_2");
        Assert.Equal(2, PlayerPrefs.GetInt("bgIdkey"));
        Assert.False(ToggleAt(Backgrounds + "BG_5").isOn);
        Tap(Backgrounds + "BG_2");
        Assert.True(ToggleAt(Backgrounds + "BG_2").isOn);

        Tap("Canvas/Skin/Exit");
        Assert.Equal(Host.Find("Main Camera").GetComponent<BG_FXColor>().FogColor02, RenderSettings.fogColor);
    }

    [Fact]
    public void ABuyPlaneMissionCountsOwnedPlanesOnExitAndTheFourthMissionBringsTheSignIn()
    {
        // Index 3 is Own 2 planes, and it completes when the shop is left, not at purchase. 2.1 s
        // later the reward lifts gold from 0 to 200, TaskID0 becomes 4 and finishMissionFore is
        // set, and the next game over shows Help.
        Launch(Prefs(("TaskID0", 3), ("Gold0", 1111)));
        Assert.Equal("Own 2 planes", TextAt("Canvas/Task/Task_End/Describe"));
        OpenShop();
        Unlock(Planes + "Plane_2");
        Tap("Canvas/Skin/Exit");
        Assert.True(Shown("Canvas/TaskOverShow"));
        Wait(2.1f);
        Assert.Equal(200, GameManager.Gold);
        Assert.Equal(4, PlayerPrefs.GetInt("TaskID0"));
        Assert.Equal(1, PlayerPrefs.GetInt("finishMissionFore"));

        Tap("Canvas/Loding/Play");
        Wait(0.5f);
        EndRun();
        Assert.True(Shown("Canvas/Defeated/Help"));
    }
}
