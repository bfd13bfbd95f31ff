// Stand-in for DOTween (DG.Tweening) and DOTween Pro's DOTweenAnimation component. Tweens advance once
// a frame through the engine's own frame, interpolate linearly from the value at their first update,
// and are dropped when their target is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();

    public class Tweener
    {
        private readonly UnityEngine.Object target;
        private readonly Func<Vector3> getter;
        private readonly Action<Vector3> setter;
        private readonly float duration;
        /// <summary>
        /// Tweens here move linearly unless evaluate is replaced, whereas DOTween itself eases with
        /// Ease.OutQuad by default.
        /// </summary>
        internal Func<Vector3, Vector3, float, Vector3> evaluate = Vector3.LerpUnclamped;
        internal Vector3 from;
        internal Vector3 to;
        internal bool started;
        internal float elapsed;
        internal bool backwards;
        internal bool complete;
        private bool paused;
        private bool killed;
        private int loops = 1;
        private LoopType loopType;
        private TweenCallback onComplete;

        internal Tweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 to, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.to = to;
            this.duration = duration;
            TweenEngine.Add(this);
        }

        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }

        public void Pause() { paused = true; }

        public void Play() { paused = false; TweenEngine.Add(this); }

        public void Kill() { killed = true; }

        /// <summary>Advances the tween; false once it is finished, killed or its target destroyed.</summary>
        internal bool Step(float deltaTime)
        {
            if (killed || !target)
            {
                return false;
            }
            if (!started)
            {
                started = true;
                from = getter();
            }
            if (paused)
            {
                return false;
            }
            elapsed += backwards ? -deltaTime : deltaTime;
            // Only an infinite (negative) loop count is looped here, and a finite count above one
            // plays just once, whereas DOTween repeats the tween that many times.
            if (loops < 0)
            {
                int round = (int)(elapsed / duration);
                float t = elapsed / duration - round;
                setter(evaluate(from, to, loopType == LoopType.Yoyo && round % 2 == 1 ? 1 - t : t));
                return true;
            }
            if (backwards && elapsed <= 0)
            {
                elapsed = 0;
                setter(evaluate(from, to, 0));
                return false;
            }
            if (!backwards && elapsed >= duration)
            {
                elapsed = duration;
                setter(evaluate(from, to, 1));
                complete = true;
                onComplete?.Invoke();
                return false;
            }
            setter(evaluate(from, to, elapsed / duration));
            return true;
        }
    }

    internal static class TweenEngine
    {
        private static readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener tween)
        {
            if (!tweens.Contains(tween))
            {
                tweens.Add(tween);
            }
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (!tween.Step(deltaTime))
                {
                    tweens.Remove(tween);
                }
            }
        }

        internal static void Reset() { tweens.Clear(); }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return new Tweener(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return new Tweener(t, () => new Vector3(t.localPosition.x, 0, 0),
                v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), new Vector3(endValue, 0, 0), duration);
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return new Tweener(t, () => new Vector3(t.localPosition.y, 0, 0),
                v => t.localPosition = new Vector3(t.localPosition.x, v.x, t.localPosition.z), new Vector3(endValue, 0, 0), duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return new Tweener(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        }

        /// <summary>Shakes the scale around where it began, dying out, and ends at that scale.</summary>
        public static Tweener DOShakeScale(this Transform t, float duration, float strength, int vibrato, float randomness)
        {
            var tween = new Tweener(t, () => t.localScale, v => t.localScale = v, Vector3.one, duration);
            // This shake is a fixed, dying sine added equally to all three axes, and randomness is
            // ignored, whereas DOTween shakes in random directions varied by randomness.
            tween.evaluate = (start, end, p) => start + Vector3.one * (strength * (1 - p) * (float)Math.Sin(p * vibrato * Math.PI));
            return tween;
        }

        public static Tweener DOFade(this Image image, float endValue, float duration)
        {
            return new Tweener(image, () => new Vector3(image.color.a, 0, 0),
                v => image.color = new Color(image.color.r, image.color.g, image.color.b, v.x), new Vector3(endValue, 0, 0), duration);
        }
    }

    /// <summary>
    /// DOTween Pro's component: moves its object from where it stood when first played to the local
    /// position endValueV3; onComplete runs each time it completes forward.
    /// </summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public string id;
        public float duration = 1f;
        public Vector3 endValueV3;
        public bool autoPlay;
        public UnityEvent onComplete = new UnityEvent();
        [NonSerialized] private Tweener tween;

        private void Start()
        {
            if (autoPlay)
            {
                DOPlay();
            }
        }

        private Tweener Tween()
        {
            if (tween == null)
            {
                tween = transform.DOLocalMove(endValueV3, duration).OnComplete(onComplete.Invoke);
                tween.started = true;
                tween.from = transform.localPosition;
                tween.Pause();
            }
            return tween;
        }

        public void DOPlay()
        {
            Tweener t = Tween();
            if (!t.complete)
            {
                t.backwards = false;
                t.Play();
            }
        }

        public void DOPlayBackwards()
        {
            Tweener t = Tween();
            t.backwards = true;
            t.complete = false;
            t.Play();
        }

        public void DORestartById(string id)
        {
            if (this.id != id)
            {
                return;
            }
            Tweener t = Tween();
            t.elapsed = 0;
            t.backwards = false;
            t.complete = false;
            transform.localPosition = t.from;
            t.Play();
        }
    }
}
