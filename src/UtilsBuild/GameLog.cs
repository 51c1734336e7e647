using UnityEngine;

namespace RaldaLor.Scripts.UtilsBuild
{
    /// <summary>
    /// The game's log entry points; each writes through Debug with an optional context object.
    /// </summary>
    public static class GameLog
    {
        public static void LogMessage(string message, Object context = null)
        {
            Debug.Log(message, context);
        }

        public static void LogWarning(string message, Object context = null)
        {
            Debug.LogWarning(message, context);
        }

        public static void LogError(string message, Object context = null)
        {
            Debug.LogError(message, context);
        }
    }
}
