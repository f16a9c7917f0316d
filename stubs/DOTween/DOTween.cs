// Stand-in for the DOTween library (DG.Tweening): tweens that run on scaled time, updated once a
// frame in creation order, with the shortcuts, eases and callbacks the game uses, and the
// inspector-set DOTweenAnimation component.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only five eases exist in this stub, and Unset plays as OutQuad; DOTween itself offers many
    /// more eases.
    /// </summary>
    public enum Ease { Unset, Linear, InQuad, OutQuad, InBounce }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool started, killed;
        internal Action start;
        internal Action<float> apply;

        /// <summary>Start values are taken on the first update, as DOTween does.</summary>
        internal virtual void Update(float dt)
        {
            if (target is object && target == null) { killed = true; return; }
            if (!started) { started = true; start?.Invoke(); }
            elapsed += dt;
            float t = duration <= 0 ? 1 : Math.Min(elapsed / duration, 1);
            apply(Evaluate(ease, t));
            if (t < 1) return;
            killed = true;
            onComplete?.Invoke();
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InBounce: return 1 - OutBounce(1 - t);
                default: return t * (2 - t);
            }
        }

        static float OutBounce(float t)
        {
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Reset() => tweens.Clear();

        internal static void Update(float dt)
        {
            foreach (var t in tweens.ToList())
                if (!t.killed) UnityEngine.Engine.Guard(() => t.Update(dt));
            tweens.RemoveAll(t => t.killed);
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return Add(new Tweener { duration = duration, start = () => from = getter(), apply = e => setter(from + (endValue - from) * e) });
        }

        internal static Tweener On(Transform target, float duration, Action<Transform> start, Action<float> apply) =>
            Add(new Tweener { target = target, duration = duration, start = () => start(target), apply = apply });
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return DOTween.On(target, duration, t => from = t.position, e => target.position = Vector3.LerpUnclamped(from, endValue, e));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return DOTween.On(target, duration, t => from = t.localScale, e => target.localScale = Vector3.LerpUnclamped(from, endValue, e));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.On(target, duration, t => from = t.localScale.x, e =>
            {
                Vector3 s = target.localScale;
                target.localScale = new Vector3(from + (endValue - from) * e, s.y, s.z);
            });
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.On(target, duration, t => from = t.localScale.y, e =>
            {
                Vector3 s = target.localScale;
                target.localScale = new Vector3(s.x, from + (endValue - from) * e, s.z);
            });
        }

        /// <summary>Turns the target to face a point, the end rotation taken when the tween starts.</summary>
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            Quaternion from = default, to = default;
            return DOTween.On(target, duration, t =>
            {
                from = t.rotation;
                to = Quaternion.LookRotation(towards - t.position, Vector3.up);
            }, e => target.rotation = Quaternion.SlerpUnclamped(from, to, e));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion from = default, to = Quaternion.Euler(endValue);
            return DOTween.On(target, duration, t => from = t.localRotation, e => target.localRotation = Quaternion.SlerpUnclamped(from, to, e));
        }
    }

    /// <summary>
    /// The inspector-set animation of its own transform, plainly a scale from one value to another
    /// over a duration, played forwards or backwards, paused and restarted; onComplete runs when a
    /// forward play ends.
    /// </summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public Vector3 from = Vector3.one;
        public Vector3 to = Vector3.one;
        public float duration = 0.3f;
        public UnityEvent onComplete = new UnityEvent();
        [NonSerialized] Player player;

        class Player : Tween
        {
            internal DOTweenAnimation owner;
            internal bool playing, forward = true;

            internal override void Update(float dt)
            {
                if (owner == null) { killed = true; return; }
                if (!playing) return;
                elapsed = Math.Clamp(elapsed + (forward ? dt : -dt), 0, duration);
                Show();
                if (forward ? elapsed < duration : elapsed > 0) return;
                playing = false;
                if (forward) owner.onComplete.Invoke();
            }

            internal void Show()
            {
                float t = duration <= 0 ? (forward ? 1 : 0) : elapsed / duration;
                owner.transform.localScale = Vector3.LerpUnclamped(owner.from, owner.to, Evaluate(ease, t));
            }
        }

        /// <summary>
        /// The tween is made on the first DO call and plays only when one of these methods asks,
        /// whereas DOTween Pro's component plays on its own by default through its autoPlay
        /// setting.
        /// </summary>
        Player Anim => player != null && !player.killed ? player : player = DOTween.Add(new Player { owner = this, duration = duration });

        public void DOPlay() => Anim.playing = true;

        public void DOPlayForward()
        {
            Anim.forward = true;
            Anim.playing = true;
        }

        public void DOPlayBackwards()
        {
            Anim.forward = false;
            Anim.playing = true;
        }

        /// <summary>
        /// fromHere is ignored, so the scale always restarts from `from`, whereas DOTween Pro can
        /// restart a relative animation from the target's current value.
        /// </summary>
        public void DORestart(bool fromHere = false)
        {
            Anim.elapsed = 0;
            Anim.forward = true;
            Anim.playing = true;
            Anim.Show();
        }

        public void DOPause() => Anim.playing = false;
    }
}
