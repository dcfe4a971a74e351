// A stand-in for the Unity engine: value types, time, input, logging, the application, saved preferences and sound.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color green => new Color(0, 1, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
    }

    public enum KeyCode { Space, P }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Input
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key);

        // The host's side: an axis as the stick holds it; a key pressed (down this frame, then held) or released.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed)
            {
                down.Add(key);
                held.Add(key);
            }
            else
                held.Remove(key);
        }

        internal static void EndFrame() => down.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// This stub only raises quitting and the process goes on, whereas Unity's Quit ends the
        /// player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Preferences here live only in memory for the process. Unity's PlayerPrefs writes them to
        /// disk.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        static Dictionary<string, float> floats = new Dictionary<string, float>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static float GetFloat(string key, float defaultValue) => floats.GetValueOrDefault(key, defaultValue);
        public static void SetFloat(string key, float value) => floats[key] = value;

        public static void DeleteAll()
        {
            ints.Clear();
            floats.Clear();
        }
    }

    public class AudioClip
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float end;

        // Playing until the clip's length of game time has passed.
        public bool isPlaying => Time.time < end;
        public void PlayOneShot(AudioClip clip) => end = Time.time + clip.length;
    }
}
