// A stand-in for the Unity engine: scenes from the build settings, the UI and the audio mixer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        public string name { get; internal set; }
        internal List<GameObject> objects = new List<GameObject>();
    }

    public static class SceneManager
    {
        internal static Scene active = new Scene { name = "" };
        static string[] paths;

        // The host builds the scene's objects when it is loaded.
        public static event Action<Scene> sceneLoaded;

        internal static string[] scenePaths => paths ??= File.ReadLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "EditorBuildSettings.asset"))
            .Select(line => line.Split("path: ")).Where(parts => parts.Length == 2).Select(parts => parts[1].Trim()).ToArray();

        public static int sceneCountInBuildSettings => scenePaths.Length;

        public static Scene GetActiveScene() => active;

        // Drops the scene's objects: they stay out of Find and of the player loop.
        public static void LoadScene(string sceneName)
        {
            // Loads at once and raises sceneLoaded before returning. Unity completes a load in a
            // later frame.
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active);
        }
    }

    public static class SceneUtility
    {
        public static string GetScenePathByBuildIndex(int buildIndex) => SceneManager.scenePaths[buildIndex];
    }
}

namespace UnityEngine.UI
{
    // The host calls the scripts' button methods as a click would.
    public class Button : Component { }

    public class Image : Component
    {
        public Color color = Color.white;
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer
    {
        Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
