// Stand-in for Unity's Application (UnityEngine core module): data folders of this machine, targetFrameRate,
// isMobilePlatform, Quit and the log-message events that Debug raises.
// Stand-in only: SetDataFolder(string) points persistentDataPath at a folder (tests use a temporary one);
// HasQuit tells the host that Quit() was called.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static string _dataFolder;

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        // Raised by Quit(); the frame loop subscribes to send OnApplicationQuit to the live MonoBehaviours.
        public static event Action quitting;

        public static int targetFrameRate { get; set; } = -1;

        public static bool isMobilePlatform => false;

        public static string persistentDataPath => DataFolder;

        // Stand-in only: true once Quit() was called (until the next SetDataFolder).
        public static bool HasQuit { get; private set; }

        // Stand-in only: where persistentDataPath points (created if missing).
        public static void SetDataFolder(string folder)
        {
            _dataFolder = Path.GetFullPath(folder);
            Directory.CreateDirectory(_dataFolder);
            HasQuit = false;
        }

        public static void Quit()
        {
            HasQuit = true;
            quitting?.Invoke();
        }

        internal static void RaiseLogMessage(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
        }

        private static string DataFolder
        {
            get
            {
                if (_dataFolder == null)
                {
                    _dataFolder = Path.Combine(Environment.CurrentDirectory, "GameData");
                    Directory.CreateDirectory(_dataFolder);
                }
                return _dataFolder;
            }
        }
    }
}
