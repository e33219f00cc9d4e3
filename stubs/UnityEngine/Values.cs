// Stand-in for the Unity engine's value types and math (vectors, quaternions, colours, rects, Mathf,
// Random) and the engine enums the scripts use: plain C# math, Unity's conventions (degrees, Z-X-Y Euler).
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);
        /// <summary>
        /// Internal here, so code outside this assembly cannot use them, while Unity's up and zero
        /// are public.
        /// </summary>
        internal static Vector3 Up => new Vector3(0f, 1f, 0f);
        internal static Vector3 Zero => new Vector3(0f, 0f, 0f);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).Length;
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        internal static Vector3 Add(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        internal static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        internal float Length => MathF.Sqrt(x * x + y * y + z * z);
        internal Vector3 Normalized { get { float l = Length; return l > 1e-6f ? this * (1f / l) : Zero; } }
        internal Vector3 Abs => new Vector3(MathF.Abs(x), MathF.Abs(y), MathF.Abs(z));
        internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
        internal bool Same(Vector3 o) => x == o.x && y == o.y && z == o.z;

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Quaternion
    {
        internal float qx, qy, qz, qw;
        public Quaternion(float x, float y, float z, float w) { qx = x; qy = y; qz = z; qw = w; }
        /// <summary>
        /// Read-only here, and y cannot be read outside this assembly, while Unity's x, y, z and w
        /// are public writable fields.
        /// </summary>
        public float x => qx;
        public float z => qz;
        public float w => qw;
        internal float y => qy;

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        internal static Quaternion AngleAxis(float degrees, Vector3 axis)
        {
            Vector3 n = axis.Normalized;
            float h = degrees * MathF.PI / 360f;
            float s = MathF.Sin(h);
            return new Quaternion(n.x * s, n.y * s, n.z * s, MathF.Cos(h));
        }

        // Unity's order: rotate about Z, then X, then Y (q = qY * qX * qZ).
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.Up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.qw * b.qx + a.qx * b.qw + a.qy * b.qz - a.qz * b.qy,
            a.qw * b.qy - a.qx * b.qz + a.qy * b.qw + a.qz * b.qx,
            a.qw * b.qz + a.qx * b.qy - a.qy * b.qx + a.qz * b.qw,
            a.qw * b.qw - a.qx * b.qx - a.qy * b.qy - a.qz * b.qz);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v' = v + 2w(u x v) + 2u x (u x v), u = (x, y, z)
            var u = new Vector3(q.qx, q.qy, q.qz);
            Vector3 t = Vector3.Cross(u, v) * 2f;
            return Vector3.Add(Vector3.Add(v, t * q.qw), Vector3.Cross(u, t));
        }

        // Rotation whose forward is dir and whose up is as close to up as possible.
        internal static Quaternion LookRotation(Vector3 dir, Vector3 up)
        {
            Vector3 f = dir.Normalized;
            if (f.Length == 0f) return identity;
            Vector3 r = Vector3.Cross(up, f).Normalized;
            if (r.Length == 0f) r = Vector3.Cross(new Vector3(0f, 0f, -1f), f).Normalized;   // looking straight up/down
            if (r.Length == 0f) r = Vector3.right;
            Vector3 u = Vector3.Cross(f, r);
            return FromBasis(r, u, f);
        }

        static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
        {
            float m00 = r.x, m10 = r.y, m20 = r.z, m01 = u.x, m11 = u.y, m21 = u.z, m02 = f.x, m12 = f.y, m22 = f.z;
            float trace = m00 + m11 + m22;
            if (trace > 0f)
            {
                float s = MathF.Sqrt(trace + 1f) * 2f;
                return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            if (m00 > m11 && m00 > m22)
            {
                float s = MathF.Sqrt(1f + m00 - m11 - m22) * 2f;
                return new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            if (m11 > m22)
            {
                float s = MathF.Sqrt(1f + m11 - m00 - m22) * 2f;
                return new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            float t = MathF.Sqrt(1f + m22 - m00 - m11) * 2f;
            return new Quaternion((m02 + m20) / t, (m12 + m21) / t, 0.25f * t, (m10 - m01) / t);
        }

        // Euler angles in degrees (0..360) in Unity's Z-X-Y convention: the inverse of Euler().
        internal Vector3 ToEuler()
        {
            float m12 = 2f * (qy * qz - qw * qx);
            float ax, ay, az;
            if (MathF.Abs(m12) < 0.99999f)
            {
                ax = MathF.Asin(-m12);
                ay = MathF.Atan2(2f * (qx * qz + qw * qy), 1f - 2f * (qx * qx + qy * qy));
                az = MathF.Atan2(2f * (qx * qy + qw * qz), 1f - 2f * (qx * qx + qz * qz));
            }
            else
            {
                ax = m12 < 0f ? MathF.PI / 2f : -MathF.PI / 2f;
                ay = MathF.Atan2(-2f * (qx * qz - qw * qy), 1f - 2f * (qy * qy + qz * qz));
                az = 0f;
            }
            const float deg = 180f / MathF.PI;
            return new Vector3(Wrap(ax * deg), Wrap(ay * deg), Wrap(az * deg));
        }

        static float Wrap(float a) { a %= 360f; if (a < 0f) a += 360f; return a; }

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", qx, qy, qz, qw);
    }

    public struct Color
    {
        /// <summary>
        /// Only a is public here; Unity's r, g and b are public fields too.
        /// </summary>
        internal float r, g, b;
        public float a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1f);
        public static Color black => new Color(0f, 0f, 0f, 1f);
        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color red => new Color(1f, 0f, 0f, 1f);

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t,
                             from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }

        // Like Unity: equal when the 4-vectors differ by a negligible amount.
        public static bool operator ==(Color p, Color q)
        {
            float dr = p.r - q.r, dg = p.g - q.g, db = p.b - q.b, da = p.a - q.a;
            return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
        }
        public static bool operator !=(Color p, Color q) => !(p == q);
        public override bool Equals(object o) => o is Color c && r == c.r && g == c.g && b == c.b && a == c.a;
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public struct Rect
    {
        float rx, ry, rw, rh;
        public Rect(float x, float y, float width, float height) { rx = x; ry = y; rw = width; rh = height; }
        public float x => rx;
        public float y => ry;
        public float width => rw;
        public float height => rh;
        // Moving the top edge keeps the bottom edge (yMax) where it was.
        public float yMin { get => ry; set { float yMax = ry + rh; ry = value; rh = yMax - value; } }
        internal bool Contains(float px, float py) => px >= rx && px < rx + rw && py >= ry && py < ry + rh;
        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", rx, ry, rw, rh);
    }

    public static class Mathf
    {
        public static float Abs(float f) => MathF.Abs(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = (b - a) % 360f;
            if (delta < 0f) delta += 360f;
            if (delta > 180f) delta -= 360f;
            return a + delta * Clamp01(t);
        }
        public static float Clamp01(float t) => t < 0f ? 0f : t > 1f ? 1f : t;
    }

    public static class Random
    {
        /// <summary>
        /// Fixed seed 1, so every run draws the same sequence, unlike Unity, whose generator starts
        /// from a different seed each run.
        /// </summary>
        internal static System.Random rng = new System.Random(1);
        // Max exclusive, as Unity's integer Range.
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
    }

    public enum KeyCode { C = 99, K = 107, Escape = 27 }
    public enum TouchPhase { Began, Moved, Stationary, Ended }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    /// <summary>
    /// Only Self; Unity also has World = 0, so it cannot be passed to Translate here.
    /// </summary>
    public enum Space { Self = 1 }
    public enum CollisionDetectionMode { Continuous = 1 }
    public enum RigidbodyConstraints { None = 0 }
    public enum AnimationBlendMode { Blend = 0 }
    public enum WrapMode { Once = 1 }
    public enum TextureFormat { RGB24 = 3 }
    public enum TextAnchor { UpperLeft = 0, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5 }
    public enum FontStyle { Normal = 0, Bold = 1 }
}
