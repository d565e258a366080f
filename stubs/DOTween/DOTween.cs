// A small working replacement for the DOTween library (DG.Tweening), not the library itself:
// the DOTween entry points, the callback delegates, and the updater that runs every tween on the
// engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>Makes generic tweens and sequences and kills tweens by id or target.</summary>
    public static class DOTween
    {
        /// <summary>Tweens the value reached through getter/setter to endValue.</summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Lerps.Make(null, getter, setter, endValue, duration, Lerps.Float);
        }

        /// <summary>Tweens a float from startValue to endValue, handing each value to setter.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            var t = new ValueTweener<float>(null, setter, startValue, endValue, duration, Lerps.Float);
            TweenManager.Add(t);
            return t;
        }

        /// <summary>A new, empty Sequence.</summary>
        public static Sequence Sequence()
        {
            var s = new Sequence();
            TweenManager.Add(s);
            return s;
        }

        /// <summary>A new, empty Sequence with the given target.</summary>
        public static Sequence Sequence(object target)
        {
            Sequence s = Sequence();
            s.target = target;
            return s;
        }

        /// <summary>Kills every running tween whose id or target is targetOrId; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            int count = 0;
            foreach (Tween t in TweenManager.Snapshot())
            {
                if (!t.active || t.sequenceParent != null) continue;
                if (!Equals(t.id, targetOrId) && !ReferenceEquals(t.target, targetOrId)) continue;
                t.Kill(complete);
                count++;
            }
            return count;
        }
    }

    /// <summary>The list of running tweens and the hidden object whose Update advances them.</summary>
    internal static class TweenManager
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenUpdater updater;

        internal static void Add(Tween t)
        {
            EnsureUpdater();
            tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        internal static Tween[] Snapshot()
        {
            return tweens.ToArray();
        }

        private static void EnsureUpdater()
        {
            if (updater != null) return;
            if (!ReferenceEquals(updater, null))
            {
                // The updater was destroyed (the engine was reset): the tweens left from that run
                // are dropped without callbacks.
                foreach (Tween t in tweens)
                {
                    t.active = false;
                }
                tweens.Clear();
            }
            var go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            updater = go.AddComponent<DOTweenUpdater>();
        }

        /// <summary>Advances every top-level tween; one whose callback throws is logged and killed, and the others go on.</summary>
        internal static void Update(float deltaTime)
        {
            foreach (Tween t in Snapshot())
            {
                if (!t.active || t.sequenceParent != null) continue;
                try
                {
                    t.Step((double)deltaTime * t.timeScale);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError("DOTween: a tween's callback failed, so the tween was killed: " + e);
                    t.KillQuietly();
                }
            }
        }
    }

    /// <summary>The component on the hidden "[DOTween]" object that advances all tweens every frame.</summary>
    public sealed class DOTweenUpdater : MonoBehaviour
    {
        private void Update()
        {
            TweenManager.Update(Time.deltaTime);
        }
    }

    /// <summary>Interpolation of each value type (unclamped, so back eases overshoot).</summary>
    internal static class Lerps
    {
        internal static readonly Func<float, float, float, float> Float = (a, b, t) => a + (b - a) * t;

        internal static readonly Func<UnityEngine.Vector2, UnityEngine.Vector2, float, UnityEngine.Vector2> Vector2 =
            (a, b, t) => new UnityEngine.Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);

        internal static readonly Func<UnityEngine.Vector3, UnityEngine.Vector3, float, UnityEngine.Vector3> Vector3 =
            (a, b, t) => new UnityEngine.Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);

        /// <summary>A registered tweener that reads its start value through getter when it starts.</summary>
        internal static ValueTweener<T> Make<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            var t = new ValueTweener<T>(getter, setter, default(T), endValue, duration, lerp);
            t.target = target;
            TweenManager.Add(t);
            return t;
        }
    }
}
