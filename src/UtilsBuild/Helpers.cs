using System;
using System.Globalization;
using System.Text;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.Persistence.JsonUtilityData;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace RaldaLor.Scripts.UtilsBuild
{
    /// <summary>
    /// Shared helpers: tag and layer checks, saving through PersistenceJsonUtilityData, random
    /// values, parsing and time formatting, and UI fill updates.
    /// </summary>
    public static class Helpers
    {
        private const string RandomChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>True when value is one of the entries of list (for example a tag among allowed tags).</summary>
        public static bool VerifiedString(string[] list, string value)
        {
            return Array.IndexOf(list, value) >= 0;
        }

        /// <summary>True when the object's layer is one of the layers in the mask.</summary>
        public static bool ValidateLayerMaskForObject(LayerMask layerMask, GameObject gameObject)
        {
            return (layerMask.value & (1 << gameObject.layer)) != 0;
        }

        /// <summary>Logs an error naming the field when the component is not set (or destroyed).</summary>
        public static void ValidateComponents(Object component, string nameComponent, GameObject context)
        {
            if (component == null)
                GameLog.LogError(nameComponent + ": " + CodeLog.NullError, context);
        }

        /// <summary>Text saved under the folder and id, or null when nothing is saved.</summary>
        public static string ReadDataFromJson(FolderEnum folder, string id)
        {
            return PersistenceJsonUtilityData.GetData(folder.ToString(), id);
        }

        public static void SaveDataToJson(string data, FolderEnum folder, string id)
        {
            PersistenceJsonUtilityData.SaveData(data, folder.ToString(), id);
        }

        /// <summary>The object saved as JSON under key in the player data folder, or null when nothing is saved.</summary>
        public static T LoadData<T>(string key) where T : class
        {
            string json = ReadDataFromJson(FolderEnum.PlayerDataFolder, key);
            return json == null ? null : JsonUtility.FromJson<T>(json);
        }

        public static void SaveData<T>(T data, string key)
        {
            SaveDataToJson(JsonUtility.ToJson(data), FolderEnum.PlayerDataFolder, key);
        }

        /// <summary>Random letters and digits, length characters long.</summary>
        public static string RandomStringGenerator(int length)
        {
            var builder = new StringBuilder(length);
            for (int i = 0; i < length; i++)
                builder.Append(RandomChars[Random.Range(0, RandomChars.Length)]);
            return builder.ToString();
        }

        /// <summary>Parses the text of Vector3.ToString(), for example "(1.00, 9.23, 10.23)".</summary>
        public static Vector3 GetVector3(string text)
        {
            string[] parts = text.Trim().TrimStart('(').TrimEnd(')').Split(',');
            return new Vector3(
                float.Parse(parts[0], CultureInfo.InvariantCulture),
                float.Parse(parts[1], CultureInfo.InvariantCulture),
                float.Parse(parts[2], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A point past the player on the line from "from" through the player, as far beyond the
        /// player as the player is from "from", so whatever heads there passes through the player.
        /// </summary>
        public static Vector3 GetExtendPlayerPosition(Vector3 from, Vector3 player)
        {
            return player + (player - from);
        }

        /// <summary>Minutes and seconds, for example 75 gives "01:15".</summary>
        public static string FormatTime(float seconds)
        {
            int total = (int)seconds;
            return (total / 60).ToString("00") + ":" + (total % 60).ToString("00");
        }

        /// <summary>Hours, minutes and seconds, for example 3725 gives "01:02:05".</summary>
        public static string ConvertSecondInHourFormat(float seconds)
        {
            int total = (int)seconds;
            return (total / 3600).ToString("00") + ":" + (total % 3600 / 60).ToString("00") + ":" + (total % 60).ToString("00");
        }

        public static float RandomValueFloat(float min, float max)
        {
            return Random.Range(min, max);
        }

        /// <summary>A random value between min and max, never negative.</summary>
        public static float RandomValuePositiveFloat(float min, float max)
        {
            return Mathf.Abs(Random.Range(min, max));
        }

        /// <summary>Sets the bar's fill; the value is a fraction, 0.5 fills half the bar.</summary>
        public static void UpdateSlow(float value, Image image)
        {
            image.fillAmount = value;
        }

        /// <summary>Sets the same fill on every image of the list.</summary>
        public static void UpdateImageList(Image[] images, float value)
        {
            foreach (var image in images)
                image.fillAmount = value;
        }
    }
}
