// Stand-in for the Unity engine: time, screen, touch input, logging and the data folder. The host
// (the example or a test) sets the screen width, the touches and the data folder.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1000;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        private static readonly List<Touch> touches = new List<Touch>();

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        /// <summary>
        /// A finger goes down at screen x, or the finger already down moves there.
        /// </summary>
        public static void Press(float x)
        {
            TouchPhase phase = touches.Count == 0 ? TouchPhase.Began : TouchPhase.Moved;
            touches.Clear();
            touches.Add(new Touch { phase = phase, position = new Vector2(x, 0) });
        }

        public static void Lift()
        {
            for (int i = 0; i < touches.Count; i++)
            {
                touches[i] = new Touch { phase = TouchPhase.Ended, position = touches[i].position };
            }
        }

        /// <summary>
        /// After a step a new or moved finger is held still and a lifted one is gone.
        /// </summary>
        internal static void Advance()
        {
            touches.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < touches.Count; i++)
            {
                touches[i] = new Touch { phase = TouchPhase.Stationary, position = touches[i].position };
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Application
    {
        private static string _persistentDataPath = "save";

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            set { _persistentDataPath = value; }
        }
    }
}
