// Stand-in for Unity's UnityEngine, which can't be had here: the vectors, rays and maths that the game
// calls, and no more.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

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

        public static Vector3 operator *(Vector3 vector, float factor)
        {
            return new Vector3(vector.x * factor, vector.y * factor, vector.z * factor);
        }
    }

    public static class Mathf
    {
        public static float Abs(float value)
        {
            return System.Math.Abs(value);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    /// <summary>
    /// A ray from the camera's plane, always along +z.
    /// </summary>
    public struct Ray
    {
        public Vector3 origin;

        public Ray(Vector3 origin)
        {
            this.origin = origin;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }
}
