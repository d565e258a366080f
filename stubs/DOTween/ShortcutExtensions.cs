// A small working replacement for the DOTween library (DG.Tweening), not the library itself:
// the shortcut tweens on transforms and UI components. Each is a Tweener whose target is the
// component and which reads its start value when it starts (after its delay).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // ---- Transform ----

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Lerps.Make(target, () => target.position, v => target.position = v, endValue, duration, Lerps.Vector3);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Lerps.Make(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Lerps.Vector3);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Lerps.Make(target, () => target.localPosition.x,
                x => { Vector3 p = target.localPosition; target.localPosition = new Vector3(x, p.y, p.z); },
                endValue, duration, Lerps.Float);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Lerps.Make(target, () => target.localPosition.y,
                y => { Vector3 p = target.localPosition; target.localPosition = new Vector3(p.x, y, p.z); },
                endValue, duration, Lerps.Float);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Lerps.Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerps.Vector3);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Turns eulerAngles to endValue, each axis the short way round.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            ValueTweener<Vector3> t = Lerps.Make(target, () => target.eulerAngles,
                v => target.eulerAngles = new Vector3(Wrap360(v.x), Wrap360(v.y), Wrap360(v.z)),
                endValue, duration, Lerps.Vector3);
            t.afterStartup = tw => tw.endValue = new Vector3(
                tw.startValue.x + ShortestDelta(tw.startValue.x, tw.endValue.x),
                tw.startValue.y + ShortestDelta(tw.startValue.y, tw.endValue.y),
                tw.startValue.z + ShortestDelta(tw.startValue.z, tw.endValue.z));
            return t;
        }

        private static float Wrap360(float a)
        {
            a %= 360f;
            if (a < 0f) a += 360f;
            return a;
        }

        private static float ShortestDelta(float from, float to)
        {
            float d = Wrap360(to - from);
            return d > 180f ? d - 360f : d;
        }

        // ---- RectTransform ----

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return Lerps.Make(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, Lerps.Vector2);
        }

        // ---- Image ----

        /// <summary>Fades the image's alpha to endValue.</summary>
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Lerps.Make(target, () => target.color.a,
                a => { Color c = target.color; target.color = new Color(c.r, c.g, c.b, a); },
                endValue, duration, Lerps.Float);
        }

        // ---- Text ----

        /// <summary>Fades the text's alpha to endValue.</summary>
        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Lerps.Make(target, () => target.color.a,
                a => { Color c = target.color; target.color = new Color(c.r, c.g, c.b, a); },
                endValue, duration, Lerps.Float);
        }
    }
}
