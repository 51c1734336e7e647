using UnityEngine;

namespace RaldaLor.Scripts.UtilsBuild.Developer_Options
{
    /// <summary>
    /// Global developer switches kept in static fields, so they last for the whole session.
    /// </summary>
    public static class GeneralDeveloperOptions
    {
        ///Blocks options when is true config,
        public static bool lockAllTimes;
    }
}
