/*
 * Drives the menu, settings, share and exit screens through the GameTest helpers and checks what a
 * player would see. Each test launches or starts a run and taps UI objects by hierarchy path. It
 * steps simulated time with Wait, then asserts on sprite names, which panels are shown, the play
 * state and shared static GameManager flags. Settings toggled on one panel are read back on
 * another, so both copies are expected to follow one shared value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Reads the sprite name of the Image at a hierarchy path; the expected names below differ
    /// between the on and off state of each button.
    /// </summary>
    static string Sprite(string path) => ImageAt(path).sprite.name;

    [Fact]
    public void AudioAndVibrationButtonsFlipTheSettingAndIconAndSilenceTheGame()
    {
        Launch(ReturningPlayer);
        Assert.Equal("UI/FeiJi_18", Sprite("Canvas/Loding/Set/Audio"));
        Assert.Equal("UI/FeiJi_19", Sprite("Canvas/Loding/Set/Shake"));
        // The taps go to the menu copy of the settings, yet the asserts read Canvas/Defeated/Set
        // as well, so the icons on both panels have to follow the shared flags.
        Tap("Canvas/Loding/Set/Audio");
        Tap("Canvas/Loding/Set/Shake");
        Assert.False(GameManager.isPlayAudio);
        Assert.False(GameManager.isPlayShake);
        Assert.Equal("UI/FeiJi_17", Sprite("Canvas/Loding/Set/Audio"));
        Assert.Equal("UI/FeiJi_17", Sprite("Canvas/Defeated/Set/Audio"));
        Assert.Equal("UI/FeiJi_20", Sprite("Canvas/Defeated/Set/Shake"));
        // Music volume is 0 while audio is off and 0.1 once it is switched back on, as asserted at
        // the end.
        Assert.Equal(0, Host.Find("Canvas").GetComponent<AudioSource>().volume);

        Tap("Canvas/Loding/Play");
        Wait(0.5f);
        // Two missiles placed on one spot 100 units to the side collide at once, 2 points each for
        // the 4 below, with audio and vibration both off.
        Vector3 side = Plane.transform.position + new Vector3(100, 0, 0);
        for (int i = 0; i < 2; i++)
        {
            GameManager.Instance.AddMissile(side);
            // The newest entry in missileList is moved onto side, so both missiles share one
            // position whatever point AddMissile chose.
            GameManager.Instance.missileList[GameManager.Instance.missileList.Count - 1].transform.position = side;
        }
        Wait(0.1f);
        Assert.Equal(4, GameManager.PlayScore);
        EndRun();
        AudioManager audio = TipsManager.Instance.AudioManager;
        Assert.Empty(audio.AddScorePlayer.oneShots);
        Assert.Empty(audio.MusicPlayer.oneShots);
        // No one-shot clip on either source and zero vibrations show that the collision and the
        // run's end stayed silent.
        Assert.Equal(0, Handheld.vibrations);

        Tap("Canvas/Defeated/Set/Audio");
        Assert.True(GameManager.isPlayAudio);
        Assert.Equal("UI/FeiJi_18", Sprite("Canvas/Defeated/Set/Audio"));
        Assert.Equal(0.1f, Host.Find("Canvas").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void TappingTheScreenshotSharesTheScoreAndClosingTheShareBringsItBack()
    {
        StartRun();
        EndRun();
        Assert.True(Shown("Canvas/Defeated/SceneShotBG"));
        // Log captures what is written during the tap; the share text is expected in that output.
        string log = Log(() => Tap("Canvas/Defeated/SceneShotBG"));
        Assert.Contains("This is my Score! Would You dare to challenge me?", log);
        Assert.True(Shown("Canvas/Share"));
        Assert.False(Shown("Canvas/Defeated/SceneShotBG"));
        // Closing the share through its background brings the thumbnail back with its RawImage
        // still enabled.
        Tap("Canvas/Share/BG");
        Assert.False(Shown("Canvas/Share"));
        Assert.True(Shown("Canvas/Defeated/SceneShotBG"));
        Assert.True(Host.Find("Canvas/Defeated/SceneShot/Show").GetComponent<RawImage>().enabled);
    }

    [Fact]
    public void BackToTheMenuByTheShareButtonOrTheBackKeyWhichOnTheMenuAsksToQuit()
    {
        StartRun();
        // The drag turns the plane for 2.5 s; the forward z check after returning to the menu, to
        // three decimals, shows the heading was reset.
        Drag(100, 0);
        Wait(2.5f);
        Release();
        EndRun();
        Tap("Canvas/Defeated/Share");
        Assert.True(Shown("Canvas/Loding"));
        Assert.False(Shown("Canvas/Defeated"));
        Assert.Equal(PlayState.None, GameManager.PlayState);
        Assert.True(Plane.gameObject.activeSelf);
        Assert.Equal(Vector3.forward.z, Plane.transform.forward.z, 3);

        Tap("Canvas/Loding/Play");
        Wait(1);
        EndRun();
        // The first Escape after a run only returns to the menu; a second Escape on the menu opens
        // ExitPanle, and QuitRequested stays false until Yes is tapped.
        Key(KeyCode.Escape);
        Assert.True(Shown("Canvas/Loding"));
        Assert.False(Shown("Canvas/ExitPanle"));
        Key(KeyCode.Escape);
        Assert.True(Shown("Canvas/ExitPanle"));
        Assert.False(Host.QuitRequested);
        Tap("Canvas/ExitPanle/BG/Yes");
        Assert.True(Host.QuitRequested);
    }
}
