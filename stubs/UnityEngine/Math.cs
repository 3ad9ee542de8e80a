// Stand-in for Unity's math types (UnityEngine): Vector2, Vector3, Quaternion, Matrix4x4, Mathf,
// Color, Color32, Rect and Ray, as Unity means them (left-handed, degrees, Euler order Z, X, Y).
// System.Numerics does the arithmetic. Not Unity: only what the game and its host call.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal Vector3(Num.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal Num.Vector3 N => new Num.Vector3(x, y, z);
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => N.Length();
        public float sqrMagnitude => N.LengthSquared();
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.N - b.N);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.N * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.N / d);
        // As in Unity, vectors closer than 1e-5 are equal.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => N.GetHashCode();
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.N * b.N);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
        }
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 up => new Vector2(0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
        // The unsigned angle in degrees, 0..180.
        public static float Angle(Vector2 from, Vector2 to)
        {
            float d = from.magnitude * to.magnitude;
            return d < 1e-15f ? 0 : MathF.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / d, -1, 1)) * Mathf.Rad2Deg;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        internal Quaternion(Num.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        internal Num.Quaternion N => new Num.Quaternion(x, y, z, w);
        public static Quaternion identity => new Quaternion(Num.Quaternion.Identity);
        // Z first, then X, then Y.
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, r = this * new Vector3(1, 0, 0), u = this * Vector3.up;
                float ex = MathF.Asin(Math.Clamp(-f.y, -1, 1));
                bool locked = MathF.Abs(f.y) > 0.9999f;
                float ey = locked ? MathF.Atan2(-r.z, r.x) : MathF.Atan2(f.x, f.z);
                float ez = locked ? 0 : MathF.Atan2(r.y, u.y);
                return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
            }
        }
        static float Wrap(float radians)
        {
            float d = radians * Mathf.Rad2Deg % 360;
            return d < 0 ? d + 360 : d;
        }
        public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            if (forward.sqrMagnitude < 1e-10f) return identity;
            Num.Vector3 f = Num.Vector3.Normalize(forward.N), r = Num.Vector3.Cross(upwards.N, f);
            r = r.LengthSquared() < 1e-10f ? Num.Vector3.UnitX : Num.Vector3.Normalize(r);
            Num.Vector3 u = Num.Vector3.Cross(f, r);
            var m = new Num.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
            return new Quaternion(Num.Quaternion.Normalize(Num.Quaternion.CreateFromRotationMatrix(m)));
        }
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
            new Quaternion(Num.Quaternion.Slerp(a.N, b.N, Math.Clamp(t, 0, 1)));
        public static Quaternion Inverse(Quaternion q) => new Quaternion(Num.Quaternion.Inverse(q.N));
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.N * b.N);
        public static Vector3 operator *(Quaternion q, Vector3 v) => new Vector3(Num.Vector3.Transform(v.N, q.N));
    }

    /// <summary>Only GUI.matrix uses it: rotations about a pivot in GUI space.</summary>
    public struct Matrix4x4
    {
        internal Num.Matrix4x4 m;
        public static Matrix4x4 identity => new Matrix4x4 { m = Num.Matrix4x4.Identity };
        /// <summary>
        /// Unity's MultiplyPoint divides by the projective w, which this one skips; the two agree
        /// only for affine matrices.
        /// </summary>
        public Vector3 MultiplyPoint(Vector3 p) => new Vector3(Num.Vector3.Transform(p.N, m));
    }

    public static class Mathf
    {
        public const float PI = MathF.PI, Deg2Rad = PI / 180, Rad2Deg = 180 / PI;
        public static float Abs(float f) => MathF.Abs(f);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
        public static bool Approximately(float a, float b) =>
            MathF.Abs(b - a) < MathF.Max(1e-6f * MathF.Max(MathF.Abs(a), MathF.Abs(b)), float.Epsilon * 8);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
        public static Color red => new Color(1, 0, 0, 1);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 center => new Vector2(x + width / 2, y + height / 2);
        public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }
}
