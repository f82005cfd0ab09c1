// A plain stand-in of the Unity engine, so that the game's scripts run here: vectors and the maths
// that the scripts use.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
    }

    /// <summary>Holds Euler angles; the scripts only pass rotations on.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        /// <summary>
        /// identity is the default value here, with all Euler angles zero; in Unity,
        /// default(Quaternion) is four zeros, which is not identity, and identity is (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity => default;
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);
        public static float Clamp01(float t) => t < 0 ? 0 : t > 1 ? 1 : t;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static int Max(int a, int b) => System.Math.Max(a, b);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>Leaves out max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
