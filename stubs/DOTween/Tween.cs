// Stand-in for DOTween (DG.Tweening): Tween, Tweener, TweenerCore and Sequence, driven by the engine's frame clock.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    /// <summary>
    /// A tween's clock: <see cref="elapsed"/> counts from its creation (delay included); each frame the
    /// manager moves it forward and the tween sets its value and fires its callbacks for the new time.
    /// </summary>
    public abstract class Tween
    {
        public float timeScale = 1f;
        public bool isBackwards;
        public object id;
        public object target;
        public TweenCallback onPlay, onPause, onRewind, onUpdate, onStepComplete, onComplete, onKill;
        internal TweenCallback onStart;

        public bool active { get; internal set; }
        public bool isRelative { get; internal set; }

        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = DOTween.defaultLoopType;
        internal Ease easeType = DOTween.defaultEaseType;
        internal float easeOvershootOrAmplitude = DOTween.defaultEaseOvershootOrAmplitude;
        internal float easePeriod = DOTween.defaultEasePeriod;
        internal bool autoKill = DOTween.defaultAutoKill;
        internal bool isIndependentUpdate = DOTween.defaultTimeScaleIndependent;
        internal bool isSequenced;
        internal bool isPlaying;
        internal bool isComplete;
        internal bool startupDone;
        internal bool startFired;
        internal bool playFired;
        internal float elapsed;
        internal int completedLoops;

        internal Tween()
        {
            active = true;
            isPlaying = true;
        }

        /// <summary>Loops as the clock uses them: an infinite loop inside a Sequence counts as one loop.</summary>
        internal int EffectiveLoops { get { return isSequenced && loops < 0 ? 1 : loops; } }

        /// <summary>Delay plus all loops; infinity for infinite loops.</summary>
        internal float FullDuration
        {
            get
            {
                int l = EffectiveLoops;
                return l < 0 ? float.PositiveInfinity : delay + duration * l;
            }
        }

        /// <summary>True when the tween's target is a destroyed engine object.</summary>
        internal bool TargetGone
        {
            get
            {
                var o = target as UnityEngine.Object;
                return !ReferenceEquals(o, null) && o == null;
            }
        }

        /// <summary>Prepares the tween when it first starts (after its delay); false if it cannot run.</summary>
        internal virtual bool Startup() { return true; }

        /// <summary>Puts the tween at the given position of the given loop.</summary>
        internal abstract void ApplyAt(int loopIndex, float position, bool fireCallbacks);

        /// <summary>Runs one frame of a top-level tween.</summary>
        internal void Advance(float dt)
        {
            if (!active || !isPlaying) return;
            GotoElapsed(elapsed + dt, true);
            if (active && isComplete)
            {
                isPlaying = false;
                if (autoKill) Kill(false);
            }
        }

        /// <summary>Moves the clock to <paramref name="e"/> (delay included), firing callbacks on the way when asked.</summary>
        internal void GotoElapsed(float e, bool fireCallbacks)
        {
            if (e < 0f) e = 0f;
            int l = EffectiveLoops;
            float full = FullDuration;
            if (e > full) e = full;
            float prev = elapsed;
            elapsed = e;

            if (e < delay)
            {
                if (startupDone && e < prev) ApplyAt(0, 0f, false);
                isComplete = false;
                completedLoops = 0;
                return;
            }

            if (!startupDone)
            {
                if (!Startup()) { KillQuietly(); return; }
                startupDone = true;
            }
            if (!startFired)
            {
                startFired = true;
                if (fireCallbacks) TweenManager.Fire(onStart);
            }
            if (!playFired)
            {
                playFired = true;
                if (fireCallbacks) TweenManager.Fire(onPlay);
            }
            if (!active) return;

            float t = e - delay;
            bool done = l >= 0 && e >= full;
            int loopIndex;
            float pos;
            if (done)
            {
                loopIndex = l > 0 ? l - 1 : 0;
                pos = duration;
            }
            else if (duration > 0f)
            {
                loopIndex = (int)(t / duration);
                pos = t - loopIndex * duration;
            }
            else
            {
                loopIndex = 0;
                pos = 0f;
            }

            int prevCompleted = completedLoops;
            completedLoops = done ? l : loopIndex;
            ApplyAt(loopIndex, pos, fireCallbacks);
            if (!active) return;

            if (fireCallbacks)
            {
                TweenManager.Fire(onUpdate);
                for (int i = prevCompleted; i < completedLoops && active && i < prevCompleted + 1000; i++)
                    TweenManager.Fire(onStepComplete);
            }
            if (done)
            {
                if (!isComplete)
                {
                    isComplete = true;
                    if (fireCallbacks && active) TweenManager.Fire(onComplete);
                }
            }
            else
            {
                isComplete = false;
            }
        }

        internal void Kill(bool complete)
        {
            if (!active) return;
            if (isSequenced) return; // a nested tween is controlled by its Sequence
            if (complete) CompleteNow();
            if (!active) return;
            active = false;
            isPlaying = false;
            TweenManager.Fire(onKill);
            OnKilled();
        }

        /// <summary>Stops the tween without any callback (its target was destroyed, or the engine was reset).</summary>
        internal void KillQuietly()
        {
            if (!active) return;
            active = false;
            isPlaying = false;
            OnKilled();
        }

        internal virtual void OnKilled() { }

        /// <summary>Sends the tween back to the given clock time without callbacks.</summary>
        internal virtual void ResetClock(float e)
        {
            GotoElapsed(e, false);
        }

        internal void CompleteNow()
        {
            if (!active || loops < 0) return;
            GotoElapsed(FullDuration, true);
            if (active && isComplete && !isSequenced)
            {
                isPlaying = false;
                if (autoKill) Kill(false);
            }
        }

        internal void RewindNow(bool includeDelay)
        {
            if (!active) return;
            bool wasAt = elapsed > 0f || isComplete;
            ResetClock(includeDelay ? 0f : Math.Min(delay, FullDuration));
            isComplete = false;
            completedLoops = 0;
            playFired = false;
            if (wasAt) TweenManager.Fire(onRewind);
        }
    }

    /// <summary>A tween that moves one value from its start to its end.</summary>
    public abstract class Tweener : Tween
    {
        internal bool valuesSet;

        internal abstract void SetFrom(bool relative);
    }

    /// <summary>A value tween: reads the value through the getter at start, writes it through the setter each frame.</summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue, endValue, changeValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        internal TweenPlugin<T1, T2> plugin;
        internal T2 givenEnd;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, TweenPlugin<T1, T2> plugin)
        {
            this.getter = getter;
            this.setter = setter;
            givenEnd = endValue;
            this.endValue = endValue;
            this.duration = duration < 0f ? 0f : duration;
            this.plugin = plugin;
        }

        internal override bool Startup()
        {
            if (valuesSet) return true;
            T1 current;
            if (!TryGet(out current)) return false;
            startValue = plugin.Capture(current);
            endValue = isRelative ? plugin.Add(startValue, givenEnd) : givenEnd;
            endValue = plugin.AdjustEnd(startValue, endValue);
            valuesSet = true;
            return true;
        }

        internal override void SetFrom(bool relative)
        {
            T1 current;
            if (!TryGet(out current)) return;
            T2 now = plugin.Capture(current);
            startValue = relative || isRelative ? plugin.Add(now, givenEnd) : givenEnd;
            endValue = plugin.AdjustEnd(startValue, now);
            valuesSet = true;
            Set(plugin.Evaluate(startValue, endValue, 0f));
        }

        internal override void ApplyAt(int loopIndex, float position, bool fireCallbacks)
        {
            float p = duration > 0f ? position / duration : 1f;
            if (loopType == LoopType.Yoyo && (loopIndex & 1) == 1) p = 1f - p;
            float eased = EaseCurves.Evaluate(easeType, p, easeOvershootOrAmplitude, easePeriod);
            if (loopType == LoopType.Incremental) eased += loopIndex;
            Set(plugin.Evaluate(startValue, endValue, eased));
        }

        private bool TryGet(out T1 value)
        {
            value = default(T1);
            if (TargetGone) return false;
            try
            {
                value = getter();
                return true;
            }
            catch (Exception e)
            {
                if (!DOTween.useSafeMode) throw;
                TweenManager.Warn("a tween's getter failed, the tween is stopped: " + e.Message);
                return false;
            }
        }

        private void Set(T1 value)
        {
            if (TargetGone) return;
            try
            {
                setter(value);
            }
            catch (Exception e)
            {
                if (!DOTween.useSafeMode) throw;
                TweenManager.Warn("a tween's setter failed, the tween is stopped: " + e.Message);
                KillQuietly();
            }
        }
    }

    /// <summary>A timeline of tweens, intervals and callbacks.</summary>
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public float Length { get { return tween == null ? 0f : tween.FullDuration; } }
        }

        private readonly List<Item> items = new List<Item>();
        private float lastInsertAt;
        private int curLoop;
        private float curLocal = -1f;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal void AddTween(float at, Tween t)
        {
            if (t == null || t == this) return;
            t.isSequenced = true;
            t.isPlaying = false;
            t.autoKill = false;
            items.Add(new Item { at = at, tween = t });
            lastInsertAt = at;
            Recompute();
        }

        internal void AddCallback(float at, TweenCallback cb)
        {
            items.Add(new Item { at = at, callback = cb });
            lastInsertAt = at;
            Recompute();
        }

        internal void AddInterval(float at, float interval)
        {
            lastInsertAt = at;
            if (at + interval > duration) duration = at + interval;
        }

        internal void ShiftAll(float by)
        {
            foreach (var it in items) it.at += by;
            duration += by;
        }

        internal float LastInsertAt { get { return lastInsertAt; } }

        private void Recompute()
        {
            items.Sort((a, b) => a.at.CompareTo(b.at));
            foreach (var it in items)
            {
                float end = it.at + it.Length;
                if (end > duration) duration = end;
            }
        }

        internal override void ApplyAt(int loopIndex, float position, bool fireCallbacks)
        {
            if (loopIndex < curLoop)
            {
                RewindChildren();
                curLoop = 0;
                curLocal = -1f;
            }
            while (curLoop < loopIndex && active)
            {
                RunSegment(curLoop, curLocal, duration, fireCallbacks);
                curLoop++;
                if (loopType != LoopType.Yoyo) RewindChildren();
                curLocal = -1f;
            }
            if (!active) return;
            RunSegment(curLoop, curLocal, position, fireCallbacks);
            curLocal = position;
        }

        private void RunSegment(int loop, float fromLocal, float toLocal, bool fireCallbacks)
        {
            bool backward = loopType == LoopType.Yoyo && (loop & 1) == 1;
            float from = fromLocal < 0f ? (backward ? duration : -1f) : Map(backward ? duration - fromLocal : fromLocal);
            float to = Map(backward ? duration - toLocal : toLocal);
            if (to >= from) RunForward(from, to, fireCallbacks && !backward);
            else RunBackward(to);
        }

        private float Map(float position)
        {
            if (easeType == Ease.Linear || duration <= 0f) return position;
            return duration * EaseCurves.Evaluate(easeType, position / duration, easeOvershootOrAmplitude, easePeriod);
        }

        private void RunForward(float from, float to, bool fireCallbacks)
        {
            foreach (var it in items.ToArray())
            {
                if (!active) return;
                if (it.callback != null)
                {
                    if (fireCallbacks && from < it.at && it.at <= to) TweenManager.Fire(it.callback);
                    continue;
                }
                if (to < it.at) continue;
                float local = Math.Min(to - it.at, it.Length);
                var t = it.tween;
                if (!t.active) continue;
                if (t.isComplete && local >= it.Length) continue;
                t.GotoElapsed(local, fireCallbacks);
            }
        }

        private void RunBackward(float to)
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                var it = items[i];
                if (it.tween == null || !it.tween.active || !it.tween.startupDone) continue;
                float local = Math.Max(0f, Math.Min(to - it.at, it.Length));
                it.tween.GotoElapsed(local, false);
            }
        }

        private void RewindChildren()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                var t = items[i].tween;
                if (t == null || !t.active) continue;
                if (t.startupDone) t.GotoElapsed(0f, false);
                t.isComplete = false;
                t.completedLoops = 0;
            }
        }

        internal override void ResetClock(float e)
        {
            RewindChildren();
            curLoop = 0;
            curLocal = -1f;
            elapsed = 0f;
        }

        internal override void OnKilled()
        {
            foreach (var it in items)
            {
                if (it.tween == null || !it.tween.active) continue;
                it.tween.active = false;
                it.tween.OnKilled();
            }
        }
    }
}
