// Stand-in for DOTween (DG.Tweening): the DOTween static API and the update loop on UnityEngine.Engine.FrameTick.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>
        /// This is a fixed text in the stub, not the library's version number.
        /// </summary>
        public static readonly string Version = "stand-in";
        public static bool useSafeMode = true;
        public static LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly;
        public static float timeScale = 1f;
        public static bool defaultAutoKill = true;
        public static bool defaultRecyclable;
        public static bool defaultTimeScaleIndependent;
        public static Ease defaultEaseType = Ease.OutQuad;
        public static float defaultEaseOvershootOrAmplitude = 1.70158f;
        public static float defaultEasePeriod;
        public static LoopType defaultLoopType = LoopType.Restart;
        public static UpdateType defaultUpdateType = UpdateType.Normal;

        private sealed class InitSettings : IDOTweenInit
        {
            /// <summary>
            /// Both capacities are ignored in this stub; DOTween uses them to size its tweener and
            /// sequence storage.
            /// </summary>
            public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity) { return this; }
        }

        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            if (recycleAllByDefault.HasValue) defaultRecyclable = recycleAllByDefault.Value;
            if (useSafeMode.HasValue) DOTween.useSafeMode = useSafeMode.Value;
            if (logBehaviour.HasValue) DOTween.logBehaviour = logBehaviour.Value;
            TweenManager.Hook();
            return new InitSettings();
        }

        /// <summary>
        /// This method does nothing in the stub, whereas DOTween sets how many tweeners and
        /// sequences it holds before growing.
        /// </summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) { }

        // ---- creation ----

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return TweenManager.Register(new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, new FloatPlugin()));
        }

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return TweenManager.Register(new TweenerCore<int, int, NoOptions>(getter, setter, endValue, duration, new IntPlugin()));
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return TweenManager.Register(new TweenerCore<Vector2, Vector2, VectorOptions>(getter, setter, endValue, duration, new Vector2Plugin()));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return TweenManager.Register(new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, new Vector3Plugin()));
        }

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return TweenManager.Register(new TweenerCore<Color, Color, ColorOptions>(getter, setter, endValue, duration, new ColorPlugin()));
        }

        public static Sequence Sequence()
        {
            return TweenManager.Register(new Sequence());
        }

        // ---- control by target or id ----

        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in TweenManager.Matching(targetOrId)) { t.Kill(complete); n++; }
            return n;
        }

        public static int KillAll(bool complete = false)
        {
            int n = 0;
            foreach (var t in TweenManager.Matching(null)) { t.Kill(complete); n++; }
            return n;
        }

        public static int Complete(object targetOrId, bool withCallbacks = false)
        {
            int n = 0;
            foreach (var t in TweenManager.Matching(targetOrId)) { if (t.loops >= 0) { t.CompleteNow(); n++; } }
            return n;
        }

        public static int CompleteAll(bool withCallbacks = false)
        {
            return Complete(null, withCallbacks);
        }

        public static int Pause(object targetOrId)
        {
            int n = 0;
            foreach (var t in TweenManager.Matching(targetOrId)) { if (t.isPlaying) { t.Pause(); n++; } }
            return n;
        }

        public static int PauseAll() { return Pause(null); }

        public static int Play(object targetOrId)
        {
            int n = 0;
            foreach (var t in TweenManager.Matching(targetOrId)) { if (!t.isPlaying && !t.isComplete) { t.Play(); n++; } }
            return n;
        }

        public static int PlayAll() { return Play(null); }

        public static int Restart(object targetOrId, bool includeDelay = true)
        {
            int n = 0;
            foreach (var t in TweenManager.Matching(targetOrId)) { t.Restart(includeDelay); n++; }
            return n;
        }

        public static int Rewind(object targetOrId, bool includeDelay = true)
        {
            int n = 0;
            foreach (var t in TweenManager.Matching(targetOrId)) { t.Rewind(includeDelay); n++; }
            return n;
        }

        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            foreach (var t in TweenManager.Matching(targetOrId))
                if (!alsoCheckIfIsPlaying || t.isPlaying) return true;
            return false;
        }

        public static int TotalPlayingTweens()
        {
            int n = 0;
            foreach (var t in TweenManager.Matching(null)) if (t.isPlaying) n++;
            return n;
        }

        /// <summary>Kills every tween at once, without callbacks (tests call this between runs).</summary>
        public static void Clear(bool destroy = false)
        {
            // The destroy argument is ignored in this stub; in DOTween, passing true also destroys
            // DOTween's GameObject and resets its initialization and settings.
            TweenManager.Clear();
        }
    }

    /// <summary>Keeps the top-level tweens and advances them once per engine frame.</summary>
    internal static class TweenManager
    {
        private static readonly List<Tween> Tweens = new List<Tween>();
        private static bool hooked;
        private static int lastFrame;

        internal static void Hook()
        {
            if (hooked) return;
            hooked = true;
            Engine.FrameTick += Tick;
        }

        internal static T Register<T>(T t) where T : Tween
        {
            Hook();
            Tweens.Add(t);
            return t;
        }

        internal static List<Tween> Matching(object targetOrId)
        {
            var list = new List<Tween>();
            foreach (var t in Tweens)
            {
                if (!t.active || t.isSequenced) continue;
                if (targetOrId == null || Same(t.target, targetOrId) || Same(t.id, targetOrId)) list.Add(t);
            }
            return list;
        }

        private static bool Same(object a, object b)
        {
            if (a == null) return false;
            return ReferenceEquals(a, b) || (!(a is UnityEngine.Object) && a.Equals(b));
        }

        internal static void Clear()
        {
            foreach (var t in Tweens.ToArray()) t.KillQuietly();
            Tweens.Clear();
        }

        private static void Tick()
        {
            int frame = Time.frameCount;
            if (frame <= lastFrame) Clear(); // the engine was reset: old tweens belong to a world that is gone
            lastFrame = frame;

            float dt = Time.deltaTime * DOTween.timeScale;
            float udt = Time.unscaledDeltaTime * DOTween.timeScale;
            foreach (var t in Tweens.ToArray())
            {
                if (!t.active || t.isSequenced) continue;
                // In this stub a tween whose target is gone is killed on every tick, whatever
                // useSafeMode says; in DOTween this check is part of safe mode.
                if (t.TargetGone) { t.KillQuietly(); continue; }
                if (!t.isPlaying) continue;
                t.Advance((t.isIndependentUpdate ? udt : dt) * t.timeScale);
            }
            Tweens.RemoveAll(t => !t.active || t.isSequenced);
        }

        /// <summary>Runs a tween callback; in safe mode an exception is logged and the tweens go on.</summary>
        internal static void Fire(TweenCallback cb)
        {
            if (cb == null) return;
            if (!DOTween.useSafeMode) { cb(); return; }
            try
            {
                cb();
            }
            catch (Exception e)
            {
                Debug.LogError("DOTween: a tween callback threw " + e);
            }
        }

        internal static void Warn(string message)
        {
            // Warnings show only at Verbose in this stub, whereas DOTween's Default log behaviour
            // shows them as well.
            if (DOTween.logBehaviour == LogBehaviour.Verbose) Debug.LogWarning("DOTween: " + message);
        }
    }
}
