// Stand-in for DOTween (DG.Tweening): control (TweenExtensions) and settings/Sequence building (TweenSettingsExtensions).
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Extension methods that play, pause, kill, complete, restart and rewind tweens, read their
    /// timing and state, and wait on them in coroutines. They also set tween options, where loops,
    /// delay, relative and From take effect only before startup, and build Sequences by placing
    /// tweens, intervals and callbacks at times.
    /// </summary>
    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t == null || !t.active || t.isSequenced) return t;
            if (!t.isPlaying && !t.isComplete)
            {
                t.isPlaying = true;
                if (t.startupDone && t.elapsed >= t.delay) TweenManager.Fire(t.onPlay);
                else t.playFired = false;
            }
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t == null || !t.active || t.isSequenced) return t;
            if (t.isPlaying)
            {
                t.isPlaying = false;
                TweenManager.Fire(t.onPause);
            }
            return t;
        }

        public static void TogglePause(this Tween t)
        {
            if (t == null) return;
            if (t.isPlaying) t.Pause();
            else t.Play();
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null) t.Kill(complete);
        }

        public static void Complete(this Tween t)
        {
            if (t != null && !t.isSequenced) t.CompleteNow();
        }

        public static void Complete(this Tween t, bool withCallbacks)
        {
            // The withCallbacks argument is ignored, so this acts exactly like Complete(). In
            // DOTween it decides whether a Sequence's internal callbacks fire while it jumps to
            // the end.
            if (t != null && !t.isSequenced) t.CompleteNow();
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (t == null || !t.active || t.isSequenced) return;
            if (changeDelayTo >= 0f) t.delay = changeDelayTo;
            t.RewindNow(includeDelay);
            t.isPlaying = true;
        }

        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.active || t.isSequenced) return;
            t.RewindNow(includeDelay);
            t.isPlaying = false;
        }

        /// <summary>Duration without the delay; infinity for infinite loops when loops are included.</summary>
        public static float Duration(this Tween t, bool includeLoops = true)
        {
            if (t == null) return 0f;
            if (!includeLoops) return t.duration;
            return t.loops < 0 ? float.PositiveInfinity : t.duration * t.loops;
        }

        public static float Elapsed(this Tween t, bool includeLoops = true)
        {
            if (t == null) return 0f;
            float e = t.elapsed - t.delay;
            if (e < 0f) e = 0f;
            if (!includeLoops && t.duration > 0f) e -= t.duration * (int)(e / t.duration);
            return e;
        }

        public static float ElapsedPercentage(this Tween t, bool includeLoops = true)
        {
            float d = t.Duration(includeLoops);
            return d > 0f && !float.IsInfinity(d) ? t.Elapsed(includeLoops) / d : 0f;
        }

        public static int CompletedLoops(this Tween t) { return t == null ? 0 : t.completedLoops; }
        public static float Delay(this Tween t) { return t == null ? 0f : t.delay; }
        public static int Loops(this Tween t) { return t == null ? 0 : t.loops; }
        public static bool IsActive(this Tween t) { return t != null && t.active; }
        public static bool IsComplete(this Tween t) { return t != null && t.isComplete; }
        public static bool IsPlaying(this Tween t) { return t != null && t.active && t.isPlaying; }
        public static bool IsInitialized(this Tween t) { return t != null && t.startupDone; }

        /// <summary>For coroutines: waits until the tween completes or is killed.</summary>
        public static CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return new TweenWait(t, false);
        }

        /// <summary>For coroutines: waits until the tween is killed.</summary>
        public static CustomYieldInstruction WaitForKill(this Tween t)
        {
            return new TweenWait(t, true);
        }

        private sealed class TweenWait : CustomYieldInstruction
        {
            private readonly Tween tween;
            private readonly bool untilKilled;

            public TweenWait(Tween tween, bool untilKilled)
            {
                this.tween = tween;
                this.untilKilled = untilKilled;
            }

            public override bool keepWaiting
            {
                get { return tween != null && tween.active && (untilKilled || !tween.isComplete); }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            if (t != null && !t.isSequenced) t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            if (t != null) t.id = id;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t != null) t.target = target;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t == null || t.startupDone) return t;
            t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || t.startupDone) return t;
            t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.easeType = ease;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            if (t == null) return t;
            t.easeType = ease;
            t.easeOvershootOrAmplitude = overshoot;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            if (t == null) return t;
            t.easeType = ease;
            t.easeOvershootOrAmplitude = amplitude;
            t.easePeriod = period;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null) t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween
        {
            // The updateType argument is ignored, and only the independent-update flag is stored.
            // In DOTween it picks which Unity loop drives the tween: Normal, Late, Fixed or
            // Manual.
            if (t != null) t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t == null || t.startupDone) return t;
            t.delay = delay < 0f ? 0f : delay;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            if (t == null || t.startupDone) return t;
            t.isRelative = isRelative;
            return t;
        }

        /// <summary>Plays from the given value back to the current one; the target jumps to the given value at once.</summary>
        public static T From<T>(this T t) where T : Tweener
        {
            if (t != null && !t.startupDone) t.SetFrom(false);
            return t;
        }

        public static T From<T>(this T t, bool isRelative) where T : Tweener
        {
            if (t != null && !t.startupDone) t.SetFrom(isRelative);
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStart = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onPlay = action; return t; }
        public static T OnPause<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onPause = action; return t; }
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onRewind = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onKill = action; return t; }

        // ---- Sequence building ----

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null) s.AddTween(s.duration, t);
            return s;
        }

        public static Sequence Prepend(this Sequence s, Tween t)
        {
            if (s == null || t == null) return s;
            s.ShiftAll(t.FullDuration);
            s.AddTween(0f, t);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            if (s != null) s.AddTween(s.LastInsertAt, t);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s != null) s.AddTween(atPosition < 0f ? 0f : atPosition, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null) s.AddInterval(s.duration, interval < 0f ? 0f : interval);
            return s;
        }

        public static Sequence PrependInterval(this Sequence s, float interval)
        {
            if (s == null) return s;
            s.ShiftAll(interval < 0f ? 0f : interval);
            s.AddInterval(0f, 0f);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null) s.AddCallback(s.duration, callback);
            return s;
        }

        public static Sequence PrependCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null) s.AddCallback(0f, callback);
            return s;
        }

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            if (s != null) s.AddCallback(atPosition < 0f ? 0f : atPosition, callback);
            return s;
        }
    }
}
