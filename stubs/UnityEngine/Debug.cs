// Stand-in for Unity's Debug log (UnityEngine core module) and LogType: messages go to the console (stdout) and are
// handed to Application.logMessageReceived / logMessageReceivedThreaded as (condition, stackTrace, LogType).
using System;
using System.Diagnostics;

namespace UnityEngine
{
    /// <summary>
    /// Each log call ends in Write, which prints one console line and raises the Application log
    /// events with the caller stack. A context only appends its name here, whereas Unity uses it to
    /// highlight the object in the editor, and LogType lacks Unity's Assert value 1.
    /// </summary>
    public enum LogType
    {
        Error = 0,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        private static readonly object ConsoleLock = new object();

        public static void Log(object message) => Write(LogType.Log, message, null);
        public static void Log(object message, Object context) => Write(LogType.Log, message, context);

        public static void LogWarning(object message) => Write(LogType.Warning, message, null);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message, context);

        public static void LogError(object message) => Write(LogType.Error, message, null);
        public static void LogError(object message, Object context) => Write(LogType.Error, message, context);

        public static void LogException(Exception exception) =>
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, null, exception.StackTrace);

        private static void Write(LogType type, object message, Object context) => Write(type, message, context, null);

        private static void Write(LogType type, object message, Object context, string stackTrace)
        {
            string condition = message == null ? "Null" : message.ToString();
            stackTrace = stackTrace ?? CallerStack();

            string line;
            switch (type)
            {
                case LogType.Warning:
                    line = "[Warning] " + condition;
                    break;
                case LogType.Log:
                    line = condition;
                    break;
                default:
                    line = "[" + type + "] " + condition;
                    break;
            }
            // the context object only exists while it has not been destroyed (Unity's null rule)
            if (context != null)
                line += " (" + context.name + ")";

            lock (ConsoleLock)
            {
                Console.Out.WriteLine(line);
            }

            Application.RaiseLogMessage(condition, stackTrace, type);
        }

        // The frames above Debug, one per line, as "Type:Method".
        private static string CallerStack()
        {
            StackFrame[] frames = new StackTrace(1, false).GetFrames();
            var text = new System.Text.StringBuilder();
            foreach (StackFrame frame in frames)
            {
                var method = frame.GetMethod();
                if (method == null || method.DeclaringType == typeof(Debug))
                    continue;
                text.Append(method.DeclaringType != null ? method.DeclaringType.FullName : "?")
                    .Append(':').Append(method.Name).Append('\n');
            }
            return text.ToString();
        }
    }
}
