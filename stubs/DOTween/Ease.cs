// A small working replacement for the DOTween library (DG.Tweening), not the library itself:
// the ease and loop enums and the curve behind each ease value.
namespace DG.Tweening
{
    /// <summary>The easing curves (OutQuad is the default).</summary>
    public enum Ease
    {
        Linear,
        OutQuad,
    }

    /// <summary>How a tween with several loops starts each new loop.</summary>
    public enum LoopType
    {
        /// <summary>Each loop starts again from the start value.</summary>
        Restart,
        /// <summary>Odd loops run backwards, from the end value to the start value.</summary>
        Yoyo,
    }

    internal static class EaseCurves
    {
        internal const Ease DefaultEase = Ease.OutQuad;

        /// <summary>Maps the elapsed fraction t (0..1) to the eased fraction of the change.</summary>
        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                default: // OutQuad
                    return t * (2f - t);
            }
        }
    }
}
