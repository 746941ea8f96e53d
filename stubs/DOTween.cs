// Stand-in for DOTween (DG.Tweening): tweens over the frames with loops, delay, ease and OnComplete, and the DOTweenAnimation component.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    /// <summary>
    /// Only two of DOTween's eases exist in this stub.
    /// </summary>
    public enum Ease { Linear, OutQuad }
    public enum LoopType { Restart, Yoyo }
    public delegate void TweenCallback();

    public class Tween
    {
        internal Object target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal Action start;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal bool started, playing = true, killed;

        public bool IsActive() => !killed;
        /// <summary>
        /// Kill takes no complete argument here, unlike DOTween's Kill(bool complete = false); it
        /// only marks the tween, and DOTween.Step drops it on the next step without applying an end
        /// value.
        /// </summary>
        public void Kill() => killed = true;
        public void Pause() => playing = false;
        public void Play() => playing = true;

        internal void Step(float dt)
        {
            if (killed || !playing) return;
            if (!Object.Alive(target)) { killed = true; return; }
            elapsed += dt;
            if (elapsed < delay) return;
            if (!started) { started = true; start?.Invoke(); }
            float t = elapsed - delay;
            if (duration <= 0 || loops >= 0 && t >= duration * Math.Max(loops, 1) - 1e-6f) { Finish(); return; }
            int loop = (int)(t / duration);
            float f = t / duration - loop;
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - f : f);
        }

        void Apply(float f)
        {
            if (!Object.Alive(target)) return;
            Engine.Safe(() => apply(Eval(ease, f)), "DOTween");
        }

        void Finish()
        {
            if (!started) { started = true; start?.Invoke(); }
            Apply(loopType == LoopType.Yoyo && Math.Max(loops, 1) % 2 == 0 ? 0 : 1);
            killed = true;
            if (onComplete != null) Engine.Safe(() => onComplete(), "Tween.OnComplete");
        }

        static float Eval(Ease e, float t) => e switch
        {
            Ease.Linear => t,
            _ => t * (2 - t),
        };
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new();

        internal static Tween To(Object target, float duration, Action start, Action<float> apply)
        {
            var t = new Tween { target = target, duration = duration, start = start, apply = apply };
            tweens.Add(t);
            return t;
        }
        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToArray()) t.Step(dt);
            tweens.RemoveAll(t => t.killed);
        }
        public static void KillAll()
        {
            foreach (var t in tweens) t.Kill();
            tweens.Clear();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static Tween DOScale(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 s = default;
            return DOTween.To(t, duration, () => s = t.localScale, f => t.localScale = Vector3.LerpUnclamped(s, endValue, f));
        }
        public static Tween DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            float s = 0;
            return DOTween.To(t, duration, () => s = t.localPosition.y,
                f => { var p = t.localPosition; p.y = s + (endValue - s) * f; t.localPosition = p; });
        }
        public static Tween DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 s = default;
            numJumps = Math.Max(numJumps, 1);
            return DOTween.To(t, duration, () => s = t.localPosition, f =>
            {
                float j = f * numJumps - (float)Math.Floor(f * numJumps);
                if (f >= 1) j = 0;
                t.localPosition = Vector3.LerpUnclamped(s, endValue, f) + new Vector3(0, jumpPower * 4 * j * (1 - j), 0);
            }).SetEase(Ease.Linear);
        }
        /// <summary>
        /// vibrato, randomness and snapping are ignored here: each frame picks a random offset in
        /// the XY plane whose radius falls linearly from strength to 0, unlike DOTween, which uses
        /// them to shape the shake.
        /// </summary>
        public static Tween DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping)
        {
            Vector3 s = default;
            return DOTween.To(t, duration, () => s = t.localPosition, f =>
            {
                float k = f >= 1 ? 0 : strength * (1 - f);
                t.localPosition = s + (Vector3)(UnityEngine.Random.insideUnitCircle * k);
            }).SetEase(Ease.Linear);
        }
        public static Tween DOFade(this SpriteRenderer r, float endValue, float duration)
        {
            float s = 0;
            return DOTween.To(r, duration, () => s = r.color.a, f => { var c = r.color; c.a = s + (endValue - s) * f; r.color = c; });
        }
        public static Tween DOFade(this Graphic g, float endValue, float duration)
        {
            float s = 0;
            return DOTween.To(g, duration, () => s = g.color.a, f => { var c = g.color; c.a = s + (endValue - s) * f; g.color = c; });
        }
        public static Tween DOColor(this Graphic g, Color endValue, float duration)
        {
            Color s = default;
            return DOTween.To(g, duration, () => s = g.color, f => g.color = Color.LerpUnclamped(s, endValue, f));
        }
    }

    // The tween that its scene set up in the inspector: made when the component wakes, played if autoPlay.
    public class DOTweenAnimation : MonoBehaviour
    {
        public Core.DOTweenAnimationType animationType;
        public float duration = 1;
        public int loops = 1;
        public LoopType loopType;
        public Vector3 endValueV3;
        public bool autoPlay = true;
        [NonSerialized] public Tween tween;

        internal override void EngineEvent(string message)
        {
            if (message == "Awake") { CreateTween(); if (!autoPlay) tween.Pause(); }
        }

        /// <summary>
        /// Always a DOScale to endValueV3 with the set loops, whatever animationType holds;
        /// DOTween's DOTweenAnimation also makes moves, fades, colours and more, with ease and
        /// delay taken from the inspector.
        /// </summary>
        public void CreateTween() => tween = transform.DOScale(endValueV3, duration).SetLoops(loops, loopType);

        public void DOPlay() { if (tween == null || !tween.IsActive()) CreateTween(); tween.Play(); }
        public void DOPlayForward() => DOPlay();
    }
}

namespace DG.Tweening.Core
{
    public enum DOTweenAnimationType { Scale }
}
