// Stand-in for the Unity engine's math types, which these machines lack: only what the game's
// scripts call. A Quaternion here holds its rotation as three axes (right, up, forward).
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(Dot(this, this));
        /// <summary>
        /// A zero vector gives NaN components in this stub, whereas Unity's normalized returns the
        /// zero vector for a vector too short to normalise.
        /// </summary>
        public Vector3 normalized => this / magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 MoveTowards(Vector3 from, Vector3 to, float step)
        {
            var d = to - from;
            return d.magnitude <= step ? to : from + d.normalized * step;
        }
        public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
    }

    public struct Quaternion
    {
        Vector3 right, up, forward;
        Quaternion(Vector3 r, Vector3 u, Vector3 f) { right = r; up = u; forward = f; }
        public static Quaternion identity => new Quaternion(new Vector3(1, 0, 0), Vector3.up, Vector3.forward);
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            var f = forward.normalized;
            var r = Vector3.Cross(up, f).normalized;
            return new Quaternion(r, Vector3.Cross(f, r), f);
        }
        /// <summary>Turns by angle degrees about axis, e.g. 90 about up takes forward to the right.</summary>
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float a = angle * Mathf.Deg2Rad, c = MathF.Cos(a), s = MathF.Sin(a);
            var k = axis.normalized;
            Vector3 Turn(Vector3 v) => v * c + Vector3.Cross(k, v) * s + k * (Vector3.Dot(k, v) * (1 - c));
            return new Quaternion(Turn(new Vector3(1, 0, 0)), Turn(Vector3.up), Turn(Vector3.forward));
        }
        public static Quaternion Inverse(Quaternion q) => new Quaternion(
            new Vector3(q.right.x, q.up.x, q.forward.x), new Vector3(q.right.y, q.up.y, q.forward.y), new Vector3(q.right.z, q.up.z, q.forward.z));
        public static Vector3 operator *(Quaternion q, Vector3 v) => q.right * v.x + q.up * v.y + q.forward * v.z;
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a * b.right, a * b.up, a * b.forward);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0, 1);
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = MathF.PI / 180;
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
    }
}
