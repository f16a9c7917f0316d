// The host example: what the phone does around the game. It loads the main scene through the
// start class, runs frames at 60 a second, turns typed lines into taps, drags, keys and focus
// changes, and prints the screen as text. Commands, one a line:
//   wait S | click PATH | drag DX DY | release | key K | pause | resume | show PATH | screen | quit
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Every pointer down, drag and up goes to this object, the one MainScene gives ButtonControl.
    /// </summary>
    const string SteeringArea = "Canvas/Control";
    /// <summary>
    /// Each new touch lands here, and drag offsets are added to it.
    /// </summary>
    static readonly Vector2 FingerStart = new Vector2(540, 960);
    /// <summary>
    /// Null while no finger is down; otherwise the last position sent, so a second drag continues
    /// from where the first ended until release clears it.
    /// </summary>
    static Vector2? finger;

    public static int Main(string[] args)
    {
        string data = "save";
        int seed = 0;
        // A flag is read only when a value follows it, so a trailing --seed is ignored, as are
        // unknown words; for "--seed 7" seed becomes 7. A non-numeric seed throws from int.Parse
        // here, outside the loop's catch.
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--seed") seed = int.Parse(args[++i]);
        }
        MainScene.Load(data, seed);
        Host.Step();
        Console.WriteLine("Game loaded. Commands: wait S, click PATH, drag DX DY, release, key K, pause, resume, show PATH, screen, quit");
        string line;
        // The loop ends when the game asks to quit, input runs out, or Run returns false for quit;
        // Host.Quit below is reached in all three cases.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Splitting into at most two parts keeps paths and offsets whole: "drag 10 -20" gives
            // "drag" and "10 -20", and a blank line gives one empty word, which Run ignores.
            string[] words = line.Trim().Split(' ', 2);
            // Only InvalidOperationException, FormatException and ArgumentException are printed
            // and the loop goes on; any other exception leaves Main.
            try
            {
                if (!Run(words[0], words.Length > 1 ? words[1].Trim() : "")) break;
            }
            catch (Exception e) when (e is InvalidOperationException || e is FormatException || e is ArgumentException)
            {
                Console.WriteLine("! " + e.Message);
            }
        }
        Host.Quit();
        Console.WriteLine("Saved and quit.");
        return 0;
    }

    static bool Run(string command, string arg)
    {
        switch (command)
        {
            case "": break;
            // Invariant culture makes "0.5" parse the same under any system locale.
            case "wait": Host.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "click":
                Host.Tap(arg);
                Console.WriteLine("clicked " + arg);
                break;
            case "drag":
                string[] delta = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Drag(new Vector2(float.Parse(delta[0], CultureInfo.InvariantCulture), float.Parse(delta[1], CultureInfo.InvariantCulture)));
                break;
            case "release":
                // finger is cleared either way, so the next drag presses again at FingerStart.
                if (finger.HasValue) Host.PointerUp(SteeringArea, finger.Value);
                finger = null;
                Host.Step();
                break;
            case "key":
                // The name is matched ignoring case, so "escape" gives KeyCode.Escape; an unknown
                // name throws ArgumentException, which Main reports.
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                Host.Step();
                break;
            case "pause": Host.LoseFocus(); break;
            case "resume": Host.RegainFocus(); break;
            case "show": Show(arg); break;
            case "screen": Screen(); break;
            case "quit": return false;
            default: Console.WriteLine("! unknown command " + command); break;
        }
        return true;
    }

    /// <summary>The finger goes down (if it is not already) and moves over six frames.</summary>
    static void Drag(Vector2 by)
    {
        if (!finger.HasValue)
        {
            finger = FingerStart;
            Host.PointerDown(SteeringArea, FingerStart);
        }
        Vector2 from = finger.Value;
        // The last step lands exactly on from + by: for drag 60 0 from (540, 960), x goes 550, 560
        // ... 600, with one Host.Step after each move.
        for (int i = 1; i <= 6; i++)
        {
            finger = from + by * (i / 6f);
            Host.Drag(SteeringArea, finger.Value);
            Host.Step();
        }
    }

    static void Show(string path)
    {
        // A missing object becomes an InvalidOperationException, which Main prints as an error
        // line.
        GameObject go = Host.Find(path) ?? throw new InvalidOperationException("no object at " + path);
        string line = path + ": " + (go.activeInHierarchy ? "shown" : "hidden");
        Text text = go.GetComponent<Text>();
        if (text != null) line += ", text \"" + text.text + "\"";
        Image image = go.GetComponent<Image>();
        if (image != null) line += ", fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + (image.sprite != null ? ", sprite " + image.sprite.name : "");
        Button button = go.GetComponent<Button>();
        if (button != null) line += button.interactable ? ", button" : ", button (disabled)";
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null) line += ", toggle " + (toggle.isOn ? "on" : "off") + (toggle.interactable ? "" : " (disabled)");
        Console.WriteLine(line);
    }

    /// <summary>Every shown panel under Canvas, then every shown, non-empty Text with its path.</summary>
    static void Screen()
    {
        GameObject canvas = Host.Find("Canvas");
        Console.WriteLine($"== screen at {Time.time.ToString("0.0", CultureInfo.InvariantCulture)} s ==");
        // Only direct children of Canvas are listed, by their own active flag; the Text list below
        // skips inactive objects, as GetComponentsInChildren does by default, and also drops
        // disabled or empty texts.
        var panels = Enumerable.Range(0, canvas.transform.childCount).Select(canvas.transform.GetChild)
            .Where(t => t.gameObject.activeSelf).Select(t => t.name);
        Console.WriteLine("panels: " + string.Join(", ", panels));
        foreach (Text text in canvas.GetComponentsInChildren<Text>().Where(t => t.enabled && t.text.Length > 0))
            Console.WriteLine("  " + PathOf(text.transform) + ": " + text.text.Replace("\n", " / "));
    }

    /// <summary>
    /// Builds the slash path from the root down, for example Canvas/Score for a Score under Canvas.
    /// </summary>
    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
}
