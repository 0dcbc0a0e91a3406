// Stand-in for the Unity engine: Vector2, Vector3, Quaternion, Color, Mathf and Random.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Holds the vector, rotation and colour value types, with plain float arithmetic. Quaternion
    /// builds a rotation from one half-angle quaternion per axis and reads Euler angles back from
    /// rotation-matrix terms; Mathf and Random are thin wrappers over System.Math and one
    /// System.Random.
    /// </summary>
    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0f, 0f); }
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        /// <summary>
        /// Exact comparison of both components, unlike Unity, where Vector2 == is true whenever the
        /// two vectors are closer than 1e-5.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b)
        {
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Vector2 a, Vector2 b)
        {
            return !(a == b);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public override bool Equals(object other)
        {
            return other is Vector2 && this == (Vector2)other;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2);
        }

        public override string ToString()
        {
            return "(" + x.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + ", "
                + y.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + ")";
        }
    }

    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1f, 1f, 1f); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0f, 1f, 0f); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x / d, a.y / d, a.z / d);
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude < 1e-5f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 && x == ((Vector3)other).x && y == ((Vector3)other).y && z == ((Vector3)other).z;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
        }

        public override string ToString()
        {
            System.Globalization.CultureInfo c = System.Globalization.CultureInfo.InvariantCulture;
            return "(" + x.ToString("F2", c) + ", " + y.ToString("F2", c) + ", " + z.ToString("F2", c) + ")";
        }
    }

    [Serializable]
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        // Unity's order: rotate about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            double d = Math.PI / 180.0;
            Quaternion qx = AxisRotation(1, x * d);
            Quaternion qy = AxisRotation(2, y * d);
            Quaternion qz = AxisRotation(3, z * d);
            return qy * qx * qz;
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        private static Quaternion AxisRotation(int axis, double radians)
        {
            float s = (float)Math.Sin(radians / 2.0);
            float c = (float)Math.Cos(radians / 2.0);
            if (axis == 1)
            {
                return new Quaternion(s, 0f, 0f, c);
            }
            if (axis == 2)
            {
                return new Quaternion(0f, s, 0f, c);
            }
            return new Quaternion(0f, 0f, s, c);
        }

        public Vector3 eulerAngles
        {
            get
            {
                double m12 = 2.0 * (y * z - w * x);
                double m02 = 2.0 * (x * z + w * y);
                double m22 = 1.0 - 2.0 * (x * x + y * y);
                double m10 = 2.0 * (x * y + w * z);
                double m11 = 1.0 - 2.0 * (x * x + z * z);
                double m20 = 2.0 * (x * z - w * y);
                double m00 = 1.0 - 2.0 * (y * y + z * z);
                double sx = Math.Max(-1.0, Math.Min(1.0, -m12));
                double ax = Math.Asin(sx);
                double ay;
                double az;
                if (Math.Abs(sx) < 0.9999999)
                {
                    ay = Math.Atan2(m02, m22);
                    az = Math.Atan2(m10, m11);
                }
                else
                {
                    ay = Math.Atan2(-m20, m00);
                    az = 0.0;
                }
                return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
            }
            set
            {
                this = Euler(value);
            }
        }

        private static float Degrees(double radians)
        {
            double deg = radians * 180.0 / Math.PI;
            deg %= 360.0;
            if (deg < 0.0)
            {
                deg += 360.0;
            }
            if (deg > 359.9999)
            {
                deg = 0.0;
            }
            return (float)(deg + 0.0);
        }

        public static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n <= 0f)
            {
                return identity;
            }
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion p = new Quaternion(v.x, v.y, v.z, 0f);
            Quaternion r = q * p * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        /// <summary>
        /// Abs makes q and -q compare equal here, unlike Unity, which tests only dot &gt; 1 - 1e-6,
        /// so a dot of -1 is not equal there.
        /// </summary>
        public static bool operator ==(Quaternion a, Quaternion b)
        {
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            return Math.Abs(dot) > 0.999999f;
        }

        public static bool operator !=(Quaternion a, Quaternion b)
        {
            return !(a == b);
        }

        /// <summary>
        /// This uses the same dot test as ==, unlike Unity, whose Quaternion.Equals compares the
        /// four components exactly.
        /// </summary>
        public override bool Equals(object other)
        {
            return other is Quaternion && this == (Quaternion)other;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
        }

        /// <summary>
        /// This prints Euler angles in degrees, unlike Unity, which prints the x, y, z and w
        /// components.
        /// </summary>
        public override string ToString()
        {
            return eulerAngles.ToString();
        }
    }

    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }

        public static Color gray
        {
            get { return new Color(0.5f, 0.5f, 0.5f, 1f); }
        }

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(
                from.r + (to.r - from.r) * t,
                from.g + (to.g - from.g) * t,
                from.b + (to.b - from.b) * t,
                from.a + (to.a - from.a) * t);
        }

        public static bool operator ==(Color x, Color y)
        {
            return Math.Abs(x.r - y.r) < 1e-5f && Math.Abs(x.g - y.g) < 1e-5f
                && Math.Abs(x.b - y.b) < 1e-5f && Math.Abs(x.a - y.a) < 1e-5f;
        }

        public static bool operator !=(Color x, Color y)
        {
            return !(x == y);
        }

        /// <summary>
        /// This uses the tolerant per-component test of ==, unlike Unity, whose Color.Equals
        /// compares the four components exactly.
        /// </summary>
        public override bool Equals(object other)
        {
            return other is Color && this == (Color)other;
        }

        public override int GetHashCode()
        {
            return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1);
        }

        public override string ToString()
        {
            System.Globalization.CultureInfo c = System.Globalization.CultureInfo.InvariantCulture;
            return "RGBA(" + r.ToString("F3", c) + ", " + g.ToString("F3", c) + ", " + b.ToString("F3", c) + ", " + a.ToString("F3", c) + ")";
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            if (value < min)
            {
                return min;
            }
            return value > max ? max : value;
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0f, 1f);
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }
    }

    // Seeded with a fixed value so runs are repeatable.
    public static class Random
    {
        private static readonly System.Random generator = new System.Random(12345);

        public static float value
        {
            get { return (float)generator.NextDouble(); }
        }

        /// <summary>
        /// A reversed range returns minInclusive here, unlike Unity, which swaps the two bounds and
        /// draws from the range between them.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive)
            {
                return minInclusive;
            }
            return generator.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = generator.NextDouble() * Math.PI * 2.0;
                double radius = Math.Sqrt(generator.NextDouble());
                return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
            }
        }
    }
}
