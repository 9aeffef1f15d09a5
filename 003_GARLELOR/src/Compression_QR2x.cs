/*
 * Turns a string into a compressed byte list in two stages. One of three DALLEVIA_ENCODE_MAIN
 * methods first encodes the string to bytes, then Deflate compresses those bytes at the Optimal
 * level. The three public methods differ only in which encoder method they call.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace GARLELOR
{
    /// <summary>
    /// DALLEVIA 로 부호화한 바이트를 Deflate(Optimal) 로 한 번 더 압축한다.
    /// </summary>
    public static class Compression_QR2x
    {
        public static List<byte> Compress_by_ver_usage(string input_data)
        {
            return Deflate(new DALLEVIA_ENCODE_MAIN().DALLEVIA_encode_main_usage(input_data));
        }

        public static List<byte> Compress_by_ver_drugname(string input_data)
        {
            return Deflate(new DALLEVIA_ENCODE_MAIN().DALLEVIA_encode_main_drugname(input_data));
        }

        public static List<byte> Compress_by_ver(string input_data)
        {
            return Deflate(new DALLEVIA_ENCODE_MAIN().DALLEVIA_encode_main(input_data));
        }

        private static List<byte> Deflate(byte[] data)
        {
            MemoryStream memoryStream = new MemoryStream();
            // The DeflateStream must be disposed before ToArray so that its final block is
            // written; ToArray still works on the closed MemoryStream.
            using (DeflateStream deflateStream = new DeflateStream(memoryStream, CompressionLevel.Optimal))
            {
                deflateStream.Write(data, 0, data.Length);
            }
            return new List<byte>(memoryStream.ToArray());
        }
    }
}
