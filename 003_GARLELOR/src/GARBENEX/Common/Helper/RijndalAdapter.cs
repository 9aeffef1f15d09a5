/*
 * Encrypts and decrypts strings with Rijndael set to a 128-bit key and block, CBC mode and PKCS7
 * padding. The constructor fixes the key bytes once, and each call builds a new Rijndael object
 * from them.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace GARBENEX.Common.Helper
{
    /// <summary>
    /// AES-128 (Rijndael, CBC, PKCS7) 문자열 암복호화.
    /// 키와 IV 는 UTF-8(key) 의 앞 16 바이트, 결과는 Base64 (BRISARIO 의 인라인 처리와 같은 방식).
    /// </summary>
    public class RijndalAdapter
    {
        private readonly byte[] _key = new byte[16];

        public RijndalAdapter(string key)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            // A shorter key is padded with zero bytes and a longer one is cut at 16 bytes. For
            // example, a 3-byte key keeps those 3 bytes and gains 13 zeros, and a multibyte UTF-8
            // character can be cut in half.
            Array.Copy(keyBytes, _key, Math.Min(16, keyBytes.Length));
        }

        private RijndaelManaged Create()
        {
            return new RijndaelManaged { Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7, KeySize = 128, BlockSize = 128, Key = _key, IV = _key };
        }

        public string Encrypt(string plain)
        {
            byte[] data = Encoding.UTF8.GetBytes(plain);
            using (RijndaelManaged rm = Create())
            using (ICryptoTransform t = rm.CreateEncryptor())
                return Convert.ToBase64String(t.TransformFinalBlock(data, 0, data.Length));
        }

        public string Decrypt(string cipher)
        {
            // Nothing is caught here, unlike SecurityManager.TryDecrypt: bad Base64 throws
            // FormatException, and a wrong key usually throws CryptographicException.
            byte[] data = Convert.FromBase64String(cipher);
            using (RijndaelManaged rm = Create())
            using (ICryptoTransform t = rm.CreateDecryptor())
                return Encoding.UTF8.GetString(t.TransformFinalBlock(data, 0, data.Length));
        }
    }
}
