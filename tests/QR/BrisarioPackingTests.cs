/*
 * Round-trip tests of the GARLELOR packers. The password packer must give the input back only with
 * the same four passwords. The general AutoInput packer must store ASCII and Hangul in separate
 * parts. The number codecs must return their input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using GARLELOR;
using Xunit;

namespace Tests.QR
{
    public class BrisarioPackingTests
    {
        const string Sample = "WithPharmP01&#1&#12345678901^1234567890^C^12^3^123456^7^12345678^I^1234567890^K&#1^2^3^4^5&#ABxZ^약^P#n!f^1^2^e";

        [Fact]
        public void PasswordPackingGivesTheInputBackOnlyWithItsPasswords()
        {
            // The four passwords given here must be passed again, in the same order, to the
            // decoder.
            List<byte> packed = new QR2x_BRISARIO_Encoder_Core().QR2x_Encoder(Sample, "p1", "p2", "p3", "p4");

            // Each decode gets its own copy of packed, so the later wrong-password decode reads
            // the same bytes whatever the first call did to its list.
            List<string> back = new QR2x_BRISARIO_Decoder_Core().QR2x_Decoder(new List<byte>(packed), "p1", "p2", "p3", "p4");
            Assert.Equal(Sample, back.Last());
            // The decoder's list starts with "1" and ends with the unpacked text.
            Assert.Equal("1", back[0]);

            string wrong;
            // A wrong first password either throws or yields other text; either way the sample
            // must not come back.
            try { wrong = new QR2x_BRISARIO_Decoder_Core().QR2x_Decoder(new List<byte>(packed), "x1", "p2", "p3", "p4").Last(); }
            catch (Exception ex) { wrong = ex.GetType().Name; }
            Assert.NotEqual(Sample, wrong);

            // A last item without its final field, and a second item whose code has no name and flag marks.
            string shorter = Sample + "^CDyW^정^Q^3^4";
            back = new QR2x_BRISARIO_Decoder_Core().QR2x_Decoder(new QR2x_BRISARIO_Encoder_Core().QR2x_Encoder(shorter, "p1", "p2", "p3", "p4"), "p1", "p2", "p3", "p4");
            // The round trip is not exact here: decoding adds empty #! marks after Q and an empty
            // final field, so the expected text has that filled-in form.
            Assert.Equal(Sample + "^CDyW^정^Q#!^3^4^", back.Last());
        }

        /// <summary>
        /// Reads a one-byte length at at, inflates that many following bytes and moves at past
        /// both. A part is therefore at most 255 packed bytes.
        /// </summary>
        static byte[] Inflate(List<byte> packed, ref int at)
        {
            int len = packed[at++];
            var output = new MemoryStream();
            using (var d = new DeflateStream(new MemoryStream(packed.GetRange(at, len).ToArray()), CompressionMode.Decompress)) d.CopyTo(output);
            at += len;
            return output.ToArray();
        }

        [Fact]
        public void GeneralPackingSplitsAsciiFromHangul()
        {
            // The packed bytes hold a first deflated part, then a deflated part with the ASCII
            // characters of every field, then a length byte and the Hangul in usage form. The
            // separators appear in neither text part: "AB;약x;정" gives "ABx" and "약정".
            List<byte> packed = new QR2x_AutoInput_Encoder_Core_General().QR2x_AutoInput_Encoder("AB;약x;정", 0, ";");
            int at = 0;
            // The first part is skipped without checking its contents.
            Inflate(packed, ref at);
            Assert.Equal("ABx", Encoding.ASCII.GetString(Inflate(packed, ref at)));
            int len = packed[at++];
            Assert.Equal("약정", Decompression_QR2x.DeCompress_by_ver_usage(packed.GetRange(at, len)));

            // Two-byte characters (µ) are one character, as the three-byte Hangul are.
            packed = new QR2x_AutoInput_Encoder_Core_General().QR2x_AutoInput_Encoder("정;5µg", 0, ";");
            at = 0;
            Inflate(packed, ref at);
            Assert.Equal("5g", Encoding.ASCII.GetString(Inflate(packed, ref at)));
            // The same length-then-bytes read as above, done inline.
            Assert.Equal("정µ", Decompression_QR2x.DeCompress_by_ver_usage(packed.GetRange(at + 1, packed[at])));
        }

        [Fact]
        public void NumberCodesGiveTheirInputBack()
        {
            const string digits = "1;2;3;4;5;@0987650;";
            // The number codec keeps the @ mark and the trailing separator.
            Assert.Equal(digits, new num_decompressor().num_decompress(new num_compressor().num_compress(digits)));

            var values = new List<int> { 1, 2, 3, 4, 17, 300, 37347 };
            Assert.Equal(values, BL_alpha.Decode(BL_alpha.Encode(values)));
            // BL_beta must be given the same second argument to Encode and Decode.
            Assert.Equal(values, BL_beta.Decode(BL_beta.Encode(values, 3), 3));
            Assert.Equal(300, BL_beta.Decode(BL_beta.Encode(300, 9), 9));
        }
    }
}
