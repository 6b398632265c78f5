// Stand-in for the game engine's vector, rotation and colour types (UnityEngine): the members that
// src/ calls, with the math handed to System.Numerics.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => N.Length();
        /// <summary>
        /// A zero vector gives NaN components in this stub, whereas Unity returns zero for a vector
        /// too short to normalize.
        /// </summary>
        public Vector3 normalized => From(Numerics.Vector3.Normalize(N));

        internal Numerics.Vector3 N => new Numerics.Vector3(x, y, z);

        internal static Vector3 From(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        /// <summary>The angle between the two, in degrees.</summary>
        public static float Angle(Vector3 from, Vector3 to)
        {
            float lengths = from.magnitude * to.magnitude;
            if (lengths == 0)
                return 0;
            return MathF.Acos(Mathf.Clamp(Numerics.Vector3.Dot(from.N, to.N) / lengths, -1, 1)) / Mathf.Deg2Rad;
        }

        public static Vector3 Cross(Vector3 a, Vector3 b) => From(Numerics.Vector3.Cross(a.N, b.N));

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.N - b.N);
        public static Vector3 operator *(Vector3 a, float d) => From(a.N * d);
    }

    public struct Quaternion
    {
        internal Numerics.Quaternion q;

        private Quaternion(Numerics.Quaternion q)
        {
            this.q = q;
        }

        public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

        /// <summary>Degrees about z, then x, then y.</summary>
        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad));
        }

        /// <summary>The rotation that turns z onto forward, with y as near upwards as it can be.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            // A zero forward gives a NaN rotation in this stub, whereas Unity logs a message and
            // returns identity.
            Numerics.Vector3 f = Numerics.Vector3.Normalize(forward.N);
            Numerics.Vector3 r = Numerics.Vector3.Normalize(Numerics.Vector3.Cross(upwards.N, f));
            Numerics.Vector3 u = Numerics.Vector3.Cross(f, r);
            return new Quaternion(Numerics.Quaternion.CreateFromRotationMatrix(new Numerics.Matrix4x4(
                r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion(Numerics.Quaternion.Slerp(a.q, b.q, Mathf.Clamp(t, 0, 1)));
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            return Vector3.From(Numerics.Vector3.Transform(point.N, rotation.q));
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180;

        public static float Sin(float f) => MathF.Sin(f);

        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

        /// <summary>1 for zero and above, else -1.</summary>
        public static float Sign(float f) => f >= 0 ? 1 : -1;

        public static float Abs(float f) => MathF.Abs(f);

        public static float Max(float a, float b) => MathF.Max(a, b);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color blue => new Color(0, 0, 1, 1);
        public static Color red => new Color(1, 0, 0, 1);
    }
}
