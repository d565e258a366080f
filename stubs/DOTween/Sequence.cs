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
        private double lastP;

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
            Add(duration, t);
            return this;
        }

        /// <summary>Adds a pause at the end of the timeline.</summary>
        public Sequence AppendInterval(float interval)
        {
            duration += Math.Max(0f, interval);
            return this;
        }

        /// <summary>Adds a callback at the end of the timeline.</summary>
        public Sequence AppendCallback(TweenCallback callback)
        {
            if (callback == null) return this;
            items.Add(new Item { at = duration, callback = callback });
            return this;
        }

        private bool Adopt(Tween t)
        {
            if (t == null || t == this || !t.active || t.sequenceParent != null || !active) return false;
            TweenManager.Remove(t);
            t.sequenceParent = this;
            return true;
        }

        private void Add(double at, Tween t)
        {
            items.Add(new Item { at = at, tween = t });
            duration = Math.Max(duration, at + t.SpanInSequence);
        }

        internal override void ApplyAt(float local, int loopIndex)
        {
            double to = local;
            int count = items.Count;
            for (int k = 0; k < count; k++)
            {
                Item item = items[k];
                if (item.callback != null)
                {
                    if (!item.fired && item.at <= to + Epsilon)
                    {
                        item.fired = true;
                        item.callback();
                    }
                }
                else if (item.tween != null)
                {
                    double end = item.at + item.tween.SpanInSequence;
                    if (to >= item.at - Epsilon && lastP <= end + Epsilon) item.tween.SeqGoto(to - item.at);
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
