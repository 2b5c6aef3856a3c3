// Replacement for DOTween: the members the game calls, really interpolating values over the frames
// the Unity stand-in runs, with DOTween's default easing (OutQuad).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Takes its start value when it starts, moves toward its end value over its duration and ends
    /// exactly on it. A tween whose target object was destroyed stops.
    /// </summary>
    public class Tween
    {
        internal float duration;
        internal bool done;
        internal readonly int createdFrame = Time.frameCount;
        internal float elapsed;
        readonly UnityEngine.Object target;
        readonly Func<Action<float>> begin;
        Action<float> apply;

        internal Tween(float duration, UnityEngine.Object target, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.target = target;
            this.begin = begin;
        }

        /// <summary>Puts the tween at the given time since its own start.</summary>
        internal virtual void Goto(float time)
        {
            if (!ReferenceEquals(target, null) && target == null)
            {
                done = true;
                return;
            }
            if (apply == null) apply = begin();
            float t = duration <= 0f ? 1f : Math.Min(1f, time / duration);
            apply(t * (2f - t));
            done = t >= 1f;
        }
    }

    /// <summary>Append starts a tween after everything already in; Join starts it with the last appended one.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<(Tween tween, float at)> items = new List<(Tween, float)>();
        float lastAt;

        internal Sequence() : base(0f, null, null) { }

        public Sequence Append(Tween tween)
        {
            lastAt = duration;
            return Join(tween);
        }

        public Sequence Join(Tween tween)
        {
            DOTween.running.Remove(tween);
            items.Add((tween, lastAt));
            duration = Math.Max(duration, lastAt + tween.duration);
            return this;
        }

        internal override void Goto(float time)
        {
            foreach (var (tween, at) in items)
            {
                if (time >= at && !tween.done) tween.Goto(time - at);
            }
            done = time >= duration;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();
        static Runner runner;

        static DOTween()
        {
            // DOTween keeps a single runner object through scene loads. This stub makes a new
            // runner at each load while tweens still run.
            SceneManager.sceneLoaded += (scene, mode) => { if (running.Count > 0) PutRunner(); };
        }

        public static Sequence Sequence() => Add(new Sequence());

        public static Tween To(Action<float> setter, float startValue, float endValue, float duration) =>
            Add(new Tween(duration, null, () => t => setter(startValue + (endValue - startValue) * t)));

        /// <summary>No fixed pool here: any number of tweens may run.</summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) { }

        internal static T Add<T>(T tween) where T : Tween
        {
            running.Add(tween);
            PutRunner();
            return tween;
        }

        /// <summary>The tweens are driven from a behaviour in the running scene, put back after each load.</summary>
        static void PutRunner()
        {
            if (runner == null) runner = new GameObject("[DOTween]").AddComponent<Runner>();
        }

        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (Tween tween in running.ToArray())
                {
                    if (tween.createdFrame == Time.frameCount) continue;
                    tween.elapsed += Time.deltaTime;
                    tween.Goto(tween.elapsed);
                    if (tween.done) running.Remove(tween);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, duration, () => target.position, v => target.position = v, endValue);

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, duration, () => target.localScale, v => target.localScale = v, endValue);

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration) =>
            Vector(target, duration, () => target.localPosition, v => target.localPosition = v, null, endValue);

        public static Tween DOScaleX(this Transform target, float endValue, float duration) =>
            Vector(target, duration, () => target.localScale, v => target.localScale = v, endValue, null);

        public static Tween DOColor(this Graphic target, Color endValue, float duration) =>
            Colour(target, endValue, duration, true);

        public static Tween DOFade(this Graphic target, float endValue, float duration) =>
            Colour(target, new Color(0f, 0f, 0f, endValue), duration, false);

        static Tween Vector(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end) =>
            DOTween.Add(new Tween(duration, target, () =>
            {
                Vector3 from = get();
                return t => set(from + (end - from) * t);
            }));

        /// <summary>Moves one axis only: x when endX is given, y when endY is.</summary>
        static Tween Vector(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, float? endX, float? endY) =>
            DOTween.Add(new Tween(duration, target, () =>
            {
                Vector3 from = get();
                return t =>
                {
                    Vector3 v = get();
                    if (endX.HasValue) v.x = from.x + (endX.Value - from.x) * t;
                    if (endY.HasValue) v.y = from.y + (endY.Value - from.y) * t;
                    set(v);
                };
            }));

        static Tween Colour(Graphic target, Color end, float duration, bool rgb) =>
            DOTween.Add(new Tween(duration, target, () =>
            {
                Color from = target.color;
                return t => target.color = new Color(
                    rgb ? from.r + (end.r - from.r) * t : target.color.r,
                    rgb ? from.g + (end.g - from.g) * t : target.color.g,
                    rgb ? from.b + (end.b - from.b) * t : target.color.b,
                    from.a + (end.a - from.a) * t);
            }));
    }
}
