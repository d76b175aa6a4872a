// Stand-in for Unity's engine (UnityEngine): Debug, Application and Screen for a console host.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
        public static void LogWarning(object message) { System.Console.WriteLine("Warning: " + message); }
        public static void LogException(Exception exception) { System.Console.Error.WriteLine(exception); }
    }

    public static class Application
    {
        public static string identifier { get { return "com.example.game"; } }

        /// <summary>Sends OnApplicationQuit to every active script, as the player does when it closes.</summary>
        public static void Quit() { EngineLoop.broadcast("OnApplicationQuit"); }

        public static void OpenURL(string url) { System.Console.WriteLine("OpenURL: " + url); }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }
}
