using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RaldaLor.Scripts.GeneralSystem.PersistenceBuild.Security_Services.AES
{
    /// <summary>
    /// Writes text to a file encrypted with AES and reads it back. The key and IV are derived from
    /// a fixed application string through SHA-256, so every run of the game reads what an earlier
    /// run wrote. The recovery copy uses the same format as the primary file.
    /// </summary>
    public static class AesEncryption
    {
        private static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes("RaldaLor.Scripts/PersistenceBuild/key"));
        private static readonly byte[] Iv = SHA256.HashData(Encoding.UTF8.GetBytes("RaldaLor.Scripts/PersistenceBuild/iv"))[..16];

        /// <summary>Encrypts data into the file at path, creating its folder when missing.</summary>
        public static void WriteData(string data, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using var aes = Aes.Create();
            aes.Key = Key;
            File.WriteAllBytes(path, aes.EncryptCbc(Encoding.UTF8.GetBytes(data), Iv));
        }

        /// <summary>The decrypted text of the file at path, or null when it is missing or can't be decrypted.</summary>
        public static string ReadData(string path)
        {
            if (!File.Exists(path)) return null;
            try
            {
                using var aes = Aes.Create();
                aes.Key = Key;
                return Encoding.UTF8.GetString(aes.DecryptCbc(File.ReadAllBytes(path), Iv));
            }
            catch (CryptographicException)
            {
                return null;
            }
            catch (IOException)
            {
                return null;
            }
        }

        /// <summary>Writes the recovery copy kept beside the primary file.</summary>
        public static void WriteRecovery(string data, string path)
        {
            WriteData(data, path);
        }

        /// <summary>Reads the recovery copy; null when it is missing or can't be decrypted.</summary>
        public static string ReadRecovery(string path)
        {
            return ReadData(path);
        }
    }
}
