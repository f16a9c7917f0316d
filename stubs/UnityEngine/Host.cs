// Host-side API of the engine stand-in (not Unity's): what a phone's player does around the game.
// It loads a scene built in code, steps frames at 60 a second, and turns taps, drags, keys and
// focus changes into the calls Unity would make.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.SceneManagement
{
    public static class Host
    {
        static readonly List<Action> input = new List<Action>();

        public const int FramesPerSecond = 60;
        public static IReadOnlyList<string> Errors => Engine.errors;
        public static bool QuitRequested => Application.quitRequested;

        /// <summary>A launch: fresh engine state, saved prefs from dataPath, then the scene comes alive.</summary>
        public static void Load(Action buildScene, string dataPath, int seed)
        {
            Engine.Reset();
            Resources.Reset();
            DG.Tweening.DOTween.Reset();
            Screen.Reset();
            input.Clear();
            Handheld.vibrations = 0;
            Application.quitRequested = false;
            Application.targetFrameRate = -1;
            Application.persistentDataPath = Path.GetFullPath(dataPath);
            Directory.CreateDirectory(Application.persistentDataPath);
            PlayerPrefs.Load();
            Random.rng = new System.Random(seed);
            Engine.building++;
            try { buildScene(); }
            finally { Engine.building--; }
            foreach (var c in Engine.components.ToList())
                if (c is MonoBehaviour mb) Engine.Wake(mb);
        }

        public static void Step()
        {
            var frameInput = input.ToList();
            input.Clear();
            Engine.Step(frameInput);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * FramesPerSecond); i++) Step();
        }

        /// <summary>Any object by path from a root, inactive ones included.</summary>
        public static GameObject Find(string path) => GameObject.Find("/" + path.TrimStart('/'), false);

        public static IEnumerable<GameObject> Roots => Engine.SceneObjects().Where(o => o.transform.parent == null);

        /// <summary>Taps the Button, or flips the Toggle, at path; refused unless it is shown and interactable.</summary>
        public static void Tap(string path)
        {
            GameObject go = Find(path) ?? throw new InvalidOperationException("no object at " + path);
            if (!go.activeInHierarchy) throw new InvalidOperationException(path + " is not shown");
            var control = go.GetComponent<Selectable>() ?? throw new InvalidOperationException(path + " is not a button or toggle");
            if (!control.interactable || !control.enabled) throw new InvalidOperationException(path + " is not interactable");
            if (control is Button button) Engine.Guard(button.onClick.Invoke);
            else if (control is Toggle toggle) Engine.Guard(toggle.Tap);
        }

        public static void PointerDown(string path, Vector2 position) =>
            Pointer<IPointerDownHandler>(path, position, (h, e) => h.OnPointerDown(e));

        public static void Drag(string path, Vector2 position) =>
            Pointer<IDragHandler>(path, position, (h, e) => h.OnDrag(e));

        public static void PointerUp(string path, Vector2 position) =>
            Pointer<IPointerUpHandler>(path, position, (h, e) => h.OnPointerUp(e));

        /// <summary>Pointer events reach the handlers at path in the input step of the next frame.</summary>
        static void Pointer<T>(string path, Vector2 position, Action<T, PointerEventData> deliver)
        {
            input.Add(() =>
            {
                GameObject go = Find(path);
                if (go == null || !go.activeInHierarchy) return;
                foreach (var h in go.GetComponents<T>()) deliver(h, new PointerEventData { position = position });
            });
        }

        /// <summary>The key counts as pressed down during the next frame.</summary>
        public static void PressKey(KeyCode key) => input.Add(() => Engine.keysDown.Add(key));

        /// <summary>Messages from outside (the phone SDK) are handled in the next frame.</summary>
        public static void Post(Action message) => Engine.posted.Add(message);

        /// <summary>The app goes to the background: OnApplicationFocus, then OnApplicationPause.</summary>
        public static void LoseFocus()
        {
            Engine.Broadcast("OnApplicationFocus", false);
            Engine.Broadcast("OnApplicationPause", true);
        }

        /// <summary>The app comes back: OnApplicationPause, then OnApplicationFocus.</summary>
        public static void RegainFocus()
        {
            Engine.Broadcast("OnApplicationPause", false);
            Engine.Broadcast("OnApplicationFocus", true);
        }

        public static void Quit() => PlayerPrefs.Flush();
    }
}
