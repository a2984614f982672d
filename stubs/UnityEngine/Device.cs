// Stand-in for what the engine reads off the device and the clock (Time, Input, Screen, Application,
// SystemInfo, LayerMask). Values come from EngineHost; nothing here talks to a real device.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; }
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = 0;
            timeScale = 1;
            frameCount = 0;
        }

        internal static void Advance(float delta)
        {
            frameCount++;
            unscaledDeltaTime = delta;
            deltaTime = delta * timeScale;
            time += deltaTime;
        }
    }

    public static class Input
    {
        internal static readonly Dictionary<int, bool> buttons = new Dictionary<int, bool>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly Dictionary<int, bool> lastFrame = new Dictionary<int, bool>();
        internal static Vector3 accelerationValue;

        internal static void Reset()
        {
            buttons.Clear();
            axes.Clear();
            lastFrame.Clear();
            accelerationValue = Vector3.zero;
        }

        internal static void EndFrame()
        {
            lastFrame.Clear();
            foreach (var b in buttons)
            {
                lastFrame[b.Key] = b.Value;
            }
        }

        private static bool Held(Dictionary<int, bool> state, int button)
        {
            bool down;
            return state.TryGetValue(button, out down) && down;
        }

        public static bool GetMouseButton(int button) { return Held(buttons, button); }

        /// <summary>True only in the frame the button went down.</summary>
        public static bool GetMouseButtonDown(int button) { return Held(buttons, button) && !Held(lastFrame, button); }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }

        public static Vector3 acceleration { get { return accelerationValue; } }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static int sleepTimeout { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // fullscreen is ignored and the new size applies at once, where Unity switches
            // resolution after the current frame.
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }
        public static string streamingAssetsPath { get { return EngineHost.StreamingAssetsPath; } }
        public static string version { get { return EngineHost.Version; } }
        public static NetworkReachability internetReachability { get { return EngineHost.InternetReachability; } }
        /// <summary>
        /// Always Android here, whatever machine runs the code.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// Stored only; nothing here paces frames by it, unlike Unity, which aims for this rate.
        /// </summary>
        public static int targetFrameRate { get; set; }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public enum RuntimePlatform
    {
        Android = 11,
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The same text on every machine, unlike Unity's identifier of each device.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
        /// <summary>
        /// Fixed values, not read from any graphics device.
        /// </summary>
        public static int graphicsShaderLevel { get { return 30; } }
        public static int processorCount { get { return System.Environment.ProcessorCount; } }
        public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
        public static string graphicsDeviceName { get { return "stand-in renderer"; } }
        public static string graphicsDeviceVersion { get { return "none"; } }
    }

    public struct LayerMask
    {
        internal static readonly Dictionary<string, int> names = new Dictionary<string, int>();

        internal static void Reset()
        {
            names.Clear();
            names["Default"] = 0;
            names["TransparentFX"] = 1;
            names["Ignore Raycast"] = 2;
            names["Water"] = 4;
            names["UI"] = 5;
        }

        /// <summary>-1 for a layer that has no name.</summary>
        public static int NameToLayer(string layerName)
        {
            int layer;
            return names.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }
}
