// Stand-in for DOTween (DG.Tweening): tweens that move a value from where it is when they start to
// their end value over frames, sequences, loops, OnComplete, links and Kill. Not DOTween; every ease is linear.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear }

    public abstract class Tween
    {
        internal int loops = 1, loopsDone;
        internal TweenCallback onComplete;
        internal GameObject link;

        /// <summary>Moves on by dt; true once every loop is done and OnComplete has been called.</summary>
        internal abstract bool Advance(float dt);
        internal abstract void Rewind();

        protected bool LoopDone()
        {
            loopsDone++;
            if (loops >= 0 && loopsDone >= loops)
            {
                try { onComplete?.Invoke(); }
                catch (Exception e) { Debug.Log("Exception in OnComplete: " + e); }
                return true;
            }
            Rewind();
            return false;
        }
    }

    public class Tweener : Tween
    {
        internal float duration, elapsed;
        internal bool begun;
        internal Action begin;
        internal Action<float> apply;

        internal override bool Advance(float dt)
        {
            if (!begun) { begun = true; begin(); }
            elapsed += dt;
            apply(Math.Min(elapsed / duration, 1));
            return elapsed >= duration && LoopDone();
        }

        internal override void Rewind() => elapsed = 0;
    }

    public class Sequence : Tween
    {
        readonly List<Tween> steps = new List<Tween>();
        int current;

        /// <summary>The tween plays after the ones appended before it.</summary>
        public Sequence Append(Tween tween)
        {
            DOTween.running.Remove(tween);
            steps.Add(tween);
            return this;
        }

        internal override bool Advance(float dt)
        {
            // At most one step advances per frame, and time past a step's end is dropped: with
            // 0.02 s frames, two 0.05 s steps take 3 frames each, 0.12 s, where DOTween carries
            // leftover time into the next step and ends at 0.1 s.
            if (current < steps.Count && steps[current].Advance(dt)) current++;
            return current >= steps.Count && LoopDone();
        }

        internal override void Rewind()
        {
            current = 0;
            foreach (var step in steps) { step.loopsDone = 0; step.Rewind(); }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T tween) where T : Tween
        {
            running.Add(tween);
            return tween;
        }

        /// <summary>Run by the player loop once a frame.</summary>
        internal static void Update(float dt)
        {
            foreach (var tween in running.ToList())
                if (tween.link?.destroyed == true || tween.Advance(dt)) running.Remove(tween);
        }

        public static void KillAll() => running.Clear();

        internal static Tweener To<T>(Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            T start = default;
            return Add(new Tweener { duration = duration, begin = () => start = get(), apply = k => set(lerp(start, end, k)) });
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>-1 loops for ever.</summary>
        public static T SetLoops<T>(this T tween, int loops) where T : Tween { tween.loops = loops; return tween; }
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween => tween;
        /// <summary>The tween is killed once the object is destroyed.</summary>
        public static T SetLink<T>(this T tween, GameObject g) where T : Tween { tween.link = g; return tween; }
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween { tween.onComplete = action; return tween; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween tween) => DOTween.running.Remove(tween);
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float t) => a + (b - a) * t;

        public static Tweener DOMove(this Transform t, Vector3 end, float duration) =>
            DOTween.To(() => t.position, v => t.position = v, end, duration, Vector3.Lerp);

        public static Tweener DOMoveY(this Transform t, float end, float duration) =>
            DOTween.To(() => t.position.y, v => t.position = new Vector3(t.position.x, v, t.position.z), end, duration, Lerp);

        public static Tweener DOScale(this Transform t, Vector3 end, float duration) =>
            DOTween.To(() => t.localScale, v => t.localScale = v, end, duration, Vector3.Lerp);

        public static Tweener DOScale(this Transform t, float end, float duration) => t.DOScale(new Vector3(end, end, end), duration);

        public static Tweener DORotate(this Transform t, Vector3 end, float duration) =>
            DOTween.To(() => t.eulerAngles, v => t.eulerAngles = v, end, duration, Vector3.Lerp);

        /// <summary>Rotations have no hierarchy here, so local and world angles are one.</summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration) => t.DORotate(end, duration);

        public static Tweener DOColor(this Material m, Color end, float duration) =>
            DOTween.To(() => m.color, v => m.color = v, end, duration, Color.Lerp);

        public static Tweener DOColor(this Image image, Color end, float duration) =>
            DOTween.To(() => image.color, v => image.color = v, end, duration, Color.Lerp);

        public static Tweener DOFieldOfView(this Camera camera, float end, float duration) =>
            DOTween.To(() => camera.fieldOfView, v => camera.fieldOfView = v, end, duration, Lerp);
    }
}
