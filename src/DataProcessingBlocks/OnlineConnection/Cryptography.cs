using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using EDI.Constant;

namespace DataProcessingBlocks.OnlineConnection
{
    /// <summary>
    /// Encrypts the tokens and company ids of the saved online connections (AES, base64 text).
    /// The key is made once per user and kept beside the connection files.
    /// </summary>
    public class Cryptography
    {
        #region Private members
        private static readonly object m_KeyLock = new object();
        #endregion

        /// <summary>
        /// The per-user key, made on first use.
        /// </summary>
        private static byte[] GetKey()
        {
            lock (m_KeyLock)
            {
                string folder = Path.Combine(Constants.xpmsgPath, "Axis");
                string keyFile = Path.Combine(folder, "Connection.key");
                if (File.Exists(keyFile))
                {
                    return Convert.FromBase64String(File.ReadAllText(keyFile));
                }
                Directory.CreateDirectory(folder);
                byte[] key = new byte[32];
                using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                {
                    random.GetBytes(key);
                }
                File.WriteAllText(keyFile, Convert.ToBase64String(key));
                return key;
            }
        }

        /// <summary>
        /// The text encrypted, as base64 of a fresh IV and the cipher text; null stays null.
        /// </summary>
        public string Encrypt(string plainText)
        {
            if (plainText == null)
            {
                return null;
            }
            using (Aes aes = Aes.Create())
            {
                aes.Key = GetKey();
                aes.GenerateIV();
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(plainText);
                    byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    byte[] result = new byte[aes.IV.Length + cipher.Length];
                    Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
                    Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
                    return Convert.ToBase64String(result);
                }
            }
        }

        /// <summary>
        /// The text Encrypt gave, decrypted; null stays null.
        /// </summary>
        public string Decrypt(string cipherText)
        {
            if (cipherText == null)
            {
                return null;
            }
            byte[] data = Convert.FromBase64String(cipherText);
            using (Aes aes = Aes.Create())
            {
                aes.Key = GetKey();
                byte[] iv = new byte[aes.BlockSize / 8];
                Buffer.BlockCopy(data, 0, iv, 0, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
                }
            }
        }
    }
}
