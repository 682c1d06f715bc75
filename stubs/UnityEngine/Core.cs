// Stand-in for the Unity engine (not Unity's code): time, screen, input, log, application and enums.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public enum KeyCode { Escape, Space }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum SystemLanguage { English, Russian }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    /// <summary>Pointer and keys as the start program and tests set them; a press or key lasts one frame.</summary>
    public static class Input
    {
        static bool _held, _down;
        static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButton(int button) => button == 0 && _held;
        public static bool GetMouseButtonDown(int button) => button == 0 && _down;
        public static bool GetKeyDown(KeyCode key) => _keys.Contains(key);
        /// <summary>No touch screen here: the pointer is the mouse.</summary>
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");

        /// <summary>Stand-in only: the pointer held or not, at a screen position in pixels.</summary>
        public static void SetPointer(bool held, Vector3 position)
        {
            _down |= held && !_held;
            _held = held;
            mousePosition = position;
        }

        /// <summary>Stand-in only: the key reads as pressed during the next frame.</summary>
        public static void PressKey(KeyCode key) => _keys.Add(key);

        internal static void EndFrame()
        {
            _down = false;
            _keys.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            _held = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("[error] " + message);
    }

    public static class Application
    {
        public static int levelCount => World.SceneCount;
        public static int loadedLevel => World.LoadedScene;
        public static bool runInBackground { get; set; }

        /// <summary>Russian when the system's UI culture is Russian, else English.</summary>
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;

        /// <summary>The scene is loaded at the end of the frame.</summary>
        public static void LoadLevel(int index) => World.RequestLoad(index);
        public static void LoadLevel(string name) => World.RequestLoad(World.SceneIndex(name));

        public static void Quit()
        {
            Console.WriteLine("[app] quit");
            World.QuitRequested = true;
        }

        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
    }
}
