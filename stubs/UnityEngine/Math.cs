// Stand-in for Unity's math types (vectors, quaternion, matrix, colour, rect, Mathf, Random), in
// Unity's conventions and handing the work on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);

        public float magnitude => Num().Length();
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public void Normalize() => this = normalized;

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.Num() + b.Num());
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.Num() - b.Num());
        public static Vector3 operator -(Vector3 a) => From(-a.Num());
        public static Vector3 operator *(Vector3 a, float d) => From(a.Num() * d);
        public static Vector3 operator /(Vector3 a, float d) => From(a.Num() / d);

        public static float Dot(Vector3 a, Vector3 b) => N.Vector3.Dot(a.Num(), b.Num());
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            return d.magnitude <= maxDistanceDelta ? target : current + d / d.magnitude * maxDistanceDelta;
        }

        // Turns current toward target by at most maxRadiansDelta, and its length by at most
        // maxMagnitudeDelta.
        public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
        {
            N.Vector3 a = N.Vector3.Normalize(current.Num()), b = N.Vector3.Normalize(target.Num());
            float angle = MathF.Acos(Math.Clamp(N.Vector3.Dot(a, b), -1, 1));
            N.Vector3 axis = N.Vector3.Cross(a, b);
            if (axis.LengthSquared() < 1e-12f)
                axis = N.Vector3.Cross(a, Math.Abs(a.X) < 0.9f ? N.Vector3.UnitX : N.Vector3.UnitY);
            N.Vector3 dir = angle <= maxRadiansDelta ? b : N.Vector3.Transform(a, N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), maxRadiansDelta));
            return From(dir) * Mathf.MoveTowards(current.magnitude, target.magnitude, maxMagnitudeDelta);
        }

        internal N.Vector3 Num() => new N.Vector3(x, y, z);
        internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Vector4 operator *(Vector4 a, float d) => From(a.Num() * d);
        public static float Dot(Vector4 a, Vector4 b) => N.Vector4.Dot(a.Num(), b.Num());
        public static implicit operator Vector4(Vector3 v) => new Vector4(v.x, v.y, v.z, 0);

        internal N.Vector4 Num() => new N.Vector4(x, y, z, w);
        internal static Vector4 From(N.Vector4 v) => new Vector4(v.X, v.Y, v.Z, v.W);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Unity's order: z, then x, then y, in degrees.
        public static Quaternion Euler(Vector3 euler) => From(N.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad));

        public Vector3 eulerAngles => new Vector3(Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
            Degrees(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
            Degrees(MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));

        static float Degrees(float radians) => (radians * Mathf.Rad2Deg + 360) % 360;

        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward.magnitude < 1e-6f)
                return identity;
            N.Vector3 z = N.Vector3.Normalize(forward.Num()), x = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, z)), y = N.Vector3.Cross(z, x);
            return From(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(N.Quaternion.Slerp(a.Num(), b.Num(), Math.Clamp(t, 0, 1)));
        internal static Quaternion Inverse(Quaternion q) => From(N.Quaternion.Inverse(q.Num()));

        public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.Num() * b.Num());
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(N.Vector3.Transform(v.Num(), q.Num()));

        internal N.Quaternion Num() => new N.Quaternion(x, y, z, w);
        static Quaternion From(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
    }

    public struct Matrix4x4
    {
        // Unity's rows and columns, used with column vectors.
        internal N.Matrix4x4 m;

        // Column-major, as in Unity: index = row + column * 4.
        public float this[int index] {
            get => m[index % 4, index / 4];
            set => m[index % 4, index / 4] = value;
        }

        public Matrix4x4 inverse {
            get {
                N.Matrix4x4.Invert(m, out N.Matrix4x4 inv);
                return new Matrix4x4 { m = inv };
            }
        }

        public static Vector4 operator *(Matrix4x4 a, Vector4 v) => Vector4.From(N.Vector4.Transform(v.Num(), N.Matrix4x4.Transpose(a.m)));

        public Vector3 MultiplyPoint(Vector3 point)
        {
            Vector4 r = this * new Vector4(point.x, point.y, point.z, 1);
            return new Vector3(r.x, r.y, r.z) / r.w;
        }

        public Vector3 MultiplyVector(Vector3 vector)
        {
            Vector4 r = this * (Vector4)vector;
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red => new Color(1, 0, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        internal bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;

        public static float Sign(float f) => f >= 0 ? 1 : -1;
        public static float Abs(float f) => Math.Abs(f);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Round(float f) => MathF.Round(f);
        public static float MoveTowards(float current, float target, float maxDelta) => Math.Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;
    }

    public static class Random
    {
        /// <summary>
        /// Uses a default-seeded System.Random; this stub offers no way to set the seed, unlike
        /// Unity's Random.InitState.
        /// </summary>
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// max is never returned because NextDouble stays below 1, whereas Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        // max is excluded; reversed bounds give a value between them as well.
        public static int Range(int min, int max) => min + (int)Math.Floor(random.NextDouble() * (max - min));
    }
}
