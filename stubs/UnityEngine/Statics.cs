// Stand-in for Unity's static services (Input, Time, Application, PlayerPrefs, Random, Screen), WaitForSeconds and
// the editor attributes, which are only markers here. The host sets the input and the time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        internal static bool down, up, escape;
        internal static float mouseX, mouseY;

        public static bool GetMouseButtonDown(int button) => button == 0 && down;

        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;

        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0f;
    }

    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }

        public static float time => (float)Host.time;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// Loads the level at the end of this frame.
        /// </summary>
        public static void LoadLevel(string name) => Host.level = name;

        public static void OpenURL(string url) => Host.Say("open " + url);

        public static void Quit()
        {
            if (!Host.quit) Host.Say("quit");
            Host.quit = true;
        }
    }

    /// <summary>
    /// Kept in memory, and in a file when the host names one.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        internal static string file;

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Random
    {
        internal static System.Random numbers = new System.Random();

        /// <summary>
        /// From min to max, max excluded.
        /// </summary>
        public static int Range(int min, int max) => max > min ? min + numbers.Next(max - min) : min;

        /// <summary>
        /// From min to max, both included.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * (float)(numbers.Next() / (double)(int.MaxValue - 1));
    }

    public static class Screen
    {
        public static int width => 800;

        public static int height => 480;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}
