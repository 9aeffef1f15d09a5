/*
 * Tests BRISARIO's public entry points. QR images are encoded and read back with ZXing. The
 * black-and-white and 1-bit image helpers are checked pixel by pixel. The licence-gated decoders
 * and starters must refuse without a licence, and the licence lookup must give an empty answer
 * when its server cannot be reached. B-format text is converted to the WithPharm form, and the
 * QR_Socket client is run against a TcpListener on a fixed port. Whether a QR image can be written
 * depends on the platform's GDI+, which OneBitLockWorks probes at run time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GARLELOR;
using Xunit;
using ZXing;

namespace Tests.QR
{
    public class EntryPointTests
    {
        /// <summary>
        /// Sections start with ♬ and fields with ♪. Decoding returns everything after the first two
        /// characters, so the tests compare with Substring(2).
        /// </summary>
        const string Prescription = "x♪♬BASE♪1.0.2♪a2♪a3♪a4♪♬HOSP♪a6♪a7♪a8♪a9♪a10♪a11♪a12♪a13♪a14♪♬CUST♪a16♪a17♪a18♪a19♪a20♪a21♪a22♪♬PRES♪a24♪a25♪a26♪a27♪a28♪a29♪a30♪a31♪a32♪a33♪a34♪a35♪♬DOSE♪타이레놀♪e2♪e3♪e4♪e5♪1일3회♪e7♪e8♪e9♪e10♪e11♪e12♪e13♪";
        /// <summary>
        /// Semicolon-separated fields for QRConvert_WithPharm. In the expected output 4500 is 1500
        /// + 3000 and 300 is 200 + 100. The eighth and ninth fields lose their first two digits,
        /// and the ninth also loses its dashes.
        /// </summary>
        const string BFormat = "f1;f2;f3;f4;f5;f6;f7;20231201;123-456-7890123;f10;f11;f12;f13;f14;f15;f16;f17;f18;f19;1500;f21;3000;200;f24;100;f26;f27;f28;f29;f30;2A1;A2;A3;A4;A5;A6;A7;B1;B2;B3;B4;B5;B6;B7;2A1;S2;S3;B1;T2;T3;";

        /// <summary>
        /// The image must be 585×563 at 1 bit per pixel. The text is read as ISO-8859-1 so each
        /// character maps back to one byte, and the leading ES~! is dropped before the bytes are
        /// widened to ushort for the decoder.
        /// </summary>
        static List<ushort> ReadPayload(string path)
        {
            using (Bitmap image = new Bitmap(path))
            {
                Assert.Equal(new Size(585, 563), image.Size);
                Assert.Equal(PixelFormat.Format1bppIndexed, image.PixelFormat);
                BarcodeReader reader = new BarcodeReader { Options = { CharacterSet = "ISO-8859-1", TryHarder = true, PossibleFormats = new[] { BarcodeFormat.QR_CODE } } };
                Result read = reader.Decode(image);
                Assert.StartsWith("ES~!", read.Text);
                return Encoding.GetEncoding("ISO-8859-1").GetBytes(read.Text.Substring(4)).Select(b => (ushort)b).ToList();
            }
        }

        // libgdiplus cannot lock a 24-bit bitmap as Format1bppIndexed, so on Mono QR_EnCoder stops
        // before writing the image and gives 4; on Windows' GDI+ it writes the BMP.
        static bool OneBitLockWorks()
        {
            // Tries the same 1-bit lock QR_EnCoder needs, on a small 24-bit bitmap.
            using (Bitmap probe = new Bitmap(8, 8, PixelFormat.Format24bppRgb))
            {
                try { probe.UnlockBits(probe.LockBits(new Rectangle(0, 0, 8, 8), ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed)); return true; }
                catch (ArgumentException) { return false; }
            }
        }

        [Fact]
        public void QrImagesHoldThePackedPrescription()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
            // Input that is not a prescription gives 4 on every platform, before the platform
            // check.
            Assert.Equal(4, BRISARIO.QR_EnCoder("not a prescription", path));
            if (!OneBitLockWorks())
            {
                Assert.Equal(4, BRISARIO.QR_EnCoder(Prescription, path));
                return;
            }
            Assert.Equal(0, BRISARIO.QR_EnCoder(Prescription, path));
            Assert.Equal(Prescription.Substring(2), QR2x_AutoInput_Decoder_Core.QR2x_AutoInput_Decoder_Ushort(ReadPayload(path), 0));

            Assert.Equal(0, BRISARIO.QR_EnCoder_Test(Prescription, path));
            Assert.Equal(Prescription.Substring(2), QR2x_AutoInput_Decoder_Core.QR2x_AutoInput_Decoder_Ushort(ReadPayload(path), 0));

            // path is a file by now, so no directory can exist beneath it and the write fails with
            // 3.
            Assert.Equal(3, BRISARIO.QR_EnCoder(Prescription, Path.Combine(path, "no", "such.bmp")));
        }

        [Fact]
        public void ImageHelpersGiveBlackAndWhitePixels()
        {
            using (Bitmap colour = new Bitmap(10, 2))
            {
                // Two light pixels and one dark one. Pixels left unset stay at the new bitmap's
                // default of zero.
                colour.SetPixel(0, 0, Color.FromArgb(250, 240, 230));
                colour.SetPixel(1, 0, Color.FromArgb(120, 30, 200));
                colour.SetPixel(9, 1, Color.FromArgb(210, 220, 190));
                Bitmap bw = BRISARIO.make_bw(colour);
                Assert.Equal(new[] { Color.White.ToArgb(), Color.Black.ToArgb(), Color.White.ToArgb() }, new[] { bw.GetPixel(0, 0).ToArgb(), bw.GetPixel(1, 0).ToArgb(), bw.GetPixel(9, 1).ToArgb() });

                Bitmap indexed = BRISARIO.Make1bitIndexed(colour, 0.5F);
                Assert.Equal(PixelFormat.Format1bppIndexed, indexed.PixelFormat);
                BitmapData bits = indexed.LockBits(new Rectangle(0, 0, 10, 2), ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
                byte first = System.Runtime.InteropServices.Marshal.ReadByte(bits.Scan0);
                // Bits run from the top bit of each byte. The first byte of row 0 covers x 0–7, so
                // 0x80 is only pixel (0,0). Byte Stride+1 covers x 8–15 of row 1, so 0x40 is pixel
                // (9,1). Only the two light pixels are set.
                byte secondRow = System.Runtime.InteropServices.Marshal.ReadByte(bits.Scan0, bits.Stride + 1);
                indexed.UnlockBits(bits);
                Assert.Equal(0x80, first);
                Assert.Equal(0x40, secondRow);
            }
        }

        [Fact]
        public void LicenceGatedEntryPointsRefuseWithoutALicence()
        {
            // The payload has the same shape ReadPayload takes out of an image: ES~! followed by
            // the packed bytes, here Base64-encoded.
            string payload = Convert.ToBase64String(Encoding.Default.GetBytes("ES~!").Concat(QR2x_AutoInput_Encoder_Core.QR2x_AutoInput_Encoder_Ushort(Prescription, 0).Select(u => (byte)u)).ToArray());
            Assert.All(new Func<string, string>[] { BRISARIO.QR_DeCoder, BRISARIO.QR_DeCoder_VB, BRISARIO.QR_DeCoder_PB9, BRISARIO.QR_DeCoder_PB11, BRISARIO.QR_DeCoder_PB, BRISARIO.QR_DeCoder_DP },
                decoder => Assert.Equal("10", decoder(payload)));
            Assert.Equal("6", BRISARIO.QR_DeCoder_Test(payload));
            Assert.All(new Func<string, string, string>[] { BRISARIO.QR_Start, BRISARIO.QR_Start_C, BRISARIO.QR_Start_PB9, BRISARIO.QR_Start_VB },
                start => Assert.Equal("10", start("1234567890", "010001")));

            // The licence server is reached through a proxy on a closed port of this machine.
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // Port 9 is closed here, so the licence request fails quickly and GetPharmLicense
            // returns an empty string. The proxy is restored in finally so later tests are
            // unaffected.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
            try { Assert.Equal("", BRISARIO.GetPharmLicense("key", "00-11-22-33-44-55")); }
            finally { WebRequest.DefaultWebProxy = proxy; }
        }

        [Fact]
        public void BFormatIsPackedAndConverted()
        {
            // Thirty-two header fields, h0 to h31, come before the twelve drug fields.
            string header = string.Concat(Enumerable.Range(0, 32).Select(i => "h" + i + ";"));
            BRISARIO.DoTest(header + "C1;C2;졸피뎀정;1일3회;C5;C6;C7;C8;C9;식후;C11;30분;");
            // Too few fields makes DoTest throw ArgumentOutOfRangeException. QRConvert_WithPharm
            // answers "1" instead.
            Assert.Throws<ArgumentOutOfRangeException>(() => BRISARIO.DoTest("h0;h1;h2;"));
            Assert.Equal("WithPharmPIP&#f19&#34567890123^f28^f6^99^4^231201^f16^99999999^f2^f10^f13&#1500^f21^3000^4500^300&#A2^A3^A7#S2!S3^A4^A5^A6^B2^B3^B7#T2!T3^B4^B5^B6", BRISARIO.QRConvert_WithPharm(BFormat));
            Assert.Equal("1", BRISARIO.QRConvert_WithPharm("f1;f2;f3"));
            // Only the first of the two drugs has a substitute line.
            Assert.Contains("&#A2^A3^A7#S2!S3^A4^A5^A6^B2^B3^B7", BRISARIO.QRConvert_WithPharm(BFormat.Replace("2A1;S2;S3;B1;T2;T3;", "1A1;S2;S3;")));
        }
    
        [Fact]
        public void SocketSendsItsMessageAndWritesTheReply()
        {
            // Port 9080 is where QR_Socket connects. The console goes through a synchronized
            // writer because it is polled here while the client writes to it.
            TcpListener listener = new TcpListener(IPAddress.Any, 9080);
            StringWriter console = new StringWriter();
            TextWriter before = Console.Out;
            Console.SetOut(TextWriter.Synchronized(console));
            Socket agent = null;
            try
            {
                // The server is not up yet: the client tries again until it is.
                QR_Socket client = new QR_Socket();
                // The listener is not started yet, so the first connect fails and prints its
                // message before the accept below.
                client.forms();
                Assert.True(SpinWait.SpinUntil(() => console.ToString().Contains("서버 접속 실패"), 5000));
                listener.Start();
                Task<Socket> accepted = listener.AcceptSocketAsync();
                Assert.True(accepted.Wait(5000), console.ToString());
                agent = accepted.Result;
                Assert.True(SpinWait.SpinUntil(() => console.ToString().Contains("서버 접송 성공"), 5000));

                // click1 sends the fixed message in UTF-8. The reply goes back in UTF-16, and the
                // client prints it after "수신 : ".
                client.click1();
                byte[] message = new byte[100];
                agent.ReceiveTimeout = 5000;
                Assert.Equal("This is Test Message From Client", Encoding.UTF8.GetString(message, 0, agent.Receive(message)));

                agent.Send(Encoding.Unicode.GetBytes("처방 수신"));
                Assert.True(SpinWait.SpinUntil(() => console.ToString().Contains("수신 : 처방 수신"), 5000), console.ToString());

                // A reset connection is made again.
                agent.LingerState = new LingerOption(true, 0);
                agent.Close();
                accepted = listener.AcceptSocketAsync();
                Assert.True(accepted.Wait(5000), console.ToString());
                agent = accepted.Result;
            }
            finally
            {
                // Restoring the console and stopping the listener frees the port even when an
                // assertion fails.
                Console.SetOut(before);
                if (agent != null) agent.Close();
                listener.Stop();
            }
        }
    }
}
