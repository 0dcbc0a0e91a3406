// Stand-in for the Unity engine: Time, Input, KeyCode, Screen, Application, Debug and LogType.
// Time is simulated (1/60 s a frame), and Input is set by the host through its public setters.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;
        internal static double realtimeD;
        private static float delta;
        private static float unscaledDelta;
        private static float scale = 1f;
        private static int frames;

        public static float deltaTime
        {
            get { return delta; }
        }

        public static float unscaledDeltaTime
        {
            get { return unscaledDelta; }
        }

        public static float time
        {
            get { return (float)timeD; }
        }

        /// <summary>
        /// Within a frame this value stays fixed and grows only by the simulated step in Advance,
        /// whereas Unity reads the real clock on each call, so it also moves between calls within
        /// one frame.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return (float)realtimeD; }
        }

        public static int frameCount
        {
            get { return frames; }
        }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float frameSeconds)
        {
            frames++;
            unscaledDelta = frameSeconds;
            delta = frameSeconds * scale;
            timeD += delta;
            realtimeD += frameSeconds;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static bool pointerDown;
        private static bool pointerHeld;
        private static bool pointerUp;
        private static Vector3 pointer;

        public static Vector3 mousePosition
        {
            get { return pointer; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 can read as pressed in this stub; Unity also reports the right and
            // middle buttons for 1 and 2.
            return button == 0 && pointerDown;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && pointerHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && pointerUp;
        }

        // Host side: the key reads as pressed until the end of the next frame.
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        // Host side: presses the pointer at (x, y), or moves it there while it is held.
        public static void PointerAt(float x, float y)
        {
            if (!pointerHeld)
            {
                pointerDown = true;
                pointerHeld = true;
            }
            pointer = new Vector3(x, y, 0f);
        }

        // Host side: lifts the pointer; GetMouseButtonUp is true for the next frame.
        public static void ReleasePointer()
        {
            if (pointerHeld)
            {
                pointerHeld = false;
                pointerUp = true;
            }
        }

        internal static bool PointerWentDown
        {
            get { return pointerDown; }
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            pointerDown = false;
            pointerUp = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The height is fixed at 1920 pixels and never changes, whereas Unity reports the current
        /// screen or window height.
        /// </summary>
        private static int screenHeight = 1920;

        public static int height
        {
            get { return screenHeight; }
        }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceivedThreaded;

        // Raised by Quit; the host stops when it sees it.
        public static event Action quitting;

        public static int targetFrameRate { get; set; } = -1;

        // The setting UNITY_PERSISTENT_DATA_PATH, else a folder under the temp folder.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            PlayerPrefs.Save();
            Action handler = quitting;
            if (handler != null)
            {
                handler();
            }
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback threaded = logMessageReceivedThreaded;
            try
            {
                if (threaded != null)
                {
                    threaded(condition, stackTrace, type);
                }
            }
            catch (Exception e)
            {
                WriteLine("[Error] log handler failed: " + e.Message);
            }
        }

        internal static void WriteLine(string line)
        {
            TextWriter writer = Debug.Output ?? Console.Out;
            writer.WriteLine(line);
        }
    }

    public static class Debug
    {
        private static readonly object gate = new object();

        // Where log lines go; null means Console.Out.
        public static TextWriter Output { get; set; }

        public static void Log(object message)
        {
            Write(LogType.Log, message, string.Empty);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message, string.Empty);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message, new System.Diagnostics.StackTrace(1, false).ToString());
        }

        // Logged as an error, the way the loop reports exceptions thrown by scripts.
        public static void LogException(Exception exception)
        {
            // Log handlers receive LogType.Error here, whereas Unity passes LogType.Exception for
            // LogException.
            Write(LogType.Error, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty);
        }

        private static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (gate)
            {
                string prefix = string.Empty;
                if (type == LogType.Warning)
                {
                    prefix = "[Warning] ";
                }
                else if (type != LogType.Log)
                {
                    prefix = "[Error] ";
                }
                Application.WriteLine(prefix + text);
                Application.RaiseLog(text, stackTrace, type);
            }
        }
    }
}
