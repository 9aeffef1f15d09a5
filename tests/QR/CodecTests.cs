/*
 * A round-trip theory over the GARLELOR text codecs. Each Compress_by_ver variant must be undone
 * by its decoder. The ushort decoder takes the same bytes widened, DALLEVIA decodes usage bytes,
 * and the numdata path is decoded after the test deflates the encoder's output. The cases are
 * mixed text, a single ASCII letter and a single Hangul syllable.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using GARLELOR;
using Xunit;

namespace Tests.QR
{
    public class CodecTests
    {
        /// <summary>
        /// Mixes Hangul, ASCII, Latin accents, a euro sign, a character outside the Basic
        /// Multilingual Plane and trailing empty fields.
        /// </summary>
        const string Mixed = "타이레놀정500mg;1일3회,식후30분;é€😀;;";

        static List<byte> Deflate(byte[] data)
        {
            var ms = new MemoryStream();
            // The stream is read only after the DeflateStream is disposed, which flushes the last
            // block. MemoryStream.ToArray still works after the stream is closed.
            using (var d = new DeflateStream(ms, CompressionLevel.Optimal)) d.Write(data, 0, data.Length);
            return ms.ToArray().ToList();
        }

        [Theory]
        [InlineData(Mixed)]
        [InlineData("A")]
        [InlineData("가")]
        public void DalleviaVariantsGiveTheTextBack(string text)
        {
            Assert.Equal(text, Decompression_QR2x.DeCompress_by_ver(Compression_QR2x.Compress_by_ver(text)));
            Assert.Equal(text, Decompression_QR2x.DeCompress_by_ver_usage(Compression_QR2x.Compress_by_ver_usage(text)));
            Assert.Equal(text, Decompression_QR2x.DeCompress_by_ver_drugname(Compression_QR2x.Compress_by_ver_drugname(text)));
            var usage = Compression_QR2x.Compress_by_ver_usage(text);
            Assert.Equal(text, Decompression_QR2x.DeCompress_by_ver_usage_ushort(usage.Select(b => (ushort)b).ToList()));
            Assert.Equal(text, new DALLEVIA_DECODE_MAIN().DALLEVIA_decode_main_usage_Byte(Compression_QR2x.Compress_by_ver_usage(text)));
            // The numdata encoder's output is not compressed, so the test deflates it before
            // DALLEVIA_decode_numdata, which reads deflated bytes.
            Assert.Equal(text, new DALLEVIA_DECODE_MAIN().DALLEVIA_decode_numdata(Deflate(new DALLEVIA_ENCODE_MAIN().DALLEVIA_encode_main_numdata(text))));
        }
    }
}
