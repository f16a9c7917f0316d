/*
 * Checks what a launch shows. That covers the first-launch load bar and guidance pages, and the
 * tutorial that freezes time until the player drags. It also covers texts and images by system
 * language, the sign-in button, and the test keys, which work only in a development build. Launch
 * without prefs is a first launch; ReturningPlayer skips the load and guidance, and Relaunch
 * checks what was saved.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void FirstLaunchCountsTheLoadBarAndPagesThroughTheGuidance()
    {
        Launch();
        Assert.Equal("0%", TextAt("Canvas/Load/Text"));
        // The bar reads between 10% and 90% after 1.5 s, and 100% by 3.1 s, when it hides.
        Wait(1.5f);
        Assert.InRange(int.Parse(TextAt("Canvas/Load/Text").TrimEnd('%')), 10, 90);
        Wait(1.6f);
        Assert.Equal("100%", TextAt("Canvas/Load/Text"));
        Assert.False(Shown("Canvas/Load"));

        Assert.Equal("1/4", TextAt("Canvas/Guidance/Text"));
        // The pager wraps: Left from 1/4 gives 4/4, then 3/4, and three Rights give 4/4, 1/4, 2/4.
        Tap("Canvas/Guidance/Left");
        Assert.Equal("4/4", TextAt("Canvas/Guidance/Text"));
        Assert.True(Shown("Canvas/Guidance/BG_1/Guidance_5"));
        Assert.False(Shown("Canvas/Guidance/BG_1/Guidance_4"));
        Tap("Canvas/Guidance/Left");
        Assert.Equal("3/4", TextAt("Canvas/Guidance/Text"));
        Tap("Canvas/Guidance/Right");
        Tap("Canvas/Guidance/Right");
        Tap("Canvas/Guidance/Right");
        Assert.Equal("2/4", TextAt("Canvas/Guidance/Text"));
        Assert.True(Shown("Canvas/Guidance/BG_1/Guidance_2"));

        Tap("Canvas/Guidance/Exit");
        Assert.False(Shown("Canvas/Guidance"));
        WaitUntil(() => GameManager.PlayState == PlayState.NewGame, 2);
    }

    [Fact]
    public void TutorialWaitsForTheDragThenSlowsForTheChargeAndEndsInTheGame()
    {
        Launch();
        Tap("Canvas/Guidance/Exit");
        WaitUntil(() => GameManager.PlayState == PlayState.NewGame, 2);
        Assert.True(Shown("Canvas/HowToPlay"));
        // Time freezes for the first hint, and a drag made before NewGame is tapped leaves it
        // frozen.
        WaitUntil(() => Time.timeScale == 0, 6);
        Assert.True(Shown("Canvas/NewGame"));
        Assert.StartsWith("Tap&drag", TextAt("Canvas/newGameShowText"));
        Drag(100, 0);
        Assert.Equal(0, Time.timeScale);

        Tap("Canvas/NewGame");
        Host.Step();
        Drag(100, 0);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("Canvas/NewGame"));
        // Time slows to 0.05 for the missile hint and runs at 0.5 while the completion text shows.
        WaitUntil(() => Time.timeScale == 0.05f, 30);
        Assert.StartsWith("Missiles", TextAt("Canvas/newGameShowText"));
        WaitUntil(() => TextAt("Canvas/NewGameEndBtn/NewGameEnd") == "Novice instruction is complete", 10);
        Assert.Equal(0.5f, Time.timeScale);
        WaitUntil(() => TextAt("Canvas/NewGameEndBtn/NewGameEnd") == "Enter the game!", 5);
        WaitUntil(() => GameManager.PlayState == PlayState.Game, 5);
        Assert.Equal(1, PlayerPrefs.GetInt("NewGame0"));

        // With NewGame0 saved, the next launch goes straight to the menu.
        Relaunch();
        Wait(1);
        Assert.False(Shown("Canvas/Load"));
        Assert.False(Shown("Canvas/Guidance"));
        Assert.True(Shown("Canvas/Loding"));
        Tap("Canvas/Loding/Play");
        Wait(5);
        Assert.Equal(PlayState.Game, GameManager.PlayState);
    }

    [Fact]
    public void ChineseSystemLanguageGetsTheChineseTexts()
    {
        // Any zh culture reads as ChineseSimplified through Application.systemLanguage.
        CultureInfo.CurrentCulture = new CultureInfo("zh-CN");
        Launch();
        Assert.Equal("开始", TextAt("Canvas/Loding/Play/Text"));
        Assert.Equal("UI/Title_CN", ImageAt("Canvas/Loding/Title").sprite.name);
        Assert.Equal("完成1局游戏", TextAt("Canvas/Task/Task_End/Describe"));
        Tap("Canvas/Guidance/Exit");
        WaitUntil(() => Time.timeScale == 0, 8);
        Assert.Equal("点击并滑动以躲避导弹！", TextAt("Canvas/newGameShowText"));
    }

    [Fact]
    public void EnglishSystemLanguageGetsTheEnglishLabelAndImage()
    {
        // GameTest's invariant culture has the two-letter name iv, which
        // Application.systemLanguage reports as Unknown, and the game shows English for it.
        Launch(ReturningPlayer);
        Assert.Equal("Play", TextAt("Canvas/Loding/Play/Text"));
        Assert.Equal("UI/Title_EN", ImageAt("Canvas/Loding/Title").sprite.name);
    }

    [Fact]
    public void LoginButtonAsksTheSdkToSignInAgain()
    {
        Launch(ReturningPlayer);
        Assert.Contains("[Polymer] sign in", Log(() => Tap("Canvas/Loding/loginButton")));
    }

    [Fact]
    public void KeysWipeDataAddGoldChangeColoursAndFlyCoins()
    {
        // A shipped build has no test keys.
        Launch(Prefs(("Gold0", 5)));
        Debug.isDebugBuild = false;
        Key(KeyCode.X);
        Key(KeyCode.Z);
        // In a shipped build, neither X nor Z changed the saved 5 gold.
        Assert.Equal(5, PlayerPrefs.GetInt("Gold0"));

        Debug.isDebugBuild = true;
        // The 0 is saved by Relaunch's quit, so X's 100000 is counted from zero.
        PlayerPrefs.SetInt("Gold0", 0);
        Relaunch();
        Key(KeyCode.X);
        Assert.Equal(100000, GameManager.Gold);
        Assert.Equal(100000, PlayerPrefs.GetInt("Gold0"));

        Color fog = RenderSettings.fogColor;
        Key(KeyCode.A);
        Key(KeyCode.A);
        Assert.NotEqual(fog, RenderSettings.fogColor);

        // P flies coins across Tweenr: it is shown within 0.6 s and gone 3 s later.
        Key(KeyCode.P);
        Wait(0.6f);
        Assert.True(Shown("Canvas/Tweenr"));
        Wait(3);
        Assert.False(Shown("Canvas/Tweenr"));

        // Z deletes every pref, NewGame0 included, so the next launch is a first launch with the
        // guidance.
        Key(KeyCode.Z);
        Assert.False(PlayerPrefs.HasKey("Gold0"));
        Relaunch();
        Assert.True(Shown("Canvas/Guidance"));
    }
}
