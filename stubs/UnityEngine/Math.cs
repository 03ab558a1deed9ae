// Stands in for Unity's engine (see README.md): its math types with Unity's conventions
// (left-handed, degrees, Euler order Z then X then Y), the work done by System.Numerics.
using System;
using System.Globalization;
using N3 = System.Numerics.Vector3;
using NQ = System.Numerics.Quaternion;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, this stub returns NaN components instead of the identity rotation when
    /// `forward` is zero, because `N3.Normalize` divides by zero.
    /// </summary>
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal Vector3(N3 v) : this(v.X, v.Y, v.Z) { }
        internal N3 N { get { return new N3(x, y, z); } }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.N + b.N); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.N - b.N); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.N); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.N * d); }
        public static float Distance(Vector3 a, Vector3 b) { return N3.Distance(a.N, b.N); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        internal Quaternion(NQ q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        internal NQ N { get { return new NQ(x, y, z, w); } }

        public static Quaternion identity { get { return new Quaternion(NQ.Identity); } }
        /// <summary>a * b turns by b, then by a.</summary>
        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.N * b.N); }
        public static Vector3 operator *(Quaternion q, Vector3 v) { return new Vector3(N3.Transform(v.N, q.N)); }
        public static Quaternion Inverse(Quaternion q) { return new Quaternion(NQ.Inverse(q.N)); }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return new Quaternion(NQ.CreateFromAxisAngle(N3.Normalize(axis.N), angle * Mathf.Deg2Rad));
        }
        /// <summary>z degrees about z, then x about x, then y about y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
        }
        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            N3 f = N3.Normalize(forward.N);
            N3 right = N3.Cross(upwards.N, f);
            if (right.LengthSquared() < 1e-9f)
                right = N3.Cross(N3.UnitZ, f);
            right = N3.Normalize(right);
            N3 up = N3.Cross(f, right);
            var m = new System.Numerics.Matrix4x4(right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
            return new Quaternion(NQ.CreateFromRotationMatrix(m));
        }

        /// <summary>In degrees from 0 to 360, read back in Euler's order.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                float m12 = 2 * (y * z - w * x), m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
                float m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y), m20 = 2 * (x * z - w * y), m00 = 1 - 2 * (y * y + z * z);
                float ex = MathF.Asin(Mathf.Clamp(-m12, -1, 1)), ey, ez;
                if (MathF.Abs(m12) < 0.9999f)
                {
                    ey = MathF.Atan2(m02, m22);
                    ez = MathF.Atan2(m10, m11);
                }
                else
                {
                    ey = MathF.Atan2(-m20, m00);
                    ez = 0;
                }
                return new Vector3(Mathf.Repeat(ex / Mathf.Deg2Rad, 360), Mathf.Repeat(ey / Mathf.Deg2Rad, 360), Mathf.Repeat(ez / Mathf.Deg2Rad, 360));
            }
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180;
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
        /// <summary>Lerp along the shorter way round the circle.</summary>
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360);
            if (delta > 180)
                delta -= 360;
            return a + delta * Clamp(t, 0, 1);
        }
        internal static float Repeat(float t, float length) { return t - MathF.Floor(t / length) * length; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class ColorUtility
    {
        /// <summary>"RRGGBB", without '#'.</summary>
        public static string ToHtmlStringRGB(Color c) { return Hex(c.r) + Hex(c.g) + Hex(c.b); }
        static string Hex(float channel) { return ((int)MathF.Round(Mathf.Clamp(channel, 0, 1) * 255)).ToString("X2"); }

        /// <summary>Reads "#RRGGBB".</summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color();
            if (htmlString.Length != 7 || htmlString[0] != '#' || !int.TryParse(htmlString.Substring(1), NumberStyles.AllowHexSpecifier, null, out int rgb))
                return false;
            color = new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
            return true;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector2 textureCoord;
    }
}
