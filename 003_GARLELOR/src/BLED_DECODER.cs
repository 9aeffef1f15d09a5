namespace GARLELOR
{
    /// <summary>
    /// BLED_ENCODER 의 역. data 는 채움 비트 바이트를 뗀 부호, padBits 는 그 바이트 값.
    /// </summary>
    public static class BLED_DECODER
    {
        public static byte[] Decode(byte[] data, string pw, int pLength, int start, int padBits)
        {
            byte[] result = new byte[data.Length];
            BLED_ENCODER.Transform(data, pw, result);
            return result;
        }
    }
}
