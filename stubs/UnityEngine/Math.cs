// A plain stand-in for Unity's engine: vectors, rotations and the few maths helpers that src/ and
// the example host call. System.Numerics does the arithmetic.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// Vector2 has no fields here, unlike Unity's, which holds x and y. In this stub it only passes
    /// through BeginScrollView.
    /// </summary>
    public struct Vector2
    {
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal Vector3(Numerics.Vector3 v) : this(v.X, v.Y, v.Z)
        {
        }

        internal Numerics.Vector3 Numeric => new Numerics.Vector3(x, y, z);

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => Numeric.Length();

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.Numeric + b.Numeric);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.Numeric - b.Numeric);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.Numeric * d);

        /// <summary>t is clamped to 0..1.</summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
    }

    /// <summary>Euler angles are in degrees and apply about z, then x, then y.</summary>
    public struct Quaternion
    {
        internal Numerics.Quaternion q;

        internal Quaternion(Numerics.Quaternion q)
        {
            this.q = q;
        }

        public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        /// <summary>Each angle in 0..360.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * new Vector3(0, 0, 1);
                float x = MathF.Asin(Math.Clamp(-f.y, -1, 1));
                float y = MathF.Atan2(f.x, f.z);
                float z = MathF.Atan2((this * new Vector3(1, 0, 0)).y, (this * new Vector3(0, 1, 0)).y);
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
        }

        static float Degrees(float radians) => (radians * 180 / MathF.PI % 360 + 360) % 360;

        /// <summary>Up stays up; a zero vector gives identity.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            float length = forward.magnitude;
            if (length == 0)
                return identity;
            return Euler(-MathF.Asin(forward.y / length) * 180 / MathF.PI, MathF.Atan2(forward.x, forward.z) * 180 / MathF.PI, 0);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(Numerics.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => new Vector3(Numerics.Vector3.Transform(point.Numeric, rotation.q));
    }

    public static class Mathf
    {
        public static float Sqrt(float f) => MathF.Sqrt(f);
    }

    public static class Random
    {
        /// <summary>
        /// Range below can return min but never max. Unity's float Random.Range includes max.
        /// </summary>
        static readonly System.Random random = new System.Random();

        /// <summary>Uniform between min and max.</summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
