// Stand-in of the Unity engine (not Unity's code): vectors, maths, random numbers, time, camera,
// mouse and the inspector's header attribute.
using System;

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

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public Vector2 normalized
        {
            // Only a length of exactly zero gives the zero vector in this stub; Unity also returns
            // the zero vector when the length is at or below 1e-5.
            get { float m = magnitude; return m > 0f ? this / m : new Vector2(0f, 0f); }
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (a - b).magnitude;
        }

        /// <summary>t is clamped to 0..1.</summary>
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return a + (b - a) * t;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator *(float d, Vector2 a) { return a * d; }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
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

        public static Vector3 back
        {
            get { return new Vector3(0f, 0f, -1f); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            // As with Vector2, only an exact zero length gives the zero vector here; Unity also
            // returns zero for lengths at or below 1e-5.
            get { float m = magnitude; return m > 0f ? this / m : new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    }

    /// <summary>Only the identity rotation is used: an object's rotation is its transform's z-angle.</summary>
    public struct Quaternion
    {
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }

    public static class Mathf
    {
        /// <summary>1 for zero and above, else -1.</summary>
        public static float Sign(float f)
        {
            return f >= 0f ? 1f : -1f;
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max)
        {
            // A min above max makes System.Random throw here; Unity's Random.Range does not throw
            // for reversed bounds.
            return generator.Next(min, max);
        }

        /// <summary>Both ends are included.</summary>
        public static float Range(float min, float max)
        {
            return min + (float)(generator.Next(0, 1000001) / 1000000.0) * (max - min);
        }
    }

    public static class Time
    {
        /// <summary>Seconds of game time in the current frame: the real step times timeScale.</summary>
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static float timeScale = 1f;
    }

    public class Camera
    {
        public static Camera main { get; } = new Camera();

        /// <summary>Screen units are world units; the depth lands on the game's plane, z = 0.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // The input z is ignored in this stub; Unity treats it as the distance from the camera
            // and projects through the camera's view.
            return new Vector3(position.x, position.y, 0f);
        }
    }

    /// <summary>The mouse is a device: the host sets where it points.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
