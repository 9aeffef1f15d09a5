using System.Security.Cryptography;
using System.Text;

namespace GARLELOR
{
    /// <summary>
    /// 비밀번호로 키를 건 가역 바이트 변환. 비밀번호의 SHA-256 을 키 스트림으로 XOR 하고,
    /// 마지막에 채움 비트 수(0) 한 바이트를 붙인다 (BLED_DECODER 에 그대로 넘긴다).
    /// </summary>
    public static class BLED_ENCODER
    {
        public static byte[] Encode(byte[] data, string pw)
        {
            byte[] result = new byte[data.Length + 1];
            Transform(data, pw, result);
            result[data.Length] = 0;
            return result;
        }

        internal static void Transform(byte[] data, string pw, byte[] result)
        {
            byte[] keyStream;
            using (SHA256 sha = SHA256.Create())
                keyStream = sha.ComputeHash(Encoding.UTF8.GetBytes(pw));
            for (int i = 0; i < data.Length; i++)
                result[i] = (byte)(data[i] ^ keyStream[i % keyStream.Length] ^ (i / keyStream.Length));
        }
    }
}
