using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game the way the host example does: the main scene from the start class, frames at 60
/// a second, taps, drags, keys and focus changes. Each launch starts from fresh game statics and the
/// prefs saved in this test's own data folder; a test fails if any script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected static readonly string ReturningPlayer = Prefs();
    protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    /// <summary>The phone's language is English and the build a development one unless a test says otherwise.</summary>
    protected GameTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Debug.isDebugBuild = true;
    }

    /// <summary>Saved prefs of a player past the first launch, with the given keys.</summary>
    protected static string Prefs(params (string key, object value)[] values) =>
        System.Text.Json.JsonSerializer.Serialize(values.Append(("NewGame0", 1)).ToDictionary(v => v.key, v => v.value));

    protected static string Date(int daysFromToday) => DateTime.Today.AddDays(daysFromToday).ToShortDateString();

    /// <summary>What the game and the SDK wrote to the log meanwhile.</summary>
    protected static string Log(Action action)
    {
        var log = new StringWriter();
        TextWriter stderr = Console.Error;
        Console.SetError(log);
        try { action(); }
        finally { Console.SetError(stderr); }
        return log.ToString();
    }

    protected void Launch(string prefs = null, int seed = 1)
    {
        Directory.CreateDirectory(Data);
        if (prefs != null) File.WriteAllText(Path.Combine(Data, "PlayerPrefs.json"), prefs);
        // A new process would start with the game's statics as the code declares them: cleared,
        // then set again by each type's static initializer.
        foreach (Type type in typeof(MainScene).Assembly.GetTypes().Where(t => !t.Name.StartsWith("<")))
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (type.TypeInitializer != null)
                unsafe { ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())(); }
        }
        MainScene.Load(Data, seed);
        Host.Step();
    }

    /// <summary>Quits (saving) and launches again on the same data.</summary>
    protected void Relaunch()
    {
        Host.Quit();
        Launch();
    }

    protected static void Wait(float seconds) => Host.Run(seconds);
    protected static void Tap(string path) => Host.Tap(path);
    protected static bool Shown(string path) => Host.Find(path).activeInHierarchy;
    protected static string TextAt(string path) => Host.Find(path).GetComponent<Text>().text;
    protected static Image ImageAt(string path) => Host.Find(path).GetComponent<Image>();
    protected static Player Plane => TipsManager.Instance.PlayerManager;

    protected static void Key(KeyCode key)
    {
        Host.PressKey(key);
        Host.Step();
    }

    /// <summary>Finger down on the steering area and moved over six frames; it stays down.</summary>
    protected static void Drag(float dx, float dy)
    {
        Vector2 start = new Vector2(540, 960);
        Host.PointerDown("Canvas/Control", start);
        for (int i = 1; i <= 6; i++)
        {
            Host.Drag("Canvas/Control", start + new Vector2(dx, dy) * (i / 6f));
            Host.Step();
        }
    }

    protected static void Release()
    {
        Host.PointerUp("Canvas/Control", new Vector2(540, 960));
        Host.Step();
    }

    protected static void WaitUntil(Func<bool> done, float seconds = 60)
    {
        for (int i = 0; i < seconds * Host.FramesPerSecond && !done(); i++) Host.Step();
        Assert.True(done(), "not reached in " + seconds + " s");
    }

    /// <summary>A returning player starts a run from the menu.</summary>
    protected void StartRun(string prefs = null)
    {
        Launch(prefs ?? ReturningPlayer);
        Tap("Canvas/Loding/Play");
        Wait(0.5f);
        Assert.Equal(PlayState.Game, GameManager.PlayState);
    }

    /// <summary>A new missile is flown into the plane.</summary>
    protected static void HitPlane()
    {
        GameManager.Instance.AddMissile(Plane.transform.position + new Vector3(30, 0, 0));
        GameManager.Instance.missileList.Last().transform.position = Plane.transform.position;
        Host.Step();
        Host.Step();
    }

    /// <summary>Hits until one gets through the shield, then the revive panel's end button: game over.</summary>
    protected static void EndRun()
    {
        for (int i = 0; i < 5 && GameManager.PlayState == PlayState.Game; i++) HitPlane();
        WaitUntil(() => Shown("Canvas/Resurgence/BG_1") && Host.Find("Canvas/Resurgence/BG_1").GetComponent<Button>().interactable, 5);
        Tap("Canvas/Resurgence/BG_1");
        WaitUntil(() => Shown("Canvas/Defeated"), 10);
    }

    public void Dispose()
    {
        Host.Quit();
        string[] errors = Host.Errors.ToArray();
        Directory.Delete(Data, true);
        Assert.Empty(errors);
    }
}
