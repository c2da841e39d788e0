// Stand-in for the Unity engine (not Unity itself): time, keys, screen, GUI, saved preferences and scenes.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 1f / 60;
    }

    public enum KeyCode { W, A, S, D, Space, Q, R, Escape, Delete, PageUp }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }

    public static class Application
    {
        public static void Quit() => Engine.HasQuit = true;
    }

    // Draws as text: a label is its text, a button is its caption in brackets.
    public static class GUI
    {
        public static void Label(Rect position, string text) => Engine.screenText.Add(text);

        public static bool Button(Rect position, string text)
        {
            Engine.screenText.Add("[" + text + "]");
            if (Engine.click == null || !text.StartsWith(Engine.click))
                return false;
            Engine.click = null;
            return true;
        }
    }

    // Ints kept in playerprefs.txt in the working folder, one key=value a line.
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, int> ints;

        static Dictionary<string, int> Ints => ints ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => Ints[key] = value;
        public static void DeleteAll() => ints = new Dictionary<string, int>();
        public static void Save() => File.WriteAllLines(FileName, Ints.Select(p => p.Key + "=" + p.Value));
    }
}

namespace UnityEngine.SceneManagement
{
    // The game has one scene, 0: the one that the host loaded.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.loading = true;
    }
}
