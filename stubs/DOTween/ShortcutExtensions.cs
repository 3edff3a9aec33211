// Stand-in for DOTween (DG.Tweening): shortcut tweens on Transform, renderers and UI (ShortcutExtensions, ShortcutExtensions46).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static TweenerCore<Vector3, Vector3, VectorOptions> Vec3(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 end, float duration, bool snapping = false)
        {
            var t = TweenManager.Register(new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, end, duration, new Vector3Plugin(snapping)));
            t.target = target;
            return t;
        }

        internal static TweenerCore<float, float, FloatOptions> Float(object target, DOGetter<float> getter, DOSetter<float> setter, float end, float duration, bool snapping = false)
        {
            var t = TweenManager.Register(new TweenerCore<float, float, FloatOptions>(getter, setter, end, duration, new FloatPlugin(snapping)));
            t.target = target;
            return t;
        }

        private static Vector3 WithAxis(Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value;
            else if (axis == 1) v.y = value;
            else v.z = value;
            return v;
        }

        private static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : (axis == 1 ? v.y : v.z); }

        private static TweenerCore<float, float, FloatOptions> MoveAxis(Transform t, int axis, float end, float duration, bool snapping)
        {
            return Float(t, () => Axis(t.position, axis), x => t.position = WithAxis(t.position, axis, x), end, duration, snapping);
        }

        private static TweenerCore<float, float, FloatOptions> LocalMoveAxis(Transform t, int axis, float end, float duration, bool snapping)
        {
            return Float(t, () => Axis(t.localPosition, axis), x => t.localPosition = WithAxis(t.localPosition, axis, x), end, duration, snapping);
        }

        private static TweenerCore<float, float, FloatOptions> ScaleAxis(Transform t, int axis, float end, float duration)
        {
            return Float(t, () => Axis(t.localScale, axis), x => t.localScale = WithAxis(t.localScale, axis, x), end, duration);
        }

        // ---- Transform: move ----

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vec3(target, () => target.position, x => target.position = x, endValue, duration, snapping);
        }

        public static TweenerCore<float, float, FloatOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) { return MoveAxis(target, 0, endValue, duration, snapping); }
        public static TweenerCore<float, float, FloatOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) { return MoveAxis(target, 1, endValue, duration, snapping); }
        public static TweenerCore<float, float, FloatOptions> DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false) { return MoveAxis(target, 2, endValue, duration, snapping); }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vec3(target, () => target.localPosition, x => target.localPosition = x, endValue, duration, snapping);
        }

        public static TweenerCore<float, float, FloatOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) { return LocalMoveAxis(target, 0, endValue, duration, snapping); }
        public static TweenerCore<float, float, FloatOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) { return LocalMoveAxis(target, 1, endValue, duration, snapping); }
        public static TweenerCore<float, float, FloatOptions> DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false) { return LocalMoveAxis(target, 2, endValue, duration, snapping); }

        /// <summary>Moves by the given amount, adding only its own change each frame so other tweens on the same object blend in.</summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            Vector3 applied = new Vector3(0f, 0f, 0f);
            return Vec3(target, () => applied, x =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x + x.x - applied.x, p.y + x.y - applied.y, p.z + x.z - applied.z);
                applied = x;
            }, byValue, duration, snapping);
        }

        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            Vector3 applied = new Vector3(0f, 0f, 0f);
            return Vec3(target, () => applied, x =>
            {
                Vector3 p = target.position;
                target.position = new Vector3(p.x + x.x - applied.x, p.y + x.y - applied.y, p.z + x.z - applied.z);
                applied = x;
            }, byValue, duration, snapping);
        }

        // ---- Transform: scale ----

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vec3(target, () => target.localScale, x => target.localScale = x, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return Vec3(target, () => target.localScale, x => target.localScale = x, new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<float, float, FloatOptions> DOScaleX(this Transform target, float end, float duration) { return ScaleAxis(target, 0, end, duration); }
        public static TweenerCore<float, float, FloatOptions> DOScaleY(this Transform target, float end, float duration) { return ScaleAxis(target, 1, end, duration); }
        public static TweenerCore<float, float, FloatOptions> DOScaleZ(this Transform target, float end, float duration) { return ScaleAxis(target, 2, end, duration); }

        // ---- Transform: rotate ----

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var t = TweenManager.Register(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(() => target.rotation, x => target.rotation = x, endValue, duration, new RotationPlugin(mode)));
            t.target = target;
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd) t.isRelative = true;
            return t;
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var t = TweenManager.Register(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(() => target.localRotation, x => target.localRotation = x, endValue, duration, new RotationPlugin(mode)));
            t.target = target;
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd) t.isRelative = true;
            return t;
        }

        // ---- Transform: punch and shake (end where they started) ----

        private static Tweener Vibrate(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 strength, float duration, int vibrato, float randomness, bool fadeOut, bool punch, float elasticity, bool snapping)
        {
            // The snapping argument is taken but never used here, so punch and shake values are
            // not rounded. In DOTween, snapping rounds the tweened values to integers.
            var plugin = new VibratePlugin(strength, vibrato, duration, randomness, fadeOut, punch, elasticity);
            var t = TweenManager.Register(new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, new Vector3(0f, 0f, 0f), duration, plugin));
            t.target = target;
            t.easeType = Ease.Linear;
            return t;
        }

        private static Vector3 All(float v) { return new Vector3(v, v, v); }

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
        {
            return Vibrate(target, () => target.localPosition, x => target.localPosition = x, punch, duration, vibrato, 0f, true, true, elasticity, snapping);
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return Vibrate(target, () => target.localScale, x => target.localScale = x, punch, duration, vibrato, 0f, true, true, elasticity, false);
        }

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return Vibrate(target, () => target.localEulerAngles, x => target.localEulerAngles = x, punch, duration, vibrato, 0f, true, true, elasticity, false);
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return DOShakePosition(target, duration, All(strength), vibrato, randomness, snapping, fadeOut);
        }

        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return Vibrate(target, () => target.localPosition, x => target.localPosition = x, strength, duration, vibrato, randomness, fadeOut, false, 0f, snapping);
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return DOShakeRotation(target, duration, All(strength), vibrato, randomness, fadeOut);
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return Vibrate(target, () => target.localEulerAngles, x => target.localEulerAngles = x, strength, duration, vibrato, randomness, fadeOut, false, 0f, false);
        }

        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return DOShakeScale(target, duration, All(strength), vibrato, randomness, fadeOut);
        }

        public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return Vibrate(target, () => target.localScale, x => target.localScale = x, strength, duration, vibrato, randomness, fadeOut, false, 0f, false);
        }

        // ---- Transform: paths ----

        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // The gizmoColor argument is ignored in this stub. In DOTween it sets the colour of
            // the path gizmo that is drawn while the tween runs.
            var t = TweenManager.Register(new TweenerCore<Vector3, Path, PathOptions>(() => target.position, x => target.position = x, new Path(pathType, path, resolution), duration, new PathPlugin()));
            t.target = target;
            t.plugOptions.mode = pathMode;
            return t;
        }

        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            var t = TweenManager.Register(new TweenerCore<Vector3, Path, PathOptions>(() => target.localPosition, x => target.localPosition = x, new Path(pathType, path, resolution), duration, new PathPlugin()));
            t.target = target;
            t.plugOptions.mode = pathMode;
            return t;
        }

        // ---- renderers and materials ----

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return ShortcutExtensions46.ColorOf(target, () => target.color, x => target.color = x, endValue, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return ShortcutExtensions46.AlphaOf(target, () => target.color, x => target.color = x, endValue, duration);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return ShortcutExtensions46.ColorOf(target, () => target.color, x => target.color = x, endValue, duration);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return ShortcutExtensions46.AlphaOf(target, () => target.color, x => target.color = x, endValue, duration);
        }

        // ---- kill / complete by target ----

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static int DOKill(this Material target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static int DOComplete(this Component target, bool withCallbacks = false)
        {
            return DOTween.Complete(target, withCallbacks);
        }
    }

    public static class ShortcutExtensions46
    {
        internal static Tweener ColorOf(object target, DOGetter<Color> getter, DOSetter<Color> setter, Color end, float duration)
        {
            var t = TweenManager.Register(new TweenerCore<Color, Color, ColorOptions>(getter, setter, end, duration, new ColorPlugin()));
            t.target = target;
            return t;
        }

        /// <summary>Tweens only the alpha; the colour's other channels are read fresh each frame.</summary>
        internal static Tweener AlphaOf(object target, DOGetter<Color> getter, DOSetter<Color> setter, float end, float duration)
        {
            return ShortcutExtensions.Float(target, () => getter().a, a =>
            {
                Color c = getter();
                setter(new Color(c.r, c.g, c.b, a));
            }, end, duration);
        }

        // ---- Graphic, Image, Text ----

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) { return ColorOf(target, () => target.color, x => target.color = x, endValue, duration); }
        public static Tweener DOColor(this Image target, Color endValue, float duration) { return ColorOf(target, () => target.color, x => target.color = x, endValue, duration); }
        public static Tweener DOColor(this Text target, Color endValue, float duration) { return ColorOf(target, () => target.color, x => target.color = x, endValue, duration); }

        public static Tweener DOFade(this Graphic target, float endValue, float duration) { return AlphaOf(target, () => target.color, x => target.color = x, endValue, duration); }
        public static Tweener DOFade(this Image target, float endValue, float duration) { return AlphaOf(target, () => target.color, x => target.color = x, endValue, duration); }
        public static Tweener DOFade(this Text target, float endValue, float duration) { return AlphaOf(target, () => target.color, x => target.color = x, endValue, duration); }

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
        {
            if (endValue > 1f) endValue = 1f;
            else if (endValue < 0f) endValue = 0f;
            return ShortcutExtensions.Float(target, () => target.fillAmount, x => target.fillAmount = x, endValue, duration);
        }

        // ---- RectTransform ----

        private static TweenerCore<Vector2, Vector2, VectorOptions> Vec2(object target, DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 end, float duration, bool snapping)
        {
            var t = TweenManager.Register(new TweenerCore<Vector2, Vector2, VectorOptions>(getter, setter, end, duration, new Vector2Plugin(snapping)));
            t.target = target;
            return t;
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Vec2(target, () => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration, snapping);
        }

        public static TweenerCore<float, float, FloatOptions> DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Float(target, () => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration, snapping);
        }

        public static TweenerCore<float, float, FloatOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Float(target, () => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration, snapping);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Vec2(target, () => target.sizeDelta, x => target.sizeDelta = x, endValue, duration, snapping);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorMax(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Vec2(target, () => target.anchorMax, x => target.anchorMax = x, endValue, duration, snapping);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorMin(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Vec2(target, () => target.anchorMin, x => target.anchorMin = x, endValue, duration, snapping);
        }
    }
}
