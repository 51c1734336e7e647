// Stand-in for Unity's device and settings classes (UnityEngine core and input modules): QualitySettings (level and
// vSyncCount kept as state), SystemInfo (read from this machine), TouchScreenKeyboard (never shown on this desktop
// machine), the legacy Input (key, mouse-button and axis state) and KeyCode.
// Stand-in only: Input.SetKey, Input.SetMouseButton and Input.SetAxis let the host or a test press keys; a press or
// release made between frames counts as GetKeyDown/GetKeyUp during the next frame that EngineLoop runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum KeyCode
    {
        Tab = 9,
        Escape = 27,
        Space = 32,
        C = 99,
        H = 104,
        J = 106,
        K = 107,
        L = 108,
        F1 = 282,
        LeftShift = 304
    }

    public static class Input
    {
        private static readonly ButtonStates<KeyCode> Keys = new ButtonStates<KeyCode>();
        private static readonly ButtonStates<int> MouseButtons = new ButtonStates<int>();
        private static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => Keys.Held(key);
        public static bool GetKeyDown(KeyCode key) => Keys.Down(key);

        public static bool GetMouseButtonDown(int button) => MouseButtons.Down(button);
        public static bool GetMouseButtonUp(int button) => MouseButtons.Up(button);

        // "Horizontal", "Vertical", ...: 0 until the host or a test sets a value.
        public static float GetAxis(string axisName) => Axes.TryGetValue(axisName, out float value) ? value : 0f;

        // Stand-in only: press (true) or release (false) a key.
        public static void SetKey(KeyCode key, bool pressed) => Keys.Set(key, pressed);

        // Stand-in only: press (true) or release (false) a mouse button (0 left, 1 right, 2 middle).
        public static void SetMouseButton(int button, bool pressed) => MouseButtons.Set(button, pressed);

        // Stand-in only: the value an axis reads, from -1 to 1.
        public static void SetAxis(string axisName, float value) => Axes[axisName] = Mathf.Clamp(value, -1f, 1f);

        // Stand-in only (EngineLoop.Reset): nothing held, no axis value.
        internal static void Reset()
        {
            Keys.Clear();
            MouseButtons.Clear();
            Axes.Clear();
        }

        private class ButtonStates<T>
        {
            private readonly HashSet<T> _held = new HashSet<T>();
            private readonly Dictionary<T, int> _downFrame = new Dictionary<T, int>();
            private readonly Dictionary<T, int> _upFrame = new Dictionary<T, int>();

            public bool Held(T button) => _held.Contains(button);

            public bool Down(T button) => _downFrame.TryGetValue(button, out int frame) && frame == Time.frameCount;

            public bool Up(T button) => _upFrame.TryGetValue(button, out int frame) && frame == Time.frameCount;

            public void Clear()
            {
                _held.Clear();
                _downFrame.Clear();
                _upFrame.Clear();
            }

            public void Set(T button, bool pressed)
            {
                // the change is seen by the next frame the loop runs
                if (pressed && _held.Add(button))
                    _downFrame[button] = Time.frameCount + 1;
                else if (!pressed && _held.Remove(button))
                    _upFrame[button] = Time.frameCount + 1;
            }
        }
    }

    public static class QualitySettings
    {
        private static int _level;

        public static int vSyncCount { get; set; } = 1;

        public static void SetQualityLevel(int index) => _level = index;

        public static int GetQualityLevel() => _level;
    }

    // What the engine reports about the device, taken from this machine. There is no graphics device here.
    public static class SystemInfo
    {
        public static int processorCount => Environment.ProcessorCount;

        // MHz, from /proc/cpuinfo when the system has one.
        public static int processorFrequency
        {
            get
            {
                string mhz = CpuInfo("cpu MHz");
                return mhz != null && double.TryParse(mhz, System.Globalization.NumberStyles.Float,
                    System.Globalization.CultureInfo.InvariantCulture, out double value)
                    ? (int)value
                    : 0;
            }
        }

        public static string processorType => CpuInfo("model name") ?? RuntimeInformation.ProcessArchitecture.ToString();

        // MB
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));

        public static string operatingSystem => RuntimeInformation.OSDescription;

        public static string graphicsDeviceName => "Null Device";

        // MB
        public static int graphicsMemorySize => 0;

        public static int graphicsShaderLevel => 0;

        private static string CpuInfo(string field)
        {
            const string path = "/proc/cpuinfo";
            if (!File.Exists(path))
                return null;
            foreach (string line in File.ReadLines(path))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(0, colon).Trim() == field)
                    return line.Substring(colon + 1).Trim();
            }
            return null;
        }
    }

    // The on-screen keyboard of touch devices; this machine has none, so it is never visible.
    public static class TouchScreenKeyboard
    {
        public static bool visible => false;

        public static Rect area => default;
    }
}
