/*
 * Calls single GameManager and FightUI rules directly and reads the effects from UI text, active
 * flags and saved prefs. The rules covered are how missile types are drawn under per-type caps,
 * how the best score and its crown are kept, how gold is saved and its label animated, and which
 * extra the game-over panel offers. Each test arranges PlayerPrefs at launch so the starting
 * balance, best score or game count is known.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RuleTests : GameTest
{
    /// <summary>
    /// Counts listed missiles whose Missile component carries the given type ID.
    /// </summary>
    static int Live(int id) => GameManager.Instance.missileList.Count(m => m.GetComponent<Missile>().ID == id);

    [Fact]
    public void TheMissileDrawKeepsTheRarerTypesUnderCapsThatRiseAsThoseMissilesGo()
    {
        StartRun();
        // With three types allowed and every missile spawned 3000 units behind the plane, twelve
        // draws give one each of types 2 and 3 and ten of type 1. Both rarer types therefore start
        // capped at one.
        TipsManager.Instance.MissilManager.currentCreatTypeCount = 3;
        Vector3 far = Plane.transform.position - new Vector3(0, 0, 3000);
        for (int i = 0; i < 12; i++) GameManager.Instance.AddMissile(far + new Vector3(60 * i, 0, 0));
        Assert.Equal(1, Live(2));
        Assert.Equal(1, Live(3));
        Assert.Equal(10, Live(1));

        GameObject second = GameManager.Instance.missileList.First(m => m.GetComponent<Missile>().ID == 2);
        // Removing one type-2 missile raises its cap to 2, so the next twelve draws allow a second
        // type 2 while type 3 stays at one.
        GameManager.Instance.RemoveMissile(second, 2);
        Assert.Equal(2, GameManager.Instance.currentMaxCreatType2Count);
        for (int i = 0; i < 12; i++) GameManager.Instance.AddMissile(far + new Vector3(60 * i, 0, 100));
        Assert.Equal(2, Live(2));
        Assert.Equal(1, Live(3));

        // Five calls to each change only raise the caps from 2 and 1 to 3 and 2, one step each
        // rather than five.
        for (int i = 0; i < 5; i++)
        {
            GameManager.Instance.ChangecurrentMaxCreatType2Count();
            GameManager.Instance.ChangecurrentMaxCreatType3Count();
        }
        Assert.Equal(3, GameManager.Instance.currentMaxCreatType2Count);
        Assert.Equal(2, GameManager.Instance.currentMaxCreatType3Count);
    }

    [Fact]
    public void SaveScoreKeepsTheBestAndCrownsARecordOrATie()
    {
        // The saved best is 50: a 40 leaves the label, prefs and crown as they were. A 60 replaces
        // the best and shows the crown, and saving 60 again ties the best and keeps the crown on.
        Launch(Prefs(("PlayScore0", 50)));
        GameManager.PlayScore = 40;
        GameManager.Instance.SaveScore();
        Assert.Equal("50", TextAt("Canvas/Defeated/Best/Score"));
        Assert.False(Host.Find("Canvas/Defeated/Best/Crown").activeSelf);
        Assert.Equal(50, PlayerPrefs.GetInt("PlayScore0"));
        GameManager.PlayScore = 60;
        GameManager.Instance.SaveScore();
        Assert.Equal("60", TextAt("Canvas/Defeated/Best/Score"));
        Assert.True(Host.Find("Canvas/Defeated/Best/Crown").activeSelf);
        Assert.Equal(60, PlayerPrefs.GetInt("PlayScore0"));
        GameManager.Instance.SaveScore();
        Assert.True(Host.Find("Canvas/Defeated/Best/Crown").activeSelf);
    }

    [Fact]
    public void SaveGoldSpendsAndSavesAtOnceAndCountsTheLabelUpOnAGain()
    {
        Launch(Prefs(("Gold0", 100)));
        // With false, the label takes the new total at once. The default call saves 470 straight
        // away, but the label counts up over about half a second, reading between 71 and 469 at
        // 0.25 s, and spawns GoldEff.
        GameManager.Instance.SaveGold(-30, false);
        Assert.Equal(70, PlayerPrefs.GetInt("Gold0"));
        Assert.Equal("70", TextAt("Canvas/GoldCount"));
        GameManager.Instance.SaveGold(400);
        Assert.Equal(470, PlayerPrefs.GetInt("Gold0"));
        Wait(0.25f);
        Assert.InRange(int.Parse(TextAt("Canvas/GoldCount")), 71, 469);
        Wait(0.3f);
        Assert.Equal("470", TextAt("Canvas/GoldCount"));
        Assert.True(Host.Find("Canvas/GoldEff(Clone)").activeSelf);
    }

    [Fact]
    public void TheGameOverExtraIsTheMissionTipElseTheShopShortcutElseVideoAndCollectInTurn()
    {
        Launch(Prefs(("currentGameCount0", 1)));
        FightUI ui = TipsManager.Instance.FightUI;
        string[] extras = { "Mission", "Channel", "Video", "collect" };
        // Joins the names of the active extras, so one assert shows both which one is on and that
        // only one is.
        string Extra() => string.Join(",", extras.Where(e => Host.Find("Canvas/Defeated/" + e).activeSelf));

        // One game already counted completes the first mission, so the tip is Mission;
        // OverTaskNext moves past it before the next call.
        ui.QuickAccessGame();
        Assert.Equal("Mission", Extra());
        TipsManager.Instance.FightUI.StartCoroutine(TaskManager.Instance.OverTaskNext(0));
        Host.Step();

        ui.QuickAccessGame();
        Assert.Equal("collect", Extra());
        // With finishMissionFore set, successive calls give Video or collect in the fixed order
        // listed in turns.
        PlayerPrefs.SetInt("finishMissionFore", 1);
        string[] turns = { "Video", "Video", "collect", "collect", "collect", "collect", "Video" };
        foreach (string expected in turns)
        {
            ui.QuickAccessGame();
            Assert.Equal(expected, Extra());
        }

        // 1111 gold, Plane_2's price in the shop tests, switches the extra to the shop shortcut,
        // whose button opens the plane tab.
        GameManager.Instance.SaveGold(1111, false);
        ui.QuickAccessGame();
        Assert.Equal("Channel", Extra());
        Assert.Equal(0, PlayerPrefs.GetInt("collectZiMu"));
        ui.QuickAccessButtonOnclick();
        Assert.True(Shown("Canvas/Skin/BG_01"));
    }
}
