// Stand-in for Unity's UnityEngine platform classes: Time (the simulated clock), Input/KeyCode (keys typed
// through Player.Key), Screen/ScreenOrientation, Application (persistentDataPath with a setter; OpenURL prints;
// Quit sets Player.QuitRequested), StackTraceLogType, Debug (prints), SystemInfo.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Game time: 1/30 s per frame run, never the wall clock.</summary>
        public static float time { get { return (float)Player.Now; } }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        /// <summary>True during the one frame after the key was typed (Player.Key).</summary>
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && Player.keyDown == key; }
    }

    public enum ScreenOrientation { Unknown, Portrait }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; }
    }

    public enum StackTraceLogType { None, ScriptOnly, Full }

    public static class Application
    {
        static string dataPath;

        /// <summary>Set by the host (tests use a temp folder); by default "PersistentData" beside the program.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null) dataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static StackTraceLogType stackTraceLogType { get; set; }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        public static void Quit() { Player.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
    }
}
