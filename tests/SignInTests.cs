/*
 * Exercises the daily sign-in panel in the running game. Each test launches with seeded
 * PlayerPrefs and opens the panel, either from the loading screen's Help button or through the
 * later-day path. It then taps day buttons, waits out the delayed payout, and checks gold, prefs
 * and which UI objects are shown.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SignInTests : GameTest
{
    /// <summary>
    /// The day number is appended to this prefix, so Days + 4 names the object ending in "Day_4".
    /// </summary>
    const string Days = "Canvas/SignIn/Image/Days/Day_";

    /// <summary>
    /// A day counts as claimable exactly when its Button is interactable.
    /// </summary>
    static bool Claimable(int day) => Host.Find(Days + day).GetComponent<Button>().interactable;

    /// <summary>On a later day the panel opens from the game-over flow.</summary>
    static void OpenLater() => TipsManager.Instance.SingInManager.SetSingInPanleShow();

    /// <summary>
    /// Seeds a streak of count days last claimed daysAgo days back. For example, SignedIn(3, 1)
    /// means three days claimed, the last one yesterday, so day 4 comes next.
    /// </summary>
    static string SignedIn(int count, int daysAgo) =>
        Prefs(("finishMissionFore", 1), ("signInCount", count), ("isSignIn", 1), ("signInTime", Date(-daysAgo)));

    [Fact]
    public void ClaimingDayOnePays100AfterAMomentAndShowsTheCountdownToMidnight()
    {
        Launch(Prefs(("finishMissionFore", 1)));
        Assert.False(Shown("Canvas/SignIn"));
        Tap("Canvas/Loding/Help");
        Assert.True(Shown("Canvas/SignIn"));
        Assert.True(Claimable(1));
        Assert.False(Claimable(2));
        Tap(Days + 1);
        Assert.False(Claimable(1));
        Assert.True(Shown(Days + "1/SingInShow"));
        Assert.Equal(0, GameManager.Gold);
        // Gold is still 0 just after the tap, so the reward only lands once 0.35 seconds have
        // passed.
        Wait(0.35f);
        Assert.Equal(100, GameManager.Gold);
        DateTime now = DateTime.Now;
        string countdown = TextAt("Canvas/SignIn/Image/BG/Time");
        Assert.Matches(@"^\d\d:\d\d:\d\d$", countdown);
        // The hours field counts down to midnight, so at 14:xx it reads 23 - 14 = "09".
        Assert.Equal((23 - now.Hour).ToString("00"), countdown.Substring(0, 2));

        // A second open the same day only shows the notice.
        Tap("Canvas/Loding/Help");
        Assert.True(Shown("Canvas/SignShow"));
        // Two seconds after the notice, neither the panel nor the Help button is shown.
        Wait(2);
        Assert.False(Shown("Canvas/SignIn"));
        Assert.False(Shown("Canvas/Loding/Help"));
    }

    [Fact]
    public void TheStreakGoesOnAfterOneDayAndStartsOverAfterAMissedDay()
    {
        Launch(SignedIn(3, 1));
        OpenLater();
        Assert.True(Claimable(4));
        Assert.True(Shown(Days + "3/SingInShow"));
        Tap(Days + 4);
        Wait(0.35f);
        Assert.Equal(400, GameManager.Gold);

        // Pushing the last claim two days back and relaunching resets signInCount to 0, so day 1
        // is claimable again and day 4 is not.
        PlayerPrefs.SetString("signInTime", Date(-2));
        Relaunch();
        Assert.Equal(0, PlayerPrefs.GetInt("signInCount"));
        OpenLater();
        Assert.True(Claimable(1));
        Assert.False(Claimable(4));
    }

    [Fact]
    public void DaySevenAwardsALockedPremiumPlaneWhileOneIsLeft()
    {
        Launch(SignedIn(6, 1));
        OpenLater();
        Assert.True(Shown(Days + "7/Model"));
        Tap(Days + 7);
        Assert.True(Shown("Canvas/Award"));
        string sprite = ImageAt("Canvas/Award/Model").sprite.name;
        Assert.Contains(sprite, new[] { "UI/shop_008", "UI/shop_009" });
        // The last digit of the sprite name is the plane id; "UI/shop_009" gives 9, which is
        // checked at list index 8.
        int id = sprite.Last() - '0';
        Assert.False(SkinManager.Instance.usePlane.usePlaneDateList[id - 1].IsLocked);
        Wait(0.35f);
        // When a plane is awarded, no gold is paid and the streak count resets to 0.
        Assert.Equal(0, GameManager.Gold);
        Assert.Equal(0, PlayerPrefs.GetInt("signInCount"));
    }

    [Fact]
    public void DaySevenPays700WhenNoPremiumPlaneIsLocked()
    {
        Launch();
        // Unlocking planes 8 and 9 first leaves no locked premium plane, so day 7 falls back to
        // paying 700 gold.
        SkinManager.Instance.updatePlaneId(8);
        SkinManager.Instance.updatePlaneId(9);
        PlayerPrefs.SetInt("finishMissionFore", 1);
        PlayerPrefs.SetInt("signInCount", 6);
        PlayerPrefs.SetInt("isSignIn", 1);
        PlayerPrefs.SetString("signInTime", Date(-1));
        Relaunch();
        OpenLater();
        Assert.True(Shown(Days + "7/Gold"));
        Tap(Days + 7);
        Wait(0.35f);
        Assert.Equal(700, GameManager.Gold);
        Assert.False(Shown("Canvas/Award"));
    }

    [Fact]
    public void SpaceOpensTheNextDayAgain()
    {
        Launch(Prefs(("finishMissionFore", 1)));
        Tap("Canvas/Loding/Help");
        Tap(Days + 1);
        Wait(0.1f);
        Assert.NotEqual("00:00:00", TextAt("Canvas/SignIn/Image/BG/Time"));
        // Space skips to the next day only in a debug build. The first press changes nothing; the
        // second zeroes the countdown and makes day 2 claimable.
        Debug.isDebugBuild = false;
        Key(KeyCode.Space);
        Assert.False(Claimable(2));
        Debug.isDebugBuild = true;
        Key(KeyCode.Space);
        Assert.Equal("00:00:00", TextAt("Canvas/SignIn/Image/BG/Time"));
        Assert.True(Claimable(2));
    }
}
