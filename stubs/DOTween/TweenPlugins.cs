// Stand-in for DOTween (DG.Tweening): how each value type moves from its start to its end.
using System;
using System.Collections.Generic;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Value arithmetic of one tween kind: T1 is the target's value, T2 the start/end representation.</summary>
    internal abstract class TweenPlugin<T1, T2>
    {
        public abstract T2 Capture(T1 current);
        public abstract T2 Add(T2 a, T2 b);
        public virtual T2 AdjustEnd(T2 start, T2 end) { return end; }
        /// <summary>The value at eased progress p (p may leave 0..1 for Back/Elastic eases and incremental loops).</summary>
        public abstract T1 Evaluate(T2 start, T2 end, float p);

        protected static float Lerp(float a, float b, float p, bool snap)
        {
            float v = a + (b - a) * p;
            return snap ? (float)Math.Round(v) : v;
        }
    }

    internal sealed class FloatPlugin : TweenPlugin<float, float>
    {
        private readonly bool snap;
        public FloatPlugin(bool snap = false) { this.snap = snap; }
        public override float Capture(float current) { return current; }
        public override float Add(float a, float b) { return a + b; }
        public override float Evaluate(float start, float end, float p) { return Lerp(start, end, p, snap); }
    }

    internal sealed class IntPlugin : TweenPlugin<int, int>
    {
        public override int Capture(int current) { return current; }
        public override int Add(int a, int b) { return a + b; }
        public override int Evaluate(int start, int end, float p) { return (int)Math.Round(start + (end - start) * (double)p); }
    }

    internal sealed class Vector2Plugin : TweenPlugin<Vector2, Vector2>
    {
        private readonly bool snap;
        public Vector2Plugin(bool snap = false) { this.snap = snap; }
        public override Vector2 Capture(Vector2 current) { return current; }
        public override Vector2 Add(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public override Vector2 Evaluate(Vector2 s, Vector2 e, float p)
        {
            return new Vector2(Lerp(s.x, e.x, p, snap), Lerp(s.y, e.y, p, snap));
        }
    }

    internal sealed class Vector3Plugin : TweenPlugin<Vector3, Vector3>
    {
        private readonly bool snap;
        public Vector3Plugin(bool snap = false) { this.snap = snap; }
        public override Vector3 Capture(Vector3 current) { return current; }
        public override Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public override Vector3 Evaluate(Vector3 s, Vector3 e, float p)
        {
            return new Vector3(Lerp(s.x, e.x, p, snap), Lerp(s.y, e.y, p, snap), Lerp(s.z, e.z, p, snap));
        }
    }

    internal sealed class ColorPlugin : TweenPlugin<Color, Color>
    {
        public override Color Capture(Color current) { return current; }
        public override Color Add(Color a, Color b) { return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }
        public override Color Evaluate(Color s, Color e, float p)
        {
            return new Color(Lerp(s.r, e.r, p, false), Lerp(s.g, e.g, p, false), Lerp(s.b, e.b, p, false), Lerp(s.a, e.a, p, false));
        }
    }

    /// <summary>Rotation by Euler angles; RotateMode.Fast takes the shortest way round.</summary>
    internal sealed class RotationPlugin : TweenPlugin<Quaternion, Vector3>
    {
        private readonly RotateMode mode;
        public RotationPlugin(RotateMode mode) { this.mode = mode; }
        public override Vector3 Capture(Quaternion current) { return current.eulerAngles; }
        public override Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public override Vector3 AdjustEnd(Vector3 start, Vector3 end)
        {
            // LocalAxisAdd and WorldAxisAdd get no special handling here. Evaluate lerps them as
            // plain Euler angles like every other mode. DOTween instead adds the rotation about
            // the local or world axes.
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd) return end;
            if (mode != RotateMode.Fast) return end;
            return new Vector3(start.x + Shortest(end.x - start.x), start.y + Shortest(end.y - start.y), start.z + Shortest(end.z - start.z));
        }
        public override Quaternion Evaluate(Vector3 s, Vector3 e, float p)
        {
            return Quaternion.Euler(new Vector3(Lerp(s.x, e.x, p, false), Lerp(s.y, e.y, p, false), Lerp(s.z, e.z, p, false)));
        }
        private static float Shortest(float d)
        {
            d %= 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }
    }

    /// <summary>Moves through the waypoints of a Path, starting from the value when the tween starts.</summary>
    internal sealed class PathPlugin : TweenPlugin<Vector3, Path>
    {
        private Vector3[] points;
        private float[] cumulative;
        private Path builtFrom, builtTo;

        public override Path Capture(Vector3 current) { return new Path(PathType.Linear, new[] { current }, 1); }
        public override Path Add(Path a, Path b)
        {
            Vector3 o = a.wps.Length > 0 ? a.wps[0] : new Vector3(0f, 0f, 0f);
            var moved = new Vector3[b.wps.Length];
            for (int i = 0; i < moved.Length; i++) moved[i] = new Vector3(b.wps[i].x + o.x, b.wps[i].y + o.y, b.wps[i].z + o.z);
            return new Path(b.type, moved, b.subdivisionsXSegment);
        }

        public override Vector3 Evaluate(Path start, Path end, float p)
        {
            if (!ReferenceEquals(start, builtFrom) || !ReferenceEquals(end, builtTo)) Build(start, end);
            if (points.Length == 1) return points[0];
            float total = cumulative[cumulative.Length - 1];
            if (p <= 0f) return points[0];
            if (p >= 1f || total <= 0f) return points[points.Length - 1];
            float d = p * total;
            int i = 1;
            while (i < cumulative.Length - 1 && cumulative[i] < d) i++;
            float segLen = cumulative[i] - cumulative[i - 1];
            float f = segLen > 0f ? (d - cumulative[i - 1]) / segLen : 1f;
            Vector3 a = points[i - 1], b = points[i];
            return new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
        }

        /// <summary>Samples the curve into a polyline with lengths, so the move keeps an even speed.</summary>
        private void Build(Path start, Path end)
        {
            builtFrom = start;
            builtTo = end;
            var control = new List<Vector3>();
            control.Add(start.wps.Length > 0 ? start.wps[0] : new Vector3(0f, 0f, 0f));
            control.AddRange(end.wps);
            var pts = new List<Vector3>();
            pts.Add(control[0]);
            // Every path type other than Linear is sampled here as a Catmull-Rom curve through the
            // waypoints. DOTween instead draws CubicBezier paths from their own control points.
            int sub = end.type == PathType.Linear ? 1 : Math.Max(4, end.subdivisionsXSegment);
            for (int i = 0; i < control.Count - 1; i++)
            {
                Vector3 p0 = control[Math.Max(0, i - 1)], p1 = control[i], p2 = control[i + 1], p3 = control[Math.Min(control.Count - 1, i + 2)];
                for (int k = 1; k <= sub; k++)
                {
                    float t = (float)k / sub;
                    pts.Add(end.type == PathType.Linear ? p2 : CatmullRom(p0, p1, p2, p3, t));
                }
            }
            points = pts.ToArray();
            cumulative = new float[points.Length];
            for (int i = 1; i < points.Length; i++)
            {
                float dx = points[i].x - points[i - 1].x, dy = points[i].y - points[i - 1].y, dz = points[i].z - points[i - 1].z;
                cumulative[i] = cumulative[i - 1] + (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
            }
        }

        private static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t, t3 = t2 * t;
            return new Vector3(Cr(p0.x, p1.x, p2.x, p3.x, t, t2, t3), Cr(p0.y, p1.y, p2.y, p3.y, t, t2, t3), Cr(p0.z, p1.z, p2.z, p3.z, t, t2, t3));
        }

        private static float Cr(float a, float b, float c, float d, float t, float t2, float t3)
        {
            return 0.5f * (2f * b + (-a + c) * t + (2f * a - 5f * b + 4f * c - d) * t2 + (-a + 3f * b - 3f * c + d) * t3);
        }
    }

    /// <summary>Shake and punch: an offset around the start value that dies down and ends at exactly the start value.</summary>
    internal sealed class VibratePlugin : TweenPlugin<Vector3, Vector3>
    {
        /// <summary>
        /// Directions come from one System.Random shared by all instances and seeded with a fixed
        /// number. The same series of shakes therefore repeats on every run. DOTween draws its
        /// shake randomness from Unity's random generator.
        /// </summary>
        private static readonly System.Random Rng = new System.Random(7);
        private readonly Vector3 strength;
        private readonly bool punch;
        private readonly bool fadeOut;
        private readonly float elasticity;
        private readonly Vector3[] directions;
        private readonly int vibrato;

        public VibratePlugin(Vector3 strength, int vibrato, float duration, float randomness, bool fadeOut, bool punch, float elasticity)
        {
            this.strength = strength;
            this.punch = punch;
            this.fadeOut = fadeOut;
            this.elasticity = elasticity;
            this.vibrato = Math.Max(1, vibrato);
            int steps = Math.Max(1, (int)Math.Round(this.vibrato * Math.Max(duration, 0.1f)));
            directions = new Vector3[steps + 1];
            double spread = Math.Max(0f, Math.Min(180f, randomness)) * Math.PI / 180.0;
            double angle = Rng.NextDouble() * Math.PI * 2;
            for (int i = 0; i < directions.Length; i++)
            {
                angle += Math.PI + (Rng.NextDouble() * 2 - 1) * spread;
                directions[i] = new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), (float)(Rng.NextDouble() * 2 - 1));
            }
        }

        public override Vector3 Capture(Vector3 current) { return current; }
        public override Vector3 Add(Vector3 a, Vector3 b) { return a; }

        public override Vector3 Evaluate(Vector3 s, Vector3 e, float p)
        {
            if (p <= 0f || p >= 1f) return s;
            float decay = punch || fadeOut ? 1f - p : 1f;
            if (punch)
            {
                float wave = (float)Math.Sin(p * vibrato * Math.PI);
                if (elasticity <= 0f && wave < 0f) wave = 0f;
                else if (wave < 0f) wave *= Math.Min(1f, elasticity);
                float k = wave * decay;
                return new Vector3(s.x + strength.x * k, s.y + strength.y * k, s.z + strength.z * k);
            }
            Vector3 d = directions[Math.Min(directions.Length - 1, (int)(p * (directions.Length - 1)))];
            return new Vector3(s.x + strength.x * d.x * decay, s.y + strength.y * d.y * decay, s.z + strength.z * d.z * decay);
        }
    }
}
