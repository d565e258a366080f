// A small working replacement for the DOTween library (DG.Tweening), not the library itself:
// the tween base class, the single-value Tweener and the clock that moves a tween along its
// delay, loops and ease.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// A running animation. Tweens start playing as soon as they are made and are advanced on the
    /// engine's frames by Time.deltaTime × timeScale. A tween placed in a Sequence is driven by
    /// that Sequence, and its own Kill calls are ignored.
    /// </summary>
    public abstract class Tween
    {
        /// <summary>Speed factor of this tween (2 plays it twice as fast).</summary>
        public float timeScale = 1f;
        /// <summary>Identifier used by DOTween.Kill(id).</summary>
        public object id;
        /// <summary>The object animated (the component for shortcuts); DOTween.Kill(target) matches it.</summary>
        public object target;

        internal float delay;
        internal Ease easeType = EaseCurves.DefaultEase;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool autoKill = true;
        internal TweenCallback onComplete;
        internal TweenCallback onKill;

        internal bool active = true;
        internal bool started;
        internal bool completed;
        internal Sequence sequenceParent;
        internal double delayElapsed;
        internal double position;

        // Frames add up float deltas; a tween counts as arrived when it is this close to its end.
        internal const double Epsilon = 1e-5;

        internal Tween()
        {
        }

        /// <summary>Duration of one loop, without the delay.</summary>
        internal abstract float Duration { get; }

        /// <summary>Called once when the delay is over: reads the start value.</summary>
        internal abstract void Startup();

        /// <summary>Shows the state at <paramref name="local"/> seconds into loop <paramref name="loopIndex"/>.</summary>
        internal abstract void ApplyAt(float local, int loopIndex);

        /// <summary>Called when the tween is killed, before its OnKill.</summary>
        internal virtual void OnKilled()
        {
        }

        /// <summary>Loop count in use: -1 for endless (counted once inside a Sequence).</summary>
        internal int EffectiveLoops => loops < 0 && sequenceParent != null ? 1 : loops;

        internal bool Infinite => EffectiveLoops < 0;

        internal double FullDuration => Infinite ? double.PositiveInfinity : (double)Duration * EffectiveLoops;

        /// <summary>The time this tween takes inside a Sequence: its delay plus all its loops.</summary>
        internal double SpanInSequence => delay + (double)Duration * Math.Max(1, EffectiveLoops);

        /// <summary>Kills the tween. With complete = true it first jumps to its end and fires OnComplete.</summary>
        public void Kill(bool complete = false)
        {
            if (!active || sequenceParent != null) return;
            if (complete)
            {
                CompleteInternal();
                if (!active) return;
            }
            DoKill();
        }

        /// <summary>True until the tween is killed.</summary>
        public bool IsActive()
        {
            return active;
        }

        internal static bool IsDestroyed(object o)
        {
            UnityEngine.Object uo = o as UnityEngine.Object;
            return !ReferenceEquals(uo, null) && uo == null;
        }

        internal virtual bool TargetDestroyed()
        {
            return IsDestroyed(target);
        }

        /// <summary>One frame for a top-level tween.</summary>
        internal void Step(double dt)
        {
            if (!active || completed) return;
            if (TargetDestroyed())
            {
                KillQuietly();
                return;
            }
            if (!started)
            {
                delayElapsed += dt;
                if (delayElapsed < delay - Epsilon) return;
                dt = Math.Max(0.0, delayElapsed - delay);
                delayElapsed = delay;
                Begin();
                if (!active) return;
            }
            Goto(position + dt);
        }

        internal void Begin()
        {
            started = true;
            Startup();
        }

        /// <summary>Moves to <paramref name="pos"/> seconds after the delay; completes at the end.</summary>
        internal void Goto(double pos)
        {
            float d = Duration;
            int loopCount = EffectiveLoops;
            bool reachedEnd;
            int loopIndex;
            float local;
            if (loopCount >= 0 && (d <= 0f || pos >= (double)d * loopCount - Epsilon))
            {
                reachedEnd = true;
                pos = d <= 0f ? 0.0 : (double)d * loopCount;
                loopIndex = Math.Max(0, loopCount - 1);
                local = Math.Max(0f, d);
            }
            else if (d <= 0f)
            {
                reachedEnd = false;
                loopIndex = 0;
                local = 0f;
            }
            else
            {
                reachedEnd = false;
                loopIndex = (int)Math.Floor(pos / d);
                local = (float)(pos - (double)loopIndex * d);
            }
            position = pos;
            ApplyAt(local, loopIndex);
            if (!active) return;
            if (reachedEnd && !completed && active)
            {
                completed = true;
                if (onComplete != null) onComplete();
                if (autoKill && active && sequenceParent == null) DoKill();
            }
        }

        /// <summary>Driven by a Sequence: <paramref name="childPos"/> is the time since its insert point.</summary>
        internal void SeqGoto(double childPos)
        {
            if (!active || TargetDestroyed()) return;
            double inner = childPos - delay;
            if (inner < 0.0)
            {
                if (!started) return;
                inner = 0.0;
            }
            if (!started)
            {
                Begin();
                if (!active) return;
            }
            double full = (double)Duration * Math.Max(1, EffectiveLoops);
            if (inner > full) inner = full;
            if (inner < full - Epsilon) completed = false;
            Goto(inner);
        }

        internal void CompleteInternal()
        {
            if (completed || Infinite) return;
            if (TargetDestroyed())
            {
                KillQuietly();
                return;
            }
            if (!started)
            {
                delayElapsed = delay;
                Begin();
                if (!active) return;
            }
            Goto(FullDuration);
        }

        internal void DoKill()
        {
            if (!active) return;
            active = false;
            TweenManager.Remove(this);
            OnKilled();
            if (onKill != null) onKill();
        }

        /// <summary>Kills a tween whose target was destroyed or whose callback failed; an error in its OnKill is only logged.</summary>
        internal void KillQuietly()
        {
            try
            {
                DoKill();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log("DOTween: a tween was killed; its OnKill failed: " + e.Message);
            }
        }
    }

    /// <summary>A tween of one value (a position, a scale, a colour, a number...).</summary>
    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
        }
    }

    /// <summary>The Tweener behind DOTween.To and the shortcuts.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly float duration;
        internal T startValue;
        internal T endValue;
        /// <summary>Runs after the start value is read (DORotate picks the short way round here).</summary>
        internal Action<ValueTweener<T>> afterStartup;

        internal ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T startValue, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.startValue = startValue;
            this.endValue = endValue;
            this.duration = duration > 0f ? duration : 0f;
            this.lerp = lerp;
        }

        internal override float Duration => duration;

        internal override void Startup()
        {
            if (getter != null) startValue = getter();
            if (afterStartup != null) afterStartup(this);
        }

        internal override void ApplyAt(float local, int loopIndex)
        {
            float t = duration > 0f ? local / duration : 1f;
            if (t < 0f) t = 0f;
            if (t > 1f) t = 1f;
            if (loopType == LoopType.Yoyo && (loopIndex & 1) == 1) t = 1f - t;
            setter(lerp(startValue, endValue, EaseCurves.Evaluate(easeType, t)));
        }
    }
}
