// Stand-in for the Unity engine's vectors and maths (Unity is the host program and is not rebuilt).
using System;

namespace UnityEngine
{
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
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var distance = Distance(current, target);
            return distance <= maxDistanceDelta || distance == 0 ? target : current + (target - current) * (maxDistanceDelta / distance);
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        /// <summary>
        /// Each part is printed with default float formatting, unlike Unity, which rounds to a
        /// fixed number of decimals.
        /// </summary>
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
        /// <summary>
        /// Angles can come out negative here. For example, forward (0, 1, 1) gives x of -45, where
        /// Unity's eulerAngles would read 315.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward) => Euler(new Vector3(-(float)Math.Asin(forward.normalized.y) * Mathf.Rad2Deg, (float)Math.Atan2(forward.x, forward.z) * Mathf.Rad2Deg, 0));
        /// <summary>
        /// Where the rotation turns the forward axis: pitched about x, then turned about y.
        /// </summary>
        internal Vector3 forward => new Vector3(Mathf.Sin(eulerAngles.y * Mathf.Deg2Rad) * Mathf.Cos(eulerAngles.x * Mathf.Deg2Rad), -Mathf.Sin(eulerAngles.x * Mathf.Deg2Rad), Mathf.Cos(eulerAngles.y * Mathf.Deg2Rad) * Mathf.Cos(eulerAngles.x * Mathf.Deg2Rad));
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public const float Deg2Rad = (float)(Math.PI / 180);
        public const float Rad2Deg = (float)(180 / Math.PI);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
    }
}
