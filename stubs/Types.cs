// A plain stand-in for the engine, not the engine: its values, components and services, with only
// the members that the game's scripts call and the host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        // Applies z first, then x, then y, in degrees.
        public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);

        static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            float half = degrees * MathF.PI / 360;
            return new Quaternion(ax * MathF.Sin(half), ay * MathF.Sin(half), az * MathF.Sin(half), MathF.Cos(half));
        }

        // Degrees in 0 to 360, the inverse of Euler.
        public Vector3 eulerAngles
        {
            get
            {
                float sinX = Math.Clamp(2 * (w * x - y * z), -1, 1);
                float ey, ez = 0;
                if (MathF.Abs(sinX) < 0.9999f)
                {
                    ey = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                    ez = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                }
                else ey = MathF.Atan2(2 * (w * y - x * z), 1 - 2 * (y * y + z * z));
                return new Vector3(Degrees(MathF.Asin(sinX)), Degrees(ey), Degrees(ez));
            }
        }

        static float Degrees(float radians)
        {
            float degrees = radians * 180 / MathF.PI % 360;
            return degrees < 0 ? degrees + 360 : degrees;
        }

        // Turns from toward to by at most maxDegreesDelta, the short way round.
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float dot = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w;
            if (dot < 0) { to = new Quaternion(-to.x, -to.y, -to.z, -to.w); dot = -dot; }
            float half = MathF.Acos(Math.Min(dot, 1));
            float angle = half * 360 / MathF.PI;
            if (angle == 0 || angle <= maxDegreesDelta) return to;
            float t = maxDegreesDelta / angle;
            float a = MathF.Sin((1 - t) * half) / MathF.Sin(half), b = MathF.Sin(t * half) / MathF.Sin(half);
            return new Quaternion(a * from.x + b * to.x, a * from.y + b * to.y, a * from.z + b * to.z, a * from.w + b * to.w);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum KeyCode { E, Q }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        // The frame's seconds times timeScale.
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        static HashSet<string> pending = new HashSet<string>(), current = new HashSet<string>();

        // The host's presses and releases; each is seen in the one frame that follows.
        public static void Press(string buttonName) => pending.Add("down " + buttonName);
        public static void Release(string buttonName) => pending.Add("up " + buttonName);
        public static void Press(KeyCode key) => pending.Add("key " + key);

        internal static void NextFrame() => (current, pending) = (pending, new HashSet<string>());

        public static bool GetButtonDown(string buttonName) => current.Contains("down " + buttonName);
        public static bool GetButtonUp(string buttonName) => current.Contains("up " + buttonName);
        public static bool GetKeyDown(KeyCode key) => current.Contains("key " + key);
    }

    public static class Screen
    {
        /// <summary>
        /// These are settable fields here, while Unity's Screen.width and height are read-only.
        /// </summary>
        public static int width = 750, height = 1334;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        // The upper bound is left out.
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        /// <summary>
        /// NextDouble never returns 1, whereas Unity's Random.value can.
        /// </summary>
        public static float value => (float)random.NextDouble();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Holds ints only, in memory for this process; Unity's PlayerPrefs also hold floats and
        /// strings and are saved to disk.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Camera : Component
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public bool mute;

        // What was played, in order: it stands in for the speaker.
        public readonly List<AudioClip> played = new List<AudioClip>();

        /// <summary>
        /// Only records the clip, ignoring volumeScale, mute and AudioListener.volume; Unity plays
        /// it, and also has a form without volumeScale.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
