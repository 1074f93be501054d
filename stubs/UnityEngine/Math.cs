// Plain stand-in for the Unity engine (not Unity): vectors, rotations, colours, Mathf and random numbers.
// Rotations hand on to System.Numerics, whose yaw-pitch-roll order is Unity's Euler order.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        /// <summary>
        /// Compares components exactly, while Unity's Vector3 == treats vectors within about 1e-5
        /// of each other as equal. Exact position and velocity checks are therefore stricter here
        /// than in Unity.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object other) { return other is Vector3 v && this == v; }
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        /// <summary>Moves at most maxDistanceDelta towards target; a negative step moves away.</summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            if (distance <= maxDistanceDelta || distance == 0f) { return target; }
            return current + toTarget / distance * maxDistanceDelta;
        }

        internal static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        static System.Numerics.Quaternion ToNumerics(Quaternion q) { return new System.Numerics.Quaternion(q.x, q.y, q.z, q.w); }
        static Quaternion FromNumerics(System.Numerics.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return FromNumerics(ToNumerics(a) * ToNumerics(b));
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var rotated = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), ToNumerics(q));
            return new Vector3(rotated.X, rotated.Y, rotated.Z);
        }

        /// <summary>Degrees; z is applied first, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            const float radians = (float)(Math.PI / 180);
            return FromNumerics(System.Numerics.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians));
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return FromNumerics(System.Numerics.Quaternion.Inverse(ToNumerics(q)));
        }

        /// <summary>The rotation whose forward axis is forward and whose up axis leans to up.</summary>
        internal static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            Vector3 f = forward / forward.magnitude;
            Vector3 r = Vector3.Cross(up, f);
            r = r.magnitude > 0f ? r / r.magnitude : Vector3.right;
            Vector3 u = Vector3.Cross(f, r);
            var rows = new System.Numerics.Matrix4x4(r.x, r.y, r.z, 0, u.x, u.y, u.z, 0, f.x, f.y, f.z, 0, 0, 0, 0, 1);
            return FromNumerics(System.Numerics.Quaternion.CreateFromRotationMatrix(rows));
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color black { get { return new Color(0, 0, 0); } }
    }

    public static class Mathf
    {
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>Both ends included.</summary>
        public static float Range(float min, float max)
        {
            return min + (float)(random.Next() / (double)(int.MaxValue - 1)) * (max - min);
        }

        /// <summary>max excluded.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}
