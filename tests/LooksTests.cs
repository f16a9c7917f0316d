/*
 * Checks the looks of the game. The saved background chooses the fog, the filter colours and which
 * of eight scene objects is active. Fever turns a glow on and back off, the moon turns, and the
 * frame counter works with a saved screen size. Fever is reached by holding a missile just behind
 * the plane. isGod keeps stray missiles from ending the long waits.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LooksTests : GameTest
{
    /// <summary>A missile held just behind the plane charges fever; then the spawner stops.</summary>
    static void HoldForFever(GameObject held)
    {
        while (!Plane.isCurrentSuper)
        {
            // The missile is put 5 units behind the plane every frame until fever starts.
            held.transform.position = Plane.transform.position - Plane.transform.forward * 5;
            Host.Step();
        }
        TipsManager.Instance.MissilManager.creatTime = 1000;
    }

    /// <summary>Whole seconds pass with the plane shielded from stray missiles.</summary>
    static void WaitShielded(int seconds)
    {
        for (int second = 0; second < seconds; second++)
        {
            Plane.isGod = true;
            Wait(1);
        }
    }

    [Fact]
    public void TheSelectedBackgroundSetsFogFilterAndBackdrop()
    {
        // bgIdkey 3 selects the 03 colours, index 1 of both scene arrays, and a fog end of 470.
        Launch(Prefs(("bgIdkey", 3)));
        BG_FXColor bg = BG_FXColor.Instance;
        Assert.Equal(bg.FogColor03, RenderSettings.fogColor);
        Assert.Equal(bg.FilterColorUp03, bg.FilterMaterial.GetColor("_ColorUp"));
        Assert.Equal(470, RenderSettings.fogEndDistance);
        for (int i = 0; i < 8; i++)
        {
            Assert.Equal(i == 1, bg.GameScene[i].activeSelf);
            Assert.Equal(i == 1, bg.GameScene1[i].activeSelf);
        }
        Assert.Equal(bg.OnFogColor03, SuperArmorFX.Instance.OnFogColor);

        // SetModelID reads the colour fields when it is called, so a changed OnFilterColorDown10
        // under bgIdkey 10 reaches SuperArmorFX.
        bg.OnFilterColorDown10 = Color.green;
        PlayerPrefs.SetInt("bgIdkey", 10);
        bg.SetModelID();
        Assert.Equal(Color.green, SuperArmorFX.Instance.OnFilterColorDown);
    }

    [Fact]
    public void FeverSwitchesToTheGlowingLookAndBackAfterwards()
    {
        StartRun();
        Assert.Equal(1, BloomEffect.Instance.bloomFactor);
        WaitUntil(() => GameManager.Instance.missileList.Count == 1, 3);
        HoldForFever(GameManager.Instance.missileList[0]);
        Host.Step();
        Assert.Equal(1.2f, BloomEffect.Instance.bloomFactor);
        Assert.Equal(3, BloomEffect.Instance.downSample);
        Assert.True(Shown("Main Camera/Eff_Camera/Eff_BianSe"));
        Material plane = Plane.PlayerPower.material;
        Assert.Equal(plane.GetColor("_PowerColor"), plane.GetColor("_MainColor"));
        Wait(1);
        // With no bgIdkey saved, the 01 fog colours are the ones used.
        Assert.Equal(BG_FXColor.Instance.OnFogColor01, RenderSettings.fogColor);

        // The glow lasts 10 s of the effect's clock plus the fever's 6 s, then blinks out.
        WaitShielded(17);
        Assert.Equal(1, BloomEffect.Instance.bloomFactor);
        Wait(3.5f);
        // 3.5 s after the bloom returns to 1, the plane's own colour and the normal fog are back.
        Assert.Equal(Plane.ModeColr, plane.GetColor("_MainColor"));
        Assert.Equal(BG_FXColor.Instance.FogColor01, RenderSettings.fogColor);
    }

    [Fact]
    public void ASecondFeverKeepsItsGlowUntilItsOwnEnd()
    {
        StartRun();
        for (int fever = 0; fever < 2; fever++)
        {
            GameManager.Instance.AddMissile(Plane.transform.position + new Vector3(30, 0, 0));
            HoldForFever(GameManager.Instance.missileList.Last());
            // The first fever's glow would end 16 s after it began; the second begins at about 13 s.
            WaitShielded(12);
        }
        Assert.Equal(1.2f, BloomEffect.Instance.bloomFactor);
    }

    [Fact]
    public void TheMoonTurns()
    {
        Launch(ReturningPlayer);
        Transform moon = Host.Find("Moon").transform;
        Wait(1);
        // One second turns the moon to 10 degrees about y, checked to the nearest degree.
        Assert.Equal(10, moon.localEulerAngles.y, 0);
    }

    [Fact]
    public void FramesAreCountedAndASavedScreenSizeCapsTheRateAtTheNextLaunch()
    {
        Launch(ReturningPlayer);
        Wait(2);
        FieldInfo fps = typeof(FpsCounter).GetField("fps", BindingFlags.Instance | BindingFlags.NonPublic);
        // Two seconds at 60 frames a second give a count between 60 and 62.
        Assert.InRange((float)fps.GetValue(Host.Find("FpsCounter").GetComponent<FpsCounter>()), 60, 62);
        Assert.Equal(60, Application.targetFrameRate);

        // The saved 720 by 1280 size is checked after Relaunch, where it is applied and the frame
        // rate drops from 60 to 30.
        GameManager.Instance.SaveScreen(720, 1280);
        Relaunch();
        Assert.Equal(720, Screen.width);
        Assert.Equal(1280, Screen.height);
        Assert.Equal(30, Application.targetFrameRate);
    }
}
