// Stand-in for DOTween (DG.Tweening): a small working tween engine with only the members the
// game's scripts call. Tweens are driven every frame by a MonoBehaviour it keeps alive, on scaled
// time unless DOTween.defaultTimeScaleIndependent was true when they were made, and stop when
// their object is destroyed. Written from its callers, not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InBack, OutBack }
    public enum LoopType { Restart, Yoyo }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    public enum ScrambleMode { None, All, Uppercase, Lowercase, Numerals, Custom }

    public static class DOTween
    {
        public static bool defaultTimeScaleIndependent;
        static readonly List<Tweener> tweens = new List<Tweener>();
        static TweenRunner runner;

        public static void Init() { Runner(); }

        static void Runner()
        {
            if (runner) return;
            GameObject go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<TweenRunner>();
        }

        internal static Tweener Add(UnityEngine.Object target, float duration, Action<float> apply)
        {
            Runner();
            Tweener t = new Tweener(target, duration, defaultTimeScaleIndependent, apply);
            tweens.Add(t);
            return t;
        }

        internal static void Step()
        {
            foreach (Tweener t in tweens.ToArray())
                if (!t.target || t.Step(t.independent ? Time.unscaledDeltaTime : Time.deltaTime)) tweens.Remove(t);
        }

        internal static int SetPaused(UnityEngine.Object target, bool paused)
        {
            int n = 0;
            foreach (Tweener t in tweens)
                if (t.target == target && t.paused != paused) { t.paused = paused; n++; }
            return n;
        }

        class TweenRunner : MonoBehaviour
        {
            void Update() { Step(); }
        }
    }

    public class Tweener
    {
        internal readonly UnityEngine.Object target;
        internal readonly bool independent;
        internal bool paused, lookAt;
        readonly float duration;
        readonly Action<float> apply;
        float elapsed;
        int loops = 1, loopsDone;
        LoopType loopType;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete;

        internal Tweener(UnityEngine.Object target, float duration, bool independent, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.independent = independent;
            this.apply = apply;
        }

        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tweener SetEase(Ease e) { ease = e == Ease.Unset ? Ease.OutQuad : e; return this; }
        // -1 loops for ever.
        public Tweener SetLoops(int loops, LoopType loopType = LoopType.Restart) { this.loops = loops; this.loopType = loopType; return this; }
        // Turns the object along its path.
        public Tweener SetLookAt(float lookAhead) { lookAt = true; return this; }

        // True once finished.
        internal bool Step(float dt)
        {
            if (paused) return false;
            elapsed += dt;
            while (elapsed >= duration)
            {
                loopsDone++;
                if (loops >= 0 && loopsDone >= loops)
                {
                    apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1);
                    onComplete?.Invoke();
                    return true;
                }
                elapsed = duration > 0 ? elapsed - duration : 0;
                if (duration <= 0) break;
            }
            float t = duration > 0 ? elapsed / duration : 1;
            if (loopType == LoopType.Yoyo && loopsDone % 2 == 1) t = 1 - t;
            apply(Evaluate(ease, t));
            return false;
        }

        static float Evaluate(Ease e, float t)
        {
            const float c1 = 1.70158f, c3 = c1 + 1;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (-2 * t + 2) * (-2 * t + 2) / 2;
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.OutBack: return 1 + c3 * (t - 1) * (t - 1) * (t - 1) + c1 * (t - 1) * (t - 1);
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return DOTween.Add(target, duration, p => target.position = Vector3.LerpUnclamped(start, endValue, p));
        }

        // Through the points in order at even speed, starting where the object stands.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // In this stub pathType, pathMode, resolution and gizmoColor are ignored, and the path
            // is always straight segments between the points, unlike DOTween, where CatmullRom
            // curves through them.
            List<Vector3> points = new List<Vector3> { target.position };
            points.AddRange(path);
            float[] lengths = new float[points.Count];
            for (int i = 1; i < points.Count; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
            Tweener tween = null;
            tween = DOTween.Add(target, duration, p =>
            {
                float d = p * lengths[lengths.Length - 1];
                int i = 1;
                while (i < points.Count - 1 && lengths[i] < d) i++;
                float seg = lengths[i] - lengths[i - 1];
                target.position = Vector3.LerpUnclamped(points[i - 1], points[i], seg > 0 ? (d - lengths[i - 1]) / seg : 1);
                Vector3 dir = points[i] - points[i - 1];
                // The lookAhead argument is ignored here, and only the z angle turns, to the
                // current segment's direction, unlike DOTween, which aims the object at a point
                // ahead on the path.
                if (tween.lookAt && seg > 0) target.rotation = Quaternion.Euler(0, 0, (float)(Math.Atan2(dir.y, dir.x) * 180 / Math.PI));
            });
            return tween;
        }

        // Shakes the scale, back to the first scale at the end.
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            Vector3 start = target.localScale;
            return DOTween.Add(target, duration, p =>
            {
                // vibrato and randomness are ignored here, and the offset is redrawn every frame,
                // so how fast it shakes follows the frame rate, unlike DOTween, where vibrato sets
                // it.
                float s = p >= 1 ? 0 : UnityEngine.Random.Range(-strength, strength) * (fadeOut ? 1 - p : 1);
                target.localScale = start + new Vector3(s, s, 0);
            });
        }

        // Reveals the end text left to right; the rest shows random characters of the scramble mode.
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            string chars = scrambleMode == ScrambleMode.Numerals ? "0123456789" : scrambleMode == ScrambleMode.Custom ? scrambleChars : scrambleMode == ScrambleMode.None ? "" : "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            return DOTween.Add(target, duration, p =>
            {
                // richTextEnabled is ignored here, so tags are revealed one character at a time,
                // unlike DOTween, which keeps rich text tags whole.
                int shown = p >= 1 ? endValue.Length : (int)(p * endValue.Length);
                char[] rest = new char[chars.Length == 0 ? 0 : endValue.Length - shown];
                for (int i = 0; i < rest.Length; i++) rest[i] = chars[UnityEngine.Random.Range(0, chars.Length)];
                target.text = endValue.Substring(0, shown) + new string(rest);
            });
        }

        public static int DOPause(this Component target) { return DOTween.SetPaused(target, true); }
        public static int DOPlay(this Component target) { return DOTween.SetPaused(target, false); }
    }
}
