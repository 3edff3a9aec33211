// Stand-in for DOTween (DG.Tweening): enums, delegates and option types the game's tweens use.
namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public delegate float EaseFunction(float time, float duration, float overshootOrAmplitude, float period);

    public enum Ease
    {
        Unset, Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash,
        INTERNAL_Zero, INTERNAL_Custom
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum PathType { Linear, CatmullRom, CubicBezier }

    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public enum ScrambleMode { None, All, Uppercase, Lowercase, Numerals, Custom }

    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public enum UpdateType { Normal, Late, Fixed, Manual }

    public enum TweenType { Tweener, Sequence, Callback }

    public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8, W = 16 }

    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Core.Enums
{
    public enum UpdateMode { Update, Goto, IgnoreOnUpdate, IgnoreOnComplete }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions { }
    public struct FloatOptions { public bool snapping; }
    public struct VectorOptions { public AxisConstraint axisConstraint; public bool snapping; }
    public struct ColorOptions { public bool alphaOnly; }
    public struct QuaternionOptions { public RotateMode rotateMode; }
    public struct PathOptions { public PathMode mode; public bool isClosedPath; }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    using UnityEngine;

    /// <summary>The waypoints of a DOPath tween (the start point is the target's position when the tween starts).</summary>
    public class Path
    {
        public PathType type;
        public Vector3[] wps;
        public int subdivisionsXSegment;

        public Path(PathType type, Vector3[] waypoints, int subdivisionsXSegment)
        {
            this.type = type;
            wps = waypoints ?? new Vector3[0];
            this.subdivisionsXSegment = subdivisionsXSegment < 1 ? 1 : subdivisionsXSegment;
        }
    }
}
