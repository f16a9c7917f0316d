/*
 * Checks the mission chain: the current mission's text, its progress and the overall n/100 counter
 * under Canvas/Task/Task_End. It also covers the 200-gold reward, skipping for gold, wrap-around
 * after the last mission and how each mission kind counts game results. Most tests launch with
 * TaskID0 selecting the current mission by zero-based index, so Total shows that index plus one;
 * index 99 reads 100/100. Game results are fed through EndGameWith rather than by playing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest
{
    /// <summary>
    /// Each property reads the live label again, so it reflects the panel after every call.
    /// </summary>
    static string Describe => TextAt("Canvas/Task/Task_End/Describe");
    static string Progress => TextAt("Canvas/Task/Task_End/BG_1/Text");
    static string Total => TextAt("Canvas/Task/Task_End/TotalProgress");
    static Button Skip => Host.Find("Canvas/Task/Task_End/Skip").GetComponent<Button>();

    /// <summary>
    /// Ends a game without playing one: it sets the score that GameEndTask evaluates, then runs the
    /// mission check directly, with no run, panel or waiting.
    /// </summary>
    static void EndGameWith(int score)
    {
        GameManager.PlayScore = score;
        TaskManager.Instance.GameEndTask();
    }

    [Fact]
    public void AFinishedMissionPays200ShowsTheNoticeAndMovesOnToTheNext()
    {
        StartRun();
        Assert.Equal("Play 1 game", Describe);
        Assert.Equal("1/100", Total);
        HitPlane();
        // The revive panel's BG_1 button becomes interactable only after a delay, so the test
        // waits up to 5 s before tapping it to move on.
        WaitUntil(() => Host.Find("Canvas/Resurgence/BG_1").GetComponent<Button>().interactable, 5);
        Tap("Canvas/Resurgence/BG_1");
        Host.Step();
        Assert.Equal("1/1", Progress);
        Assert.True(Shown("Canvas/TaskOverShow"));
        // The two tip panels show the finished mission's counter, 1/100, beside the next one's,
        // 2/100.
        Assert.Equal("1/100", TextAt("Canvas/TaskTipUi/taskEndPanel2/task2Text"));
        Assert.Equal("2/100", TextAt("Canvas/TaskTipUi/taskEndPanel1/task1Text"));
        WaitUntil(() => Shown("Canvas/Defeated"), 5);
        // Gold is still 0 when Defeated appears; about 2 s later the 200 reward and the switch to
        // mission 2 land together, with TaskID0 saved as 1.
        Assert.Equal(0, GameManager.Gold);
        Wait(2.1f);
        Assert.Equal(200, GameManager.Gold);
        Assert.Equal("Score 10 points in one game", Describe);
        Assert.Equal("2/100", Total);
        Assert.Equal("0/1", Progress);
        Assert.Equal(1, PlayerPrefs.GetInt("TaskID0"));
    }

    [Fact]
    public void SkipCosts200Then400AndIsRedAndOffWhenGoldIsShort()
    {
        // skipShow at 10 makes Skip appear; 300 gold covers the first 200 skip and leaves 100, and
        // the skip advances TaskID0 just as finishing the mission would.
        Launch(Prefs(("skipShow", 10), ("Gold0", 300)));
        Assert.True(Shown("Canvas/Task/Task_End/Skip"));
        Assert.Equal("200 Skip", TextAt("Canvas/Task/Task_End/Skip/Text"));
        Assert.True(Skip.interactable);
        Tap("Canvas/Task/Task_End/Skip");
        Assert.Equal(100, GameManager.Gold);
        Assert.Equal("2/100", Total);
        Assert.Equal(1, PlayerPrefs.GetInt("TaskID0"));
        Assert.False(Shown("Canvas/Task/Task_End/Skip"));

        // Skip hides after use, so skipShow is set again before relaunching. The second skip costs
        // 400, more than the 100 left, so its label turns red and the button is disabled. Even a
        // direct OnClickSkipBtn(true) then changes neither gold nor mission.
        PlayerPrefs.SetInt("skipShow", 10);
        Relaunch();
        Assert.Equal("400 Skip", TextAt("Canvas/Task/Task_End/Skip/Text"));
        Assert.Equal(Color.red, Host.Find("Canvas/Task/Task_End/Skip/Text").GetComponent<Text>().color);
        Assert.False(Skip.interactable);
        TaskManager.Instance.OnClickSkipBtn(true);
        Assert.Equal(100, GameManager.Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("TaskID0"));
    }

    [Fact]
    public void DoubleCountNeedsTheMinimumInEveryGameAndAMissStartsOver()
    {
        // Index 37 wants 40 in consecutive games: 40 gives 1/2 and 39 resets to 0/2 while setting
        // skipShow to 1. Then 40 and 41 complete it, so any score at or above the minimum counts.
        Launch(Prefs(("TaskID0", 37)));
        Assert.Equal("Score 40 points in each of 2 games in a row", Describe);
        EndGameWith(40);
        Assert.Equal("1/2", Progress);
        EndGameWith(39);
        Assert.Equal("0/2", Progress);
        Assert.Equal(1, PlayerPrefs.GetInt("skipShow"));
        EndGameWith(40);
        EndGameWith(41);
        Assert.Equal("2/2", Progress);
        Assert.True(TaskManager.Instance.IsTaskShow());
    }

    [Fact]
    public void AddCountSumsTheGames()
    {
        // Index 5 sums scores across games: 30 alone is short of 40, and 30 + 15 = 45 completes
        // it.
        Launch(Prefs(("TaskID0", 5)));
        Assert.Equal("Score 40 points in total", Describe);
        EndGameWith(30);
        Assert.Equal("0/1", Progress);
        EndGameWith(15);
        Assert.Equal("1/1", Progress);
    }

    [Fact]
    public void InTotalSumsAWindowOfTheLastGames()
    {
        // Index 7 needs 30 points within the last 3 games. After 5, 5, 5 the window totals 15 and
        // progress stays 2/3; the next 25 makes 5 + 5 + 25 = 35 and completes it.
        Launch(Prefs(("TaskID0", 7)));
        Assert.Equal("Score 30 points in total within 3 games", Describe);
        EndGameWith(5);
        EndGameWith(5);
        Assert.Equal("2/3", Progress);
        EndGameWith(5);
        Assert.Equal("2/3", Progress);
        EndGameWith(25);
        Assert.Equal("3/3", Progress);
    }

    [Fact]
    public void BuyPlaneCountsTheOwnedPlanes()
    {
        // Index 3 checks owned planes only when a game ends, so buying plane 2 between games moves
        // progress from 0/1 to 1/1.
        Launch(Prefs(("TaskID0", 3)));
        EndGameWith(0);
        Assert.Equal("0/1", Progress);
        SkinManager.Instance.updatePlaneId(2);
        EndGameWith(0);
        Assert.Equal("1/1", Progress);
    }

    [Fact]
    public void AfterTheLastMissionComesTheFirst()
    {
        // Index 99 is the last of 100; finishing it already shows 1/100 as next. Running
        // OverTaskNext(0) on a host MonoBehaviour for one frame pays 200 and restarts at the first
        // mission.
        Launch(Prefs(("TaskID0", 99)));
        Assert.Equal("100/100", Total);
        SkinManager.Instance.updatePlaneId(2);
        EndGameWith(0);
        Assert.Equal("1/100", TextAt("Canvas/TaskTipUi/taskEndPanel1/task1Text"));
        TipsManager.Instance.FightUI.StartCoroutine(TaskManager.Instance.OverTaskNext(0));
        Host.Step();
        Assert.Equal("1/100", Total);
        Assert.Equal("Play 1 game", Describe);
        Assert.Equal(200, GameManager.Gold);

        // A saved list of 50 missions comes round after its own last one.
        TaskManager.Instance.useTaskInfo.useTaskInfoList.RemoveRange(50, 50);
        // saveTask persists the shortened list, so after relaunch the chain holds 50 missions and
        // skipping index 49 wraps to 0.
        TaskManager.Instance.saveTask();
        PlayerPrefs.SetInt("TaskID0", 49);
        Relaunch();
        TaskManager.Instance.OnClickSkipBtn(true);
        Assert.Equal(0, PlayerPrefs.GetInt("TaskID0"));
        Assert.Equal("Play 1 game", Describe);
    }

    [Fact]
    public void AMissileMissionCountsEachGamesOwnMissiles()
    {
        // Index 9 sums fever missiles across games, but each game adds only its own count. Were
        // the first game's 2 counted again, 2 + 2 would already reach 3; instead 2 + 0 stays at
        // 0/1, and the third game's 1 makes 3.
        Launch(Prefs(("TaskID0", 9)));
        Assert.Equal("Destroy 3 missiles in fever mode in total", Describe);
        foreach (int missiles in new[] { 2, 0 })
        {
            TaskManager.Instance.currentMissileCount += missiles;
            EndGameWith(0);
            TipsManager.Instance.FightUI.StartCoroutine(TaskManager.Instance.OverTaskNext(0));
            Host.Step();
        }
        Assert.Equal("0/1", Progress);
        TaskManager.Instance.currentMissileCount += 1;
        EndGameWith(0);
        Assert.Equal("1/1", Progress);
    }
}
