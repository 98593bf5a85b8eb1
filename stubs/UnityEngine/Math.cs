// Stand-in for Unity's math types: only what the game scripts call, in Unity's conventions
// (left-handed, angles in degrees, Euler angles applied Z, then X, then Y).
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float sqrMagnitude { get { return x * x + y * y; } }
        public float magnitude { get { return MathF.Sqrt(sqrMagnitude); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
        public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return MathF.Sqrt(sqrMagnitude); } }
        public Vector3 normalized { get { Vector3 v = this; v.Normalize(); return v; } }
        internal float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

        public void Normalize() { float m = magnitude; this = m > 1e-5f ? this / m : zero; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        // As in Unity, vectors closer than 1e-5 are equal.
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
        public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }

        internal N.Vector3 Numerics { get { return new N.Vector3(x, y, z); } }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        Quaternion(N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        N.Quaternion Numerics { get { return new N.Quaternion(x, y, z, w); } }

        public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

        // System.Numerics turns roll (Z), then pitch (X), then yaw (Y): Unity's order.
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
        }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward;
                return new Vector3(Degrees(MathF.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(MathF.Atan2(f.x, f.z)),
                    Degrees(MathF.Atan2((this * Vector3.right).y, (this * Vector3.up).y)));
            }
        }

        static float Degrees(float radians)
        {
            float d = radians * Mathf.Rad2Deg % 360;
            return d < 0 ? d + 360 : d;
        }

        // Forward along the given direction with no roll; a zero direction gives the identity.
        public static Quaternion LookRotation(Vector3 forward)
        {
            forward.Normalize();
            return Euler(MathF.Asin(-forward.y) * Mathf.Rad2Deg, MathF.Atan2(forward.x, forward.z) * Mathf.Rad2Deg, 0);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion(N.Quaternion.Slerp(a.Numerics, b.Numerics, Mathf.Clamp01(t)));
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(N.Quaternion.Inverse(q.Numerics)); }
        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.Numerics * b.Numerics); }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            N.Vector3 r = N.Vector3.Transform(v.Numerics, q.Numerics);
            return new Vector3(r.X, r.Y, r.Z);
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;

        public static float Sqrt(float f) { return MathF.Sqrt(f); }
        public static float Pow(float f, float p) { return MathF.Pow(f, p); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp01(float value) { return Math.Clamp(value, 0, 1); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        // Turns the short way round the circle.
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = ((b - a) % 360 + 360) % 360;
            if (delta > 180) delta -= 360;
            return a + delta * Clamp01(t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color red { get { return new Color { r = 1, a = 1 }; } }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The maximum is excluded; Range(0, 0) is 0.
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }
}
