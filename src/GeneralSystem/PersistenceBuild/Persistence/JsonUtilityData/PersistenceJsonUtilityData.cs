/*
 * Maps a folder name and a data name to a .json path under the application's persistent data
 * folder and passes reads and writes to AesEncryption. SaveData writes each value twice, to the
 * file and to a copy in the folder's Recovery subfolder, and GetData falls back to that copy when
 * the main read returns null.
 */
using System.IO;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.Security_Services.AES;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.PersistenceBuild.Persistence.JsonUtilityData
{
    
    /// <summary>
    /// Builds file paths under the player's writable data folder and routes every read and write
    /// through AES encryption, keeping a recovery copy beside each file.
    /// </summary>
    public static class PersistenceJsonUtilityData
    {
        private const string InternalPathGame = "/Data Game";
        
        /// <summary>
        /// Example: folder "Saves" and name "slot" give persistentDataPath + "/Data
        /// Game/Saves/slot.json", since AltDirectorySeparatorChar is '/'.
        /// </summary>
        private static string GetPathFile(string pathFolder, string dataPath) 
        {
            return Application.persistentDataPath + InternalPathGame +
                   Path.AltDirectorySeparatorChar + pathFolder + 
                   Path.AltDirectorySeparatorChar + dataPath + ".json";
        }
        
        private static string GetPathSystem()
        {
            return Application.persistentDataPath;
        }
        
        public static string GetData(string pathFolder, string pathData)
        {
            string data = AesEncryption.ReadData(GetPathFile(pathFolder, pathData));
            if (data != null)
            {
                return data;
            }
                
            // Only a null result triggers the fallback; any non-null text from the main file, even
            // empty, is returned as it is.
            return AesEncryption.ReadRecovery(GetPathFile(pathFolder + "/Recovery", pathData));
        }
        
        public static void SaveData(string data, string pathFolder, string pathData)
        {
            AesEncryption.WriteData(data,GetPathFile(pathFolder, pathData));
            AesEncryption.WriteRecovery(data,GetPathFile(pathFolder + "/Recovery", pathData));
        }
        

        /// <summary>
        /// Creates the folder and its Recovery subfolder that GetPathFile's paths point into;
        /// Directory.CreateDirectory also creates missing parents and leaves existing folders
        /// alone, so repeated calls change nothing.
        /// </summary>
        public static void CreateFolder(string pathFolder)
        {
            Directory.CreateDirectory(GetPathSystem() + InternalPathGame);
            Directory.CreateDirectory(GetPathSystem() + InternalPathGame + "/" + pathFolder);
            Directory.CreateDirectory(GetPathSystem() + InternalPathGame + "/" + pathFolder + "/Recovery");
        }
        
    }
}
