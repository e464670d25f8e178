// Stand-in for Unity's engine (UnityEngine): the value types the scripts use, Vector3, Quaternion,
// Color and Rect, written from their callers. Rotations use Unity's convention (Euler angles in
// degrees applied z, then x, then y; forward is +z).
using System;
using N = System.Numerics;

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

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 zero => new Vector3(0, 0, 0);
        internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            if (distance <= maxDistanceDelta || distance == 0f)
                return target;
            return current + toTarget * (maxDistanceDelta / distance);
        }

        public override string ToString() => string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        internal N.Quaternion q;

        public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

        /// <summary>The rotation whose forward is the given direction, with y up.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            float flat = MathF.Sqrt(forward.x * forward.x + forward.z * forward.z);
            return Euler(new Vector3(-MathF.Atan2(forward.y, flat) * Rad2Deg, MathF.Atan2(forward.x, forward.z) * Rad2Deg, 0f));
        }

        internal const float Rad2Deg = 180f / MathF.PI;

        internal static Quaternion Euler(Vector3 e) =>
            new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(e.y / Rad2Deg, e.x / Rad2Deg, e.z / Rad2Deg) };

        internal Vector3 eulerAngles
        {
            get
            {
                N.Vector3 fwd = N.Vector3.Transform(N.Vector3.UnitZ, q);
                N.Vector3 right = N.Vector3.Transform(N.Vector3.UnitX, q);
                N.Vector3 up = N.Vector3.Transform(N.Vector3.UnitY, q);
                return new Vector3(Degrees(MathF.Asin(Math.Clamp(-fwd.Y, -1f, 1f))), Degrees(MathF.Atan2(fwd.X, fwd.Z)), Degrees(MathF.Atan2(right.Y, up.Y)));
            }
        }

        static float Degrees(float radians) => ((radians * Rad2Deg) % 360f + 360f) % 360f;

        internal Quaternion Inverse() => new Quaternion { q = N.Quaternion.Inverse(q) };

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };

        public static Vector3 operator *(Quaternion r, Vector3 v)
        {
            N.Vector3 t = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), r.q);
            return new Vector3(t.X, t.Y, t.Z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1f;
        }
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
