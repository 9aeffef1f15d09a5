/*
 * Encrypts and decrypts strings with AES in CBC mode, taking both the key and the IV from one
 * SHA-256 hash of the key text. Because the IV depends only on the key, equal plain texts under
 * one key give equal Base64 results. TryDecrypt returns its input unchanged on any failure, so
 * callers cannot tell a failed decryption from a value that was never encrypted.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace YS.Core
{
    /// <summary>
    ///  SecurityManager
    ///  -------
    ///  AES-128 (CBC, PKCS7) 암복호화, 결과는 Base64.
    ///  키와 IV 는 SHA-256(key) 의 앞뒤 16 바이트. 주민번호(13/14자)는 24자로 VarChar(32) 에 들어간다.
    /// </summary>
    public static class SecurityManager
    {
        #region public static string Encrypt(plain, key)
        public static string Encrypt(string plain, string key)
        {
            // A null plain text is encrypted as an empty one, which gives one block of padding and
            // 24 Base64 characters. A 16-character ASCII value needs two blocks (32 bytes) and
            // becomes 44 characters.
            byte[] data = Encoding.UTF8.GetBytes(plain ?? string.Empty);
            using (Aes aes = Create(key))
            using (ICryptoTransform transform = aes.CreateEncryptor())
                return Convert.ToBase64String(transform.TransformFinalBlock(data, 0, data.Length));
        }
        #endregion

        #region public static string TryDecrypt(cipher, key)
        /// <summary>
        ///  복호화. 복호화할 수 없는 값(NULL 이었던 "", 암호화 전의 옛 값)은 그대로 돌려준다.
        /// </summary>
        public static string TryDecrypt(string cipher, string key)
        {
            try
            {
                byte[] data = Convert.FromBase64String(cipher);
                using (Aes aes = Create(key))
                using (ICryptoTransform transform = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(transform.TransformFinalBlock(data, 0, data.Length));
            }
            catch (Exception)
            {
                // Bad Base64, a null input, and the padding error a wrong key usually causes all
                // land here and return the input as it was.
                return cipher;
            }
        }
        #endregion

        private static Aes Create(string key)
        {
            byte[] hash;
            using (SHA256 sha = SHA256.Create())
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? string.Empty));

            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            byte[] keyBytes = new byte[16];
            byte[] ivBytes = new byte[16];
            // Bytes 0–15 of the 32-byte hash become the key, and bytes 16–31 become the IV.
            Array.Copy(hash, 0, keyBytes, 0, 16);
            Array.Copy(hash, 16, ivBytes, 0, 16);
            aes.Key = keyBytes;
            aes.IV = ivBytes;
            return aes;
        }
    }
}
