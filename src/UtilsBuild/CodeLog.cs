/// <summary>
/// Only for comments in log
/// </summary>
namespace RaldaLor.Scripts.UtilsBuild
{
    /// <summary>
    /// These const strings are copied into each caller at compile time, so edits reach other
    /// assemblies only after those are rebuilt.
    /// </summary>
    public static class CodeLog
    {
        //Errors
        //Warnings
        //Logs
        //Debugs
        public const string Error505 ="Duplicate instance, please fix it";
        public const string LeaderBoardFail ="The connection with leaderboard fail, please try again.";
        public const string ErrorNoRange ="Range beetween value is not valid, please check!";
        public const string NullError ="The component is not set, please fix it";


        //Advertising
        public const string AdsView = "View ads rewards";


        //Chat
        public const string AlreadyChatConnectRoom = "You are already in the chat room";
        /// <summary>
        /// The color tag is Unity rich text; it shows as colour where rich text is supported, and
        /// otherwise the tags print as written.
        /// </summary>
        public const string ConnectedToRoom = "Connected Chat To Server <color=#3dfc03>connected</color>";
        public const string ConnectWithError = "Cannot connect To Chat <color=##fa1603>failed</color>";
        public const string ApplicationCloseConnection ="Client chat closed - from Unity Client";
    }
}
