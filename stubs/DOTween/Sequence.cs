// A small working replacement for the DOTween library (DG.Tweening), not the library itself:
// the Sequence, a timeline of tweens, intervals and callbacks played as one tween.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>
    /// A timeline of tweens and callbacks. A tween added to it stops running on its own and is
    /// played by the Sequence at its place on the timeline (its delay counts from there).
    /// </summary>
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public double at;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        private readonly List<Item> items = new List<Item>();
        private double duration;
        private double lastAddedAt;
        private double lastP;
        private int lastLoop;

        internal Sequence()
        {
        }

        internal override float Duration => (float)duration;

        internal override void Startup()
        {
        }

        /// <summary>Adds the tween at the end of the timeline.</summary>
        public Sequence Append(Tween t)
        {
            if (!Adopt(t)) return this;
            lastAddedAt = duration;
            Add(duration, t);
            return this;
        }

        /// <summary>Adds the tween at the same time as the last thing appended or inserted.</summary>
        public Sequence Join(Tween t)
        {
            if (!Adopt(t)) return this;
            Add(lastAddedAt, t);
            return this;
        }

        /// <summary>Adds the tween at the given time of the timeline.</summary>
        public Sequence Insert(float atPosition, Tween t)
        {
            if (!Adopt(t)) return this;
            lastAddedAt = Math.Max(0f, atPosition);
            Add(lastAddedAt, t);
            return this;
        }

        /// <summary>Adds a pause at the end of the timeline.</summary>
        public Sequence AppendInterval(float interval)
        {
            lastAddedAt = duration;
            duration += Math.Max(0f, interval);
            return this;
        }

        /// <summary>Adds a callback at the end of the timeline.</summary>
        public Sequence AppendCallback(TweenCallback callback)
        {
            if (callback == null) return this;
            lastAddedAt = duration;
            items.Add(new Item { at = duration, callback = callback });
            return this;
        }

        private bool Adopt(Tween t)
        {
            if (t == null || t == this || !t.active || t.sequenceParent != null || !active) return false;
            TweenManager.Remove(t);
            t.sequenceParent = this;
            t.playing = true;
            return true;
        }

        private void Add(double at, Tween t)
        {
            items.Add(new Item { at = at, tween = t });
            duration = Math.Max(duration, at + t.SpanInSequence);
        }

        internal override void ApplyAt(float local, int loopIndex)
        {
            bool backward = loopType == LoopType.Yoyo && (loopIndex & 1) == 1;
            double p = backward ? duration - local : local;
            if (loopIndex > lastLoop && loopType != LoopType.Yoyo)
            {
                // Finish the loop that ended, then rewind everything for the new one.
                ApplyRange(lastP, duration);
                if (!active) return;
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    Item item = items[i];
                    item.fired = false;
                    if (item.tween != null && item.tween.started) item.tween.SeqGoto(0.0);
                    if (!active) return;
                }
                lastP = 0.0;
            }
            lastLoop = loopIndex;
            ApplyRange(lastP, p);
        }

        private void ApplyRange(double from, double to)
        {
            bool forward = to >= from;
            double lo = Math.Min(from, to);
            double hi = Math.Max(from, to);
            int count = items.Count;
            for (int k = 0; k < count; k++)
            {
                Item item = items[forward ? k : count - 1 - k];
                if (item.callback != null)
                {
                    if (forward && !item.fired && item.at <= to + Epsilon)
                    {
                        item.fired = true;
                        item.callback();
                    }
                    else if (!forward && item.fired && item.at >= to - Epsilon)
                    {
                        item.fired = false;
                        item.callback();
                    }
                }
                else if (item.tween != null)
                {
                    double end = item.at + item.tween.SpanInSequence;
                    if (hi >= item.at - Epsilon && lo <= end + Epsilon) item.tween.SeqGoto(to - item.at);
                }
                if (!active) return;
            }
            lastP = to;
        }

        internal override void OnKilled()
        {
            foreach (Item item in items)
            {
                if (item.tween != null && item.tween.active) item.tween.DoKill();
            }
        }
    }
}
