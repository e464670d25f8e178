// Stand-in for Unity's engine (UnityEngine, UnityEngine.SceneManagement): time, input, prefs,
// logging, GUI, render settings, coroutine waits and scene loading, as the scripts call them.
// Prefs live in memory; GUI and render settings only keep what was drawn or set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled: nothing moves or counts down while timeScale is 0.</summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode
    {
        None,
        Escape,
        UpArrow
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.down.Contains(key);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public static class GUI
    {
        public static void Box(Rect position, string text) => Host.GuiTexts.Add(text);

        public static void Label(Rect position, string text) => Host.GuiTexts.Add(text);
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientLight;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The old scene's objects go at the end of the frame; then Host.SceneLoaded builds the new one.</summary>
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Host.sceneName };
    }
}
