using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.PersistenceBuild.Persistence.PlayerPrefsData
{
    /// <summary>
    /// Small settings kept in PlayerPrefs. A missing int reads 0 and a missing string reads
    /// "Unknown"; a float takes the caller's default.
    /// </summary>
    public static class PersistencePlayerPrefs
    {
        public static void SavePrefsInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }

        public static int LoadPrefsInt(string key)
        {
            return PlayerPrefs.GetInt(key, 0);
        }

        public static void SavePrefsFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
            PlayerPrefs.Save();
        }

        public static float LoadPrefsFloat(string key, float defaultValue)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public static void SavePrefsString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }

        public static string LoadPrefsString(string key)
        {
            return PlayerPrefs.GetString(key, "Unknown");
        }
    }
}
