// Stand-in for DOTween (a tween library not served by this machine's registry): a small working
// tween engine, stepped by the engine stand-in's frame, with only the calls the game makes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening.Core { }

namespace DG.Tweening
{
    public enum Ease { OutQuad, Linear, InCubic }

    public enum LoopType { Restart }

    public abstract class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, started;
        internal int loops = 1;

        internal abstract void Begin();
        internal abstract void Apply(float t);

        internal float Ease01(float t) => ease == Ease.Linear ? t : ease == Ease.InCubic ? t * t * t : t * (2 - t);

        /// <summary>Moves the tween to time <paramref name="at"/>; true once it has ended.</summary>
        internal bool Goto(float at)
        {
            if (!started) { started = true; Begin(); }
            elapsed = at;
            bool done = loops >= 0 && at >= duration * Math.Max(loops, 1);
            Apply(done || duration <= 0 ? 1 : Ease01(at % duration / duration));
            return done;
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<Action<float>> begin;
        private Action<float> apply;

        internal Tweener(object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            DOTween.tweens.Add(this);
        }

        internal override void Begin() => apply = begin();
        internal override void Apply(float t) => apply(t);
    }

    public class Sequence : Tween
    {
        private readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        private float lastStart;

        internal Sequence() { ease = Ease.Linear; DOTween.tweens.Add(this); }

        public Sequence Append(Tween t) => Insert(duration, t);
        public Sequence Join(Tween t) => Insert(lastStart, t);

        private Sequence Insert(float at, Tween t)
        {
            DOTween.tweens.Remove(t);
            items.Add((at, t));
            lastStart = at;
            duration = Math.Max(duration, at + t.duration);
            return this;
        }

        internal override void Begin() { }

        internal override void Apply(float t)
        {
            foreach (var item in items)
                item.tween.Goto(Math.Max(0, Math.Min(t * duration - item.at, item.tween.duration)));
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        /// <summary>Advances every running tween by one frame of scaled or unscaled time.</summary>
        internal static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in tweens.ToList())
                if (t.Goto(t.elapsed + (t.unscaled ? unscaledDeltaTime : deltaTime))) tweens.Remove(t);
        }

        internal static int Kill(object target) => tweens.RemoveAll(t => t.target == target);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOAnchorPos(this RectTransform rt, Vector2 to, float duration, bool snapping = false) =>
            new Tweener(rt, duration, () => { Vector2 from = rt.anchoredPosition; return t => rt.anchoredPosition = Vector2.Lerp(from, to, t); });

        public static Tweener DOAnchorPos3D(this RectTransform rt, Vector3 to, float duration, bool snapping = false) =>
            new Tweener(rt, duration, () => { Vector3 from = rt.anchoredPosition3D; return t => rt.anchoredPosition3D = Vector3.Lerp(from, to, t); });

        public static Tweener DOScale(this Transform tf, Vector3 to, float duration) =>
            new Tweener(tf, duration, () => { Vector3 from = tf.localScale; return t => tf.localScale = Vector3.Lerp(from, to, t); });

        public static Tweener DOMove(this Transform tf, Vector3 to, float duration, bool snapping = false) =>
            new Tweener(tf, duration, () => { Vector3 from = tf.position; return t => tf.position = Vector3.Lerp(from, to, t); });

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target);
    }
}
