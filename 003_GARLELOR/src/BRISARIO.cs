/*
 * Converts delimited record text to QR images and QR payloads to text, with license checks on
 * decoding. Encoders clean the text, run the QR2x encoder, prepend a four-byte marker, render a
 * captioned QR bitmap and save it as 1-bit BMP. QR_Start variants match the info file's PMCY_INFO
 * ids against their arguments and write an encrypted status that most decoders read first, so a
 * start call must precede decoding. Those decoders then ensure a companion process runs, decrypt
 * the license, decode the scan, confirm the license over HTTP and send the text to a named pipe or
 * a fallback file.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO.Pipes;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using ZXing;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using System.Diagnostics;
using GARBENEX.Common.Helper;

using ZXing.Common;
using ZXing.QrCode;



namespace GARLELOR
{
    /// <summary>
    /// Holds only static members. The QR entry points report outcomes as short codes instead of
    /// throwing. The encoders return 0, 3 or 4 and the start calls return "0" or "10". The decoders
    /// return either the decoded text or a numeric code from "1" to "10".
    /// </summary>
    public class BRISARIO
    {
        /// <summary>
        /// Built once, when the class is initialised, from the PROGRAMFILES variable; a missing
        /// variable concatenates as an empty string. The file is read two ways: as INI keys under
        /// PMCY_INFO by the QR_Start variants, and as plain lines by the decoders, which take the
        /// license from the third line.
        /// </summary>
        public static string pharmInfoPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\Pharminfo.inf";
        /// <summary>
        /// Each QR_Start variant that reaches its id comparison overwrites this file with
        /// RijndalAdapter-encrypted text of the form HHmmss&amp;code. Every decoder except
        /// QR_DeCoder_Test decrypts it and refuses to run unless the code part is 1111.
        /// </summary>
        public static string pharmStatusPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\St.ini";
        /// <summary>
        /// Key text shared by both encryption paths. RijndalAdapter receives it whole for the
        /// status file. The license decryption in the decoders uses its first 16 UTF-8 bytes,
        /// zero-filled when shorter, as both AES key and IV. Changing it leaves existing status and
        /// info files unreadable, and the decoders then return "10" or "6".
        /// </summary>
        public static string key = "YOUR_ENCRYPTION_KEY";
        public static string updateDate = "2021-12-22";

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        public static extern long WritePrivateProfileString(String section, String key, String val, String filePath);

        /// <summary>
        /// Profile reader used by the QR_Start variants. It copies a key's value, or the given
        /// default when the key or file is missing, into the StringBuilder, cut to size characters.
        /// It returns the number of characters copied.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(String section, String key, String def, StringBuilder retVal
            , int size, String filePath);
        public string ConvertJsn(string json_str)
        {
            return "";
        }


        /// <summary>
        /// Parses one ♪- or ;-separated text into three strings. Fixed header fields and repeating
        /// 12-field records are sorted into b_tb, b_ls and d_tb. These are packed into a local byte
        /// list: a record count, two length-prefixed Deflate blocks and a QR2x block with a
        /// two-byte length. The method returns nothing.
        /// </summary>
        public static void DoTest(string input_data)
        {
            // From here on both ♪ and ; act as separators, so a value containing either one shifts
            // every later field.
            string input_qr_tb = input_data.Replace("♪", ";");
            string b_tb = "";
            string b_ls = "";
            string d_tb = "";
            int pos = 0;
            // The search starts at index 1, so field 0 (the text before the first separator) is
            // never read, and a separator at index 0 is not counted. From here each nameN holds
            // field N, counting from 0. A missing separator makes IndexOf return -1, the next
            // Substring gets a negative length and throws, and nothing in this method catches it.
            int next = input_qr_tb.IndexOf(";", pos + 1);
            int next2 = input_qr_tb.IndexOf(";", next + 1);
            string name1 = input_qr_tb.Substring(next + 1, next2 - next - 1);
            int next3 = input_qr_tb.IndexOf(";", next2 + 1);
            string name2 = input_qr_tb.Substring(next2 + 1, next3 - next2 - 1);
            int next4 = input_qr_tb.IndexOf(";", next3 + 1);
            string name3 = input_qr_tb.Substring(next3 + 1, next4 - next3 - 1);
            // The span from next4 to next5 is field 4, which is stepped over and not stored.
            // Fields 13, 20 and 31 are skipped the same way further down.
            int next5 = input_qr_tb.IndexOf(";", next4 + 1);
            int next6 = input_qr_tb.IndexOf(";", next5 + 1);
            string name5 = input_qr_tb.Substring(next5 + 1, next6 - next5 - 1);
            int next7 = input_qr_tb.IndexOf(";", next6 + 1);
            string name6 = input_qr_tb.Substring(next6 + 1, next7 - next6 - 1);
            int next8 = input_qr_tb.IndexOf(";", next7 + 1);
            string name7 = input_qr_tb.Substring(next7 + 1, next8 - next7 - 1);
            int next9 = input_qr_tb.IndexOf(";", next8 + 1);
            string name8 = input_qr_tb.Substring(next8 + 1, next9 - next8 - 1);
            int next10 = input_qr_tb.IndexOf(";", next9 + 1);
            string name9 = input_qr_tb.Substring(next9 + 1, next10 - next9 - 1);
            int next11 = input_qr_tb.IndexOf(";", next10 + 1);
            string name10 = input_qr_tb.Substring(next10 + 1, next11 - next10 - 1);
            int next12 = input_qr_tb.IndexOf(";", next11 + 1);
            string name11 = input_qr_tb.Substring(next11 + 1, next12 - next11 - 1);
            int next13 = input_qr_tb.IndexOf(";", next12 + 1);
            string name12 = input_qr_tb.Substring(next12 + 1, next13 - next12 - 1);
            int next14 = input_qr_tb.IndexOf(";", next13 + 1);
            int next15 = input_qr_tb.IndexOf(";", next14 + 1);
            string name14 = input_qr_tb.Substring(next14 + 1, next15 - next14 - 1);
            int next16 = input_qr_tb.IndexOf(";", next15 + 1);
            string name15 = input_qr_tb.Substring(next15 + 1, next16 - next15 - 1);
            int next17 = input_qr_tb.IndexOf(";", next16 + 1);
            string name16 = input_qr_tb.Substring(next16 + 1, next17 - next16 - 1);
            int next18 = input_qr_tb.IndexOf(";", next17 + 1);
            string name17 = input_qr_tb.Substring(next17 + 1, next18 - next17 - 1);
            int next19 = input_qr_tb.IndexOf(";", next18 + 1);
            string name18 = input_qr_tb.Substring(next18 + 1, next19 - next18 - 1);
            int next20 = input_qr_tb.IndexOf(";", next19 + 1);
            string name19 = input_qr_tb.Substring(next19 + 1, next20 - next19 - 1);
            int next21 = input_qr_tb.IndexOf(";", next20 + 1);
            int next22 = input_qr_tb.IndexOf(";", next21 + 1);
            string name21 = input_qr_tb.Substring(next21 + 1, next22 - next21 - 1);
            int next23 = input_qr_tb.IndexOf(";", next22 + 1);
            string name22 = input_qr_tb.Substring(next22 + 1, next23 - next22 - 1);
            int next24 = input_qr_tb.IndexOf(";", next23 + 1);
            string name23 = input_qr_tb.Substring(next23 + 1, next24 - next23 - 1);
            int next25 = input_qr_tb.IndexOf(";", next24 + 1);
            string name24 = input_qr_tb.Substring(next24 + 1, next25 - next24 - 1);
            int next26 = input_qr_tb.IndexOf(";", next25 + 1);
            string name25 = input_qr_tb.Substring(next25 + 1, next26 - next25 - 1);
            int next27 = input_qr_tb.IndexOf(";", next26 + 1);
            string name26 = input_qr_tb.Substring(next26 + 1, next27 - next26 - 1);
            int next28 = input_qr_tb.IndexOf(";", next27 + 1);
            string name27 = input_qr_tb.Substring(next27 + 1, next28 - next27 - 1);
            int next29 = input_qr_tb.IndexOf(";", next28 + 1);
            string name28 = input_qr_tb.Substring(next28 + 1, next29 - next28 - 1);
            int next30 = input_qr_tb.IndexOf(";", next29 + 1);
            string name29 = input_qr_tb.Substring(next29 + 1, next30 - next29 - 1);
            int next31 = input_qr_tb.IndexOf(";", next30 + 1);
            string name30 = input_qr_tb.Substring(next30 + 1, next31 - next30 - 1);
            // next32 is the 32nd separator and closes the skipped field 31. Everything after it is
            // the record section, so the header always spans 32 separators.
            int next32 = input_qr_tb.IndexOf(";", next31 + 1);

            // b_tb collects 18 header fields in this order: 1, 2, 3, 5, 7, 8, 12, 15, 16, 17, 19,
            // 21, 23, 24, 26, 27, 28, 29, each followed by ;. The loop below appends record fields
            // after them, so reordering these lines changes the compressed bytes.
            b_tb = b_tb + name1 + ";";
            b_tb = b_tb + name2 + ";";
            b_tb = b_tb + name3 + ";";
            b_tb = b_tb + name5 + ";";
            b_tb = b_tb + name7 + ";";
            b_tb = b_tb + name8 + ";";
            b_tb = b_tb + name12 + ";";
            b_tb = b_tb + name15 + ";";
            b_tb = b_tb + name16 + ";";
            b_tb = b_tb + name17 + ";";
            b_tb = b_tb + name19 + ";";
            b_tb = b_tb + name21 + ";";
            b_tb = b_tb + name23 + ";";
            b_tb = b_tb + name24 + ";";
            b_tb = b_tb + name26 + ";";
            b_tb = b_tb + name27 + ";";
            b_tb = b_tb + name28 + ";";
            b_tb = b_tb + name29 + ";";


            // d_tb takes header fields 11, 6, 10, 14 and 18 in that order rather than in field
            // order. It goes to the QR2x compressor instead of Deflate.
            d_tb = d_tb + name11 + ";";
            d_tb = d_tb + name6 + ";";
            d_tb = d_tb + name10 + ";";
            d_tb = d_tb + name14 + ";";
            d_tb = d_tb + name18 + ";";

            // b_ls takes header fields 9, 22, 25 and 30. It is compressed on its own, and its
            // block follows b_tb's in the output.
            b_ls = b_ls + name9 + ";";
            b_ls = b_ls + name22 + ";";
            b_ls = b_ls + name25 + ";";
            b_ls = b_ls + name30 + ";";

            // The record section is zero or more records of 12 fields, each field ending in a
            // separator.
            string this_data = input_qr_tb.Substring(next32 + 1, input_qr_tb.Length - next32 - 1);


            // file_no counts records in a single byte. item_cd and item_name each gather one
            // character per record, taken from that record's third field.
            byte file_no = 0;
            string item_cd = "";
            string item_name = "";
            List<byte> all_result;


            // Each pass reads one record starting at ii. Fields 1–3 and 5–8 go to b_tb, fields 4,
            // 10 and 12 go to d_tb, and field 9 goes to b_ls. Field 11 is skipped.
            for (int ii = 0; ii < this_data.Length; ii++)
            {
                int pos11 = this_data.IndexOf(";", ii);
                // A missing separator ends the loop cleanly only at the start of a record, so
                // trailing text with no separator is ignored. A record cut short after its first
                // field makes a later Substring throw.
                if (pos11 < 0) break;
                string data2_1 = this_data.Substring(ii, pos11 - ii);
                b_tb = b_tb + data2_1 + ";";

                int pos12 = this_data.IndexOf(";", pos11 + 1);
                string data2_2 = this_data.Substring(pos11 + 1, pos12 - pos11 - 1);
                b_tb = b_tb + data2_2 + ";";

                int pos13 = this_data.IndexOf(";", pos12 + 1);
                string data2_3 = this_data.Substring(pos12 + 1, pos13 - pos12 - 1);
                // Takes the first and last characters of field 3: for ABC, item_cd gains A and
                // item_name gains C. An empty field 3 makes Substring(0, 1) throw.
                item_cd += data2_3.Substring(0, 1);
                item_name += data2_3.Substring(data2_3.Length - 1, 1);

                b_tb = b_tb + data2_3 + ";";

                int pos14 = this_data.IndexOf(";", pos13 + 1);
                string data2_4 = this_data.Substring(pos13 + 1, pos14 - pos13 - 1);
                d_tb = d_tb + data2_4 + ";";


                int pos15 = this_data.IndexOf(";", pos14 + 1);
                string data2_5 = this_data.Substring(pos14 + 1, pos15 - pos14 - 1);
                b_tb = b_tb + data2_5 + ";";

                int pos16 = this_data.IndexOf(";", pos15 + 1);
                string data2_6 = this_data.Substring(pos15 + 1, pos16 - pos15 - 1);
                b_tb = b_tb + data2_6 + ";";

                int pos17 = this_data.IndexOf(";", pos16 + 1);
                string data2_7 = this_data.Substring(pos16 + 1, pos17 - pos16 - 1);
                b_tb = b_tb + data2_7 + ";";

                int pos18 = this_data.IndexOf(";", pos17 + 1);
                string data2_8 = this_data.Substring(pos17 + 1, pos18 - pos17 - 1);
                b_tb = b_tb + data2_8 + ";";

                int pos19 = this_data.IndexOf(";", pos18 + 1);
                string data2_9 = this_data.Substring(pos18 + 1, pos19 - pos18 - 1);

                b_ls = b_ls + data2_9 + ";";

                int pos20 = this_data.IndexOf(";", pos19 + 1);
                string data2_10 = this_data.Substring(pos19 + 1, pos20 - pos19 - 1);
                d_tb = d_tb + data2_10 + ";";

                // The span from pos20 to pos21 is field 11, which is skipped. Field 12, between
                // pos21 and pos22, is the one stored as data2_11.
                int pos21 = this_data.IndexOf(";", pos20 + 1);
                int pos22 = this_data.IndexOf(";", pos21 + 1);
                string data2_11 = this_data.Substring(pos21 + 1, pos22 - pos21 - 1);
                file_no++;
                d_tb = d_tb + data2_11 + ";";

                // ii lands on the record's last separator, and the loop's ii++ then steps past it.
                // The next record therefore starts on its first character, not on a separator.
                pos = pos22;
                ii = pos;
            } // for


            //압축
            all_result = new List<byte>();
            // Layout built below: count byte, b_tb length byte, b_tb Deflate bytes, b_ls length
            // byte, b_ls Deflate bytes, QR2x length high byte, low byte, then the QR2x bytes.
            all_result.Add(file_no);



            // Encoding.Default is the ANSI code page on .NET Framework and UTF-8 on .NET Core. The
            // same text can therefore give different bytes, and different compressed blocks, on
            // different systems.
            byte[] data_table = Encoding.Default.GetBytes(b_tb);
            MemoryStream org_data = new MemoryStream(data_table, true);
            MemoryStream compress_data = new MemoryStream();
            // DeflateStream writes raw Deflate data with no zlib or gzip header, so a reader must
            // inflate it as raw Deflate.
            using (DeflateStream df = new DeflateStream(compress_data, CompressionLevel.Optimal))
            {
                org_data.CopyTo(df);
                // Closing the Deflate stream flushes the final compressed block into
                // compress_data; calling ToArray before this would miss it. The close also closes
                // compress_data, but MemoryStream.ToArray still works on a closed stream.
                df.Close();
                var result = compress_data.ToArray();
                // A single length byte holds 0–255. A compressed block of 256 bytes or more makes
                // Convert.ToByte throw OverflowException.
                all_result.Add(Convert.ToByte(result.Length));
                all_result.AddRange(result);
            }

            org_data.Close();
            compress_data.Close();

            byte[] data_ls = Encoding.Default.GetBytes(b_ls);
            MemoryStream org_data2 = new MemoryStream(data_ls, true);
            MemoryStream compress_data2 = new MemoryStream();
            using (DeflateStream df = new DeflateStream(compress_data2, CompressionLevel.Optimal))
            {
                org_data2.CopyTo(df);
                df.Close();
                var result = compress_data2.ToArray();
                all_result.Add(Convert.ToByte(result.Length));
                all_result.AddRange(result);
            }
            org_data2.Close();
            compress_data2.Close();

            // ver_check is fixed to true, so the QR2x branch always runs.
            bool ver_check = true;
            List<byte> data_result;
            if (ver_check == true) //QR2x
            {
                // Compress_by_ver_usage receives d_tb as text. Its result's length is stored in
                // two bytes rather than the single byte used for the Deflate blocks.
                data_result = Compression_QR2x.Compress_by_ver_usage(d_tb);
                // Convert.ToInt16 accepts lengths up to 32767; a longer result throws
                // OverflowException.
                int d_tb_len = Convert.ToInt16(data_result.ToArray().Length);
                // Splits the length into big-endian bytes through a 16-digit binary string. For
                // 300 the string is 0000000100101100, so the high byte is 1 and the low byte is
                // 44.
                string bin_num = Convert.ToString(d_tb_len, 2).PadLeft(16, '0');
                string high_num = bin_num.Substring(0, 8);
                string low_num = bin_num.Substring(8, 8);
                byte high_byte = Convert.ToByte(high_num, 2);
                byte low_byte = Convert.ToByte(low_num, 2);

                all_result.Add(high_byte);
                all_result.Add(low_byte);
                all_result.AddRange(data_result.ToArray());
            }
        }
        /// <summary>
        /// Encodes text into a QR bitmap saved as a BMP at path. It returns 0 on success, 3 if
        /// saving fails and 4 if anything before the save throws. Its steps match QR_EnCoder step
        /// for step.
        /// </summary>
        public static int QR_EnCoder_Test(string Input, string path)
        {
            // An empty or null path falls back to the executing assembly's own file location.
            if (string.IsNullOrEmpty(path))
            {
                path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            }

            try
            {
                // Null or empty input becomes "0", so the encoder never gets an empty request.
                // Whitespace-only input still passes this test, and Trim then empties it.
                if(Input == "" || Input == null)
                {
                    Input = "0";
                }


                var input_data_str = Input;
                input_data_str = input_data_str.Trim();
                // Trim strips only the ends of the text. This call removes every tab, CR and LF
                // inside it as well, so a multi-line record becomes one line before encoding.
                input_data_str = Regex.Replace(input_data_str, @"\t|\n|\r", "");

                // The QR2x encoder returns 16-bit values. Further down they are narrowed to bytes,
                // which keeps only each value's low 8 bits.
                List<ushort> bytes = QR2x_AutoInput_Encoder_Core.QR2x_AutoInput_Encoder_Ushort(input_data_str, 0);

                // Inserting at index 0 in reverse order (3, 2, 1, 0) leaves the four marker bytes
                // at the front in their original order. The decoders drop exactly four leading
                // bytes, so the marker must stay four bytes long.
                byte[] bytes_ES = System.Text.Encoding.Default.GetBytes("ES~!");
                bytes.Insert(0, bytes_ES[3]);
                bytes.Insert(0, bytes_ES[2]);
                bytes.Insert(0, bytes_ES[1]);
                bytes.Insert(0, bytes_ES[0]);



                // ISO-8859-1 maps bytes 0–255 one-to-one onto characters 0–255, so the QR text
                // carries the exact byte values.
                string qrString = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(Array.ConvertAll(bytes.ToArray(), (b) => (byte)b));

                QRCodeWriter writer = new QRCodeWriter();
                IDictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
                // L is the lowest error-correction level, leaving the most room for data at a
                // given symbol version.
                hints.Add(EncodeHintType.ERROR_CORRECTION, ZXing.QrCode.Internal.ErrorCorrectionLevel.L);
                // Requests a 625 by 573 pixel matrix. ZXing scales the modules to fit inside it
                // and pads the rest, so the crop rectangle below depends on these two numbers.
                BitMatrix bitMatrix = writer.encode(qrString, BarcodeFormat.QR_CODE, 625, 573, hints);

                BarcodeWriter barcode = new BarcodeWriter();
                Bitmap qr_bit = barcode.Write(bitMatrix);

                // After the 90° rotation below, a drawing point (x, y) lands at device (-y, x).
                // The point (75, -620) therefore starts the caption at device x 620, y 75. The
                // caption runs downward, with its glyphs extending left from x 620 along the right
                // side.
                PointF moving_point = new PointF(75, -620);

                using (Graphics grap = Graphics.FromImage(qr_bit))
                {
                    // The font is requested by face name. If that face is missing, GDI+
                    // substitutes another, which can change the caption's size.
                    using (Font font = new Font("굴림체", 42, FontStyle.Bold))
                    {
                        grap.RotateTransform(90.0f);
                        grap.DrawString("solmeria 헬스케어", font, Brushes.Black, moving_point);
                    }
                }


                // Keeps columns 35–619 and rows 7–569. The right edge at 620 is where the caption
                // starts, so the caption, which lies left of 620, stays inside the crop.
                Bitmap bit = qr_bit.Clone(new Rectangle(35, 7, 585, 563), PixelFormat.Undefined);
                // Locking with Format1bppIndexed makes GDI+ return a converted 1-bit copy of the
                // pixels. ReadOnly is enough because the data is only wrapped, not changed.
                BitmapData bit_data = bit.LockBits(new Rectangle(0, 0, bit.Width, bit.Height), ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
                // This Bitmap wraps bit_data.Scan0 directly, so it is valid only while bit stays
                // locked. Stride comes from the lock, so each row's padding matches.
                Bitmap bit_output = new Bitmap(585, 563, bit_data.Stride, PixelFormat.Format1bppIndexed, bit_data.Scan0);

                try
                {
                    // The return value of 0 is set here, but the finally block still runs first
                    // and releases every bitmap.
                    bit_output.Save(path, ImageFormat.Bmp);
                    return 0;
                }
                catch (System.Exception e)
                {
                    return 3;
                }
                finally
                {
                    // The order matters. bit_output reads the locked buffer, so it is disposed
                    // before UnlockBits releases that buffer, and bit is unlocked before it is
                    // disposed.
                    bit_output.Dispose();
                    bit.UnlockBits(bit_data);
                    bit.Dispose();
                    qr_bit.Dispose();
                }
            }
            catch (System.Exception e)
            {


                // Covers failures before the save, such as an encoder exception, data too large
                // for a QR symbol, or GDI+ errors while drawing, cropping or locking.
                return 4;
            }
        } //QR_EnCoder_Test


        /// <summary>
        /// Text goes in and a 1-bit BMP at path comes out. It returns 0 on success, 3 when
        /// Bitmap.Save throws and 4 for any earlier exception. There is no license or status check,
        /// so it needs no prior QR_Start call.
        /// </summary>
        public static int QR_EnCoder(string Input, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            }

            try
            {
                if (Input == "" || Input == null)
                {
                    Input = "0";
                }
                
                var input_data_str = Input;
                input_data_str = input_data_str.Trim();
                input_data_str = Regex.Replace(input_data_str, @"\t|\n|\r", "");

                List<ushort> bytes = QR2x_AutoInput_Encoder_Core.QR2x_AutoInput_Encoder_Ushort(input_data_str, 0);

                // For these ASCII characters every ANSI code page and UTF-8 give the same four
                // bytes. The decoders strip them by position without comparing them.
                byte[] bytes_ES = System.Text.Encoding.Default.GetBytes("ES~!");
                bytes.Insert(0, bytes_ES[3]);
                bytes.Insert(0, bytes_ES[2]);
                bytes.Insert(0, bytes_ES[1]);
                bytes.Insert(0, bytes_ES[0]);



                // An encoder value above 255 loses its high byte in this cast. Values must stay
                // within 0–255 for the image to carry them intact.
                string qrString = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(Array.ConvertAll(bytes.ToArray(), (b) => (byte)b));

                QRCodeWriter writer = new QRCodeWriter();
                IDictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
                hints.Add(EncodeHintType.ERROR_CORRECTION, ZXing.QrCode.Internal.ErrorCorrectionLevel.L);
                // Data beyond the largest QR version at level L makes ZXing throw, which reaches
                // the outer catch and returns 4.
                BitMatrix bitMatrix = writer.encode(qrString, BarcodeFormat.QR_CODE, 625, 573, hints);

                BarcodeWriter barcode = new BarcodeWriter();
                Bitmap qr_bit = barcode.Write(bitMatrix);

                PointF moving_point = new PointF(75, -620);

                using (Graphics grap = Graphics.FromImage(qr_bit))
                {
                    using (Font font = new Font("굴림체", 42, FontStyle.Bold))
                    {
                        // The rotation affects only later drawing on this Graphics object, so the
                        // QR modules already in the bitmap keep their orientation.
                        grap.RotateTransform(90.0f);
                        grap.DrawString("solmeria 헬스케어", font, Brushes.Black, moving_point);
                    }
                }


                Bitmap bit = qr_bit.Clone(new Rectangle(35, 7, 585, 563), PixelFormat.Undefined);
                BitmapData bit_data = bit.LockBits(new Rectangle(0, 0, bit.Width, bit.Height), ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
                Bitmap bit_output = new Bitmap(585, 563, bit_data.Stride, PixelFormat.Format1bppIndexed, bit_data.Scan0);

                try
                {
                    // An existing file at path is overwritten.
                    bit_output.Save(path, ImageFormat.Bmp);
                    return 0;
                }
                catch (System.Exception e)
                {
                    return 3;
                }
                finally
                {
                    // bit_output has to go before UnlockBits, because its pixels live in the
                    // buffer that the lock provides.
                    bit_output.Dispose();
                    bit.UnlockBits(bit_data);
                    bit.Dispose();
                    qr_bit.Dispose();
                }
            }
            catch (System.Exception e)
            {


                // The outer catch returns 4 for errors before the save; a failed save is caught
                // separately and returns 3.
                return 4;
            }
        } //QR_EnCoder



        /// <summary>
        /// Builds a new bitmap of the same size in which each pixel is pure black or white. Pixels
        /// are read and written one at a time, and the input is neither changed nor disposed.
        /// </summary>
        public static Bitmap make_bw(Bitmap original)
        {
            Bitmap saveImage = new Bitmap(original.Width, original.Height);
            for (int x = 0; x < original.Width; x++)
            {
                for (int y = 0; y < original.Height; y++)
                {
                    Color pixelColor = original.GetPixel(x, y);
                    // Takes the integer mean of R, G and B and ignores alpha. A mean below 200
                    // turns the pixel black. For (210, 190, 180) the mean is 193, so the pixel
                    // turns black; (220, 210, 200) gives 210 and stays white.
                    int pixelValue = (pixelColor.R + pixelColor.B + pixelColor.G) / 3;
                    if (pixelValue < 200)
                        saveImage.SetPixel(x, y, Color.Black);
                    else
                        saveImage.SetPixel(x, y, Color.White);
                }
            }
            return saveImage;
        }

        /// <summary>
        /// Converts the bitmap to 1 bit with a 0.5 brightness threshold. It saves the result
        /// through the JPEG encoder with colour depth 1, then disposes the caller's bitmap, so
        /// callers must not use that bitmap afterwards.
        /// </summary>
        private static void ImagePixelConvert(Bitmap bitmap, string saveFile)
        {
            // new Bitmap(bitmap) makes a 32-bit copy, so any source pixel format can be read.
            Bitmap bit = Make1bitIndexed(new Bitmap(bitmap), 0.5F);

            EncoderParameters param = new EncoderParameters(1);
            param.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.ColorDepth, (byte)1);
            bit.Save(saveFile, getEncoderInfo("image/jpeg"), param);
            bitmap.Dispose();
        }

        /// <summary>
        /// Searches the installed GDI+ encoders for an exact, case-sensitive MIME type match and
        /// returns null when none matches.
        /// </summary>
        private static ImageCodecInfo getEncoderInfo(string mimeType)
        {
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            for (int j = 0; j < encoders.Length; j++)
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            return null;
        }


        /// <summary>
        /// Creates a 1-bit indexed bitmap the size of b and sets a pixel's bit to 1 whenever its
        /// brightness exceeds the threshold. Pixels at or below the threshold keep the new bitmap's
        /// initial bits. b is only read.
        /// </summary>
        public static Bitmap Make1bitIndexed(Bitmap b, float brightness)
        {
            Bitmap output = new Bitmap(b.Width, b.Height, PixelFormat.Format1bppIndexed);
            BitmapData u = output.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);

            Color c;
            for (int y = 0; y < b.Height; y++)
            {
                for (int x = 0; x < b.Width; x++)
                {
                    c = b.GetPixel(x, y);
                    // GetBrightness is (max + min) / 2 of the RGB channels, scaled to 0–1. For
                    // (200, 200, 200) it is about 0.78, so the bit is set; for (100, 150, 50) it
                    // is 100 / 255 ≈ 0.39, so the bit is left unchanged.
                    if (c.GetBrightness() > brightness)
                    {
                        SetIndexedPixel(x, y, u, true);
                    }
                }
            }

            output.UnlockBits(u);
            return output;

        }

        /// <summary>
        /// Sets or clears one pixel in locked 1-bit data by reading, masking and rewriting one byte
        /// through Scan0. There is no bounds check, so x and y must lie inside the locked area.
        /// </summary>
        public static void SetIndexedPixel(int x, int y, BitmapData bmd, bool pixel)
        {
            // Each row starts at y * Stride and packs 8 pixels per byte. With Stride 76, pixel
            // (10, 2) is in byte 2 * 76 + (10 >> 3) = 153.
            int index = y * bmd.Stride + (x >> 3);
            byte p = Marshal.ReadByte(bmd.Scan0, index);

            // The leftmost pixel of each byte is its most significant bit. For x = 10, x & 7 is 2,
            // so the mask is 0x80 >> 2 = 0x20; clearing uses the inverse, 0xDF.
            byte mask = (byte)(0x80 >> (x & 0x7));
            if (pixel)
                p |= mask;
            else
                p &= (byte)(mask ^ 0xff);

            Marshal.WriteByte(bmd.Scan0, index, p);
        }
        /// <summary>
        /// Checks the license file and the web service, then decodes. It skips the status file, the
        /// companion process and the pipe. A web failure returns "3" instead of the text. Other
        /// codes: "6" license read or decryption failed, "2" or "4" from the web check, "1"
        /// decoding failed.
        /// </summary>
        public static string QR_DeCoder_Test(string input)
        {
             // Holds the same path as the static field, which this local hides.
             string pharmInfoPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\Pharminfo.inf";

            string[] infoStr;
            try
            {
                // Any failure in this block returns "6", including a missing file or one with
                // fewer than three lines.
                infoStr = System.IO.File.ReadAllLines(pharmInfoPath);
                // The license is the third line minus its first nine characters; a shorter line
                // makes Substring throw.
                string licenseKey = infoStr[2].Substring(9);                

                // RijndaelManaged with a 128-bit block is AES. Here it runs AES-128 in CBC mode
                // with PKCS7 padding.
                RijndaelManaged rijn = new RijndaelManaged();
                rijn.Mode = CipherMode.CBC;
                rijn.Padding = PaddingMode.PKCS7;
                rijn.KeySize = 128;
                rijn.BlockSize = 128;

                // The key text is UTF-8 encoded, then cut to or zero-padded up to 16 bytes. A
                // 10-byte key leaves bytes 10–15 zero; a 20-byte key keeps only bytes 0–15.
                byte[] pass = Encoding.UTF8.GetBytes(key);
                byte[] keyBytes = new byte[16];

                int length = pass.Length;
                if (length > keyBytes.Length)
                {
                    length = keyBytes.Length;
                }
                Array.Copy(pass, keyBytes, length);
                rijn.Key = keyBytes;
                // The same 16 bytes act as both key and IV, so the side that encrypted the license
                // must have used that same pair.
                rijn.IV = keyBytes;

                byte[] decode_input = Convert.FromBase64String(licenseKey);
                // A wrong key or altered data usually surfaces here as a padding
                // CryptographicException, which returns "6".
                byte[] decrypt_output = rijn.CreateDecryptor().TransformFinalBlock(decode_input, 0, decode_input.Length);

                string decrypt_input = Encoding.UTF8.GetString(decrypt_output);

                // From here infoStr holds the decrypted fields, not the file lines. Elements 0 and
                // 2 go into the request, so fewer than three fields makes the URL step throw.
                infoStr = decrypt_input.Split('&');
            }
            catch (Exception e)
            {
                return "6";
            }
            using (var client = new WebClient())
            {
                try
                {
                    StringBuilder build = new StringBuilder();

                    // The request path is the base address, then field 0, a fixed 1 and field 2,
                    // separated by slashes.
                    build.Append("https://pharm-api.zentatra.example/Licence/PcInfo/");
                    // AppendFormat treats its argument as a format string, so a field containing {
                    // or } throws FormatException, which ends in "3".
                    build.AppendFormat(infoStr[0] + "/");
                    build.AppendFormat(1.ToString() + "/");
                    build.AppendFormat(infoStr[2]);

                    // DownloadString blocks until the response arrives and throws WebException on
                    // network or HTTP errors.
                    string result2 = client.DownloadString(build.ToString());
                    JObject jsonobj2 = JObject.Parse(result2);
                    // A response without a data property yields null here, and the Type check
                    // below then throws, which also ends in "3".
                    JToken jsonToken2 = jsonobj2["data"];

                    // A JSON null in data returns "2".
                    if (jsonToken2.Type == JTokenType.Null)
                    {
                        return "2";
                    }
                    else if ((jsonToken2.Type == JTokenType.Array && !jsonToken2.HasValues) || (jsonToken2.Type == JTokenType.Object && !jsonToken2.HasValues) || (jsonToken2.Type == JTokenType.String && jsonToken2.ToString() == String.Empty))
                    {
                        // An empty array, empty object or empty string in data returns "4", the
                        // same code as a disabled license.
                        return "4";
                    } //license check


                    string use = string.Empty;
                    // Expects data to be an array whose first element has a useYn property. Only
                    // the exact value N blocks decoding.
                    use = jsonobj2["data"][0]["useYn"].ToString();
                    if (use == "N")
                    {
                        //결과 차단으로 반환
                        return "4";
                    }
                }
                catch (Exception e)
                {
                    // Any exception in the request, the parse or the lookups returns "3". The
                    // returns "2" and "4" above are plain returns, so they pass straight out.
                    return "3";
                }

            }//web connect




            try
            {


                
                List<string> pharmInfo = new List<string>();

                List<UInt16> input16 = new List<UInt16>();
                // The scan arrives as Base64. Each decoded byte is widened to UInt16 because the
                // QR2x decoder takes 16-bit values.
                var input2 = Convert.FromBase64String(input);
                UInt16[] input3 = Array.ConvertAll(input2, (b) => (UInt16)b);

                int input3_len = input3.Count();
                foreach (var input_data in input3)
                {
                    input16.Add(input_data);
                }

                // Drops the four marker bytes that the encoders prepend, by position and without
                // comparing them. Input shorter than four bytes makes RemoveAt throw, which
                // returns "1".
                input16.RemoveAt(0);
                input16.RemoveAt(0);
                input16.RemoveAt(0);
                input16.RemoveAt(0);
                // When the original bytes end in 13 then 10 (CR LF), those two bytes are also
                // removed from the end of the list.
                if (input3.Last() == 10 && input3[input3_len - 2] == 13)
                {
                    input16.RemoveAt(input16.Count() - 1);
                    input16.RemoveAt(input16.Count() - 1);
                }

                //복원

                string result = QR2x_AutoInput_Decoder_Core.QR2x_AutoInput_Decoder_Ushort(input16, 0);
                return result;

            }//try
            catch (Exception e)
            {
                // Catches Base64 errors, short input and any exception from the QR2x decoder.
                return "1";
            }
        }//QR_DeCoder C#

        /// <summary>
        /// Accepts and returns ANSI BSTR strings. Order: status check, companion process, license
        /// decryption, decoding, web check, pipe delivery. Codes: "10" status not 1111 or
        /// unreadable, "7" companion won't start, "6" license unreadable, "2" or "4" from the web
        /// check, "5" pipe write failed, "1" anything else. Otherwise it returns the decoded text.
        /// </summary>
        [return: MarshalAs(UnmanagedType.AnsiBStr)]
        public static string QR_DeCoder_VB([MarshalAs(UnmanagedType.AnsiBStr)] string Input)
        {
            string pharmInfoPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\Pharminfo.inf";
            // Fallback file: the decoded text is appended here, one line per scan, when the web
            // check throws or no pipe server is listening.
            string pharmVerPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\ver.m";
            // Receives a timestamped line each time the web license check throws.
            string pharmLogPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\Bl_Log.Log";

            string[] infoStr;
            try
            {
                //라이선스 차단 상태 점검
                RijndalAdapter rijndalAdapter = null;
                // RijndalAdapter built from the shared key must decrypt what the QR_Start variants
                // encrypted with that same key.
                rijndalAdapter = new RijndalAdapter(key);
                string dec = rijndalAdapter.Decrypt(File.ReadAllText(pharmStatusPath));
                var decrypt = dec.Split('&');

                // The status text is HHmmss&code. Only the part after the first & is checked and
                // the time is ignored. Text without & makes decrypt[1] throw, which also returns
                // "10".
                if (decrypt[1] != "1111")
                {
                    return "10";
                }
            }
            catch (Exception e)
            {
                // A missing status file, a failed decryption or malformed text all return "10",
                // just like a non-1111 code. Only a successful QR_Start enables decoding.
                return "10";
            }




            try
            {

                // Looks up the companion by process name on this machine, without the .exe
                // extension, as GetProcessesByName expects.
                Process[] localByName = Process.GetProcessesByName("Zentatra_Smsync");

                if (localByName.Length < 1)
                {
                    try
                    {
                        using (Process smsync = new Process())
                        {
                            // Starts the companion by bare file name, with the install folder as
                            // working directory. If Start throws, the method returns "7".
                            smsync.StartInfo.FileName = "Zentatra_Smsync";
                            smsync.StartInfo.WorkingDirectory = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra";
                            smsync.Start();
                            // Blocks the caller for 500 ms after a fresh start. The companion's
                            // readiness is not otherwise checked.
                            Thread.Sleep(500);
                        }
                    }
                    catch (Exception e)
                    {
                        return "7";
                    }
                }


                //약국 라이선스 가져오기
                try
                {
                    // The same license steps as in QR_DeCoder_Test: third line after nine
                    // characters, Base64, AES-128 CBC with the shortened key as key and IV, then a
                    // split on &.
                    infoStr = File.ReadAllLines(pharmInfoPath);
                    string licenseKey = infoStr[2].Substring(9);

                    RijndaelManaged rijn = new RijndaelManaged();
                    rijn.Mode = CipherMode.CBC;
                    rijn.Padding = PaddingMode.PKCS7;
                    rijn.KeySize = 128;
                    rijn.BlockSize = 128;

                    byte[] pass = Encoding.UTF8.GetBytes(key);
                    byte[] keyBytes = new byte[16];

                    int length = pass.Length;
                    if (length > keyBytes.Length)
                    {
                        length = keyBytes.Length;
                    }
                    Array.Copy(pass, keyBytes, length);
                    rijn.Key = keyBytes;
                    rijn.IV = keyBytes;

                    byte[] decode_input = Convert.FromBase64String(licenseKey);
                    byte[] decrypt_output = rijn.CreateDecryptor().TransformFinalBlock(decode_input, 0, decode_input.Length);

                    string decrypt_input = Encoding.UTF8.GetString(decrypt_output);

                    infoStr = decrypt_input.Split('&');
                }
                catch (Exception e)
                {
                    // Returning "6" here happens before the scan is decoded, so no text reaches
                    // the pipe or the fallback file.
                    return "6";
                }

                List<string> pharmInfo = new List<string>();

                List<UInt16> input16 = new List<UInt16>();
                // Base64 decoding comes after the status and license steps, so a malformed scan is
                // noticed only once those have passed; it then returns "1".
                var input2 = Convert.FromBase64String(Input);
                UInt16[] input3 = Array.ConvertAll(input2, (b) => (UInt16)b);

                int input3_len = input3.Count();
                foreach (var input_data in input3)
                {
                    input16.Add(input_data);
                }

                input16.RemoveAt(0);
                input16.RemoveAt(0);
                input16.RemoveAt(0);
                input16.RemoveAt(0);

                if (input3.Last() == 10 && input3[input3_len - 2] == 13)
                {
                    input16.RemoveAt(input16.Count() - 1);
                    input16.RemoveAt(input16.Count() - 1);
                }


                // Decoding runs before the web check, so the text already exists when the offline
                // path below has to return it.
                string result = QR2x_AutoInput_Decoder_Core.QR2x_AutoInput_Decoder_Ushort(input16, 0);



                // A web check that throws still yields the decoded text. An explicit null, empty
                // or N answer blocks it with "2" or "4".
                using (var client = new WebClient())
                {
                    try
                    {
                        StringBuilder build = new StringBuilder();

                        build.Append("https://pharm-api.zentatra.example/Licence/PcInfo/");
                        build.AppendFormat(infoStr[0] + "/");
                        build.AppendFormat(1.ToString() + "/");
                        build.AppendFormat(infoStr[2]);

                        string result2 = client.DownloadString(build.ToString());
                        JObject jsonobj2 = JObject.Parse(result2);
                        JToken jsonToken2 = jsonobj2["data"];

                        if (jsonToken2.Type == JTokenType.Null)
                        {
                            return "2";
                        }
                        else if ((jsonToken2.Type == JTokenType.Array && !jsonToken2.HasValues) || (jsonToken2.Type == JTokenType.Object && !jsonToken2.HasValues) || (jsonToken2.Type == JTokenType.String && jsonToken2.ToString() == String.Empty))
                        {
                            return "4";
                        } //license check


                        string use = string.Empty;
                        use = jsonobj2["data"][0]["useYn"].ToString();
                        if (use == "N")
                        {
                            //결과 차단으로 반환
                            return "4";
                        }
                    }
                    catch (Exception e)
                    {
                        // Offline path: logs a timestamped line, appends the text to the fallback
                        // file and returns the text. If either append throws, the outer catch
                        // returns "1" instead.
                        File.AppendAllText(pharmLogPath, "[" + DateTime.Now.ToString() + " QR_Decoder DLL = 인터넷 연결 끊어짐]" + Environment.NewLine);
                        File.AppendAllText(pharmVerPath, result + Environment.NewLine);
                        return result;
                    }

                }//web connect


                // Opens a two-way client on a named pipe on the local machine ('.').
                var pipeClient = new NamedPipeClientStream(".", "norveren1116", PipeDirection.InOut, PipeOptions.None);
                try
                {

                    if (!pipeClient.IsConnected)
                    {
                        // A zero timeout means a single immediate attempt. If no server instance
                        // is free, TimeoutException is thrown and handled below.
                        pipeClient.Connect(0);
                    }

                    StreamReader sr1 = new StreamReader(pipeClient);
                    StreamWriter sw1 = new StreamWriter(pipeClient);

                    string temp1 = string.Empty;

                    // ReadLine blocks until the server sends a full line. If the server closes the
                    // pipe instead, ReadLine returns null, the check below fails and the write is
                    // skipped.
                    temp1 = sr1.ReadLine();

                    // Only the exact line Waiting triggers delivery. Any other reply leaves the
                    // text undelivered and unrecorded, and the method still returns the text.
                    if (temp1 == "Waiting")
                    {
                        try
                        {
                            // Flush pushes the buffered text and newline through the pipe before
                            // it closes; the writer is never disposed, so without Flush the text
                            // would stay in its buffer.
                            sw1.WriteLine(result);
                            sw1.Flush();

                            pipeClient.Close();
                        }
                        catch (Exception e)
                        {
                            // A write failure after the handshake returns "5" instead of the text,
                            // and the finally block still closes the pipe.
                            return "5";
                        }

                    }
                }
                catch (TimeoutException)
                {
                    // No listening server: the text goes to the fallback file and is then returned
                    // as usual. An IOException from a broken pipe is not caught here, and the
                    // outer catch returns "1".
                    File.AppendAllText(pharmVerPath, result + Environment.NewLine);
                }
                finally
                {
                    // Runs on every path. Calling Close again after the close in the write step is
                    // allowed.
                    pipeClient.Close();
                }

                // Reached after delivery, after a reply other than Waiting, or after the timeout
                // fallback; each of these returns the decoded text.
                return result;
            }
            catch (Exception e)
            {
                // Catches anything not handled above, such as Base64 errors, decoder exceptions or
                // failed appends, and returns "1".
                return "1";
            }
        } //QR_DeCoder_One VB C#

        /// <summary>
        /// Follows the same sequence and return codes as QR_DeCoder_VB, marshalling its argument
        /// and result as ANSI BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.AnsiBStr)]
        public static string QR_DeCoder_PB9([MarshalAs(UnmanagedType.AnsiBStr)] string Input)
        {
            string pharmInfoPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\Pharminfo.inf";
            string pharmVerPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\ver.m";
            string pharmLogPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\Bl_Log.Log";

            string[] infoStr;
            try
            {
                //라이선스 차단 상태 점검
                RijndalAdapter rijndalAdapter = null;
                // Each of the six status-checking decoders repeats this block, so a change to the
                // status format must be made in all of them.
                rijndalAdapter = new RijndalAdapter(key);
                string dec = rijndalAdapter.Decrypt(File.ReadAllText(pharmStatusPath));
                var decrypt = dec.Split('&');

                if (decrypt[1] != "1111")
                {
                    return "10";
                }
            }
            catch (Exception e)
            {
                return "10";
            }



            try
            {

                // If the companion is already running, there is no pause; the 500 ms wait applies
                // only to a fresh start.
                Process[] localByName = Process.GetProcessesByName("Zentatra_Smsync");

                if (localByName.Length < 1)
                {
                    try
                    {
                        using (Process smsync = new Process())
                        {
                            smsync.StartInfo.FileName = "Zentatra_Smsync";
                            smsync.StartInfo.WorkingDirectory = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra";
                            smsync.Start();
                            Thread.Sleep(500);
                        }
                    }
                    catch (Exception e)
                    {
                        return "7";
                    }
                }


                //약국 라이선스 가져오기
                try
                {
                    // QR_Start reads this same file as INI keys, so its layout must serve both
                    // readers: PMCY_INFO keys and a license on the third line.
                    infoStr = File.ReadAllLines(pharmInfoPath);
                    string licenseKey = infoStr[2].Substring(9);

                    RijndaelManaged rijn = new RijndaelManaged();
                    rijn.Mode = CipherMode.CBC;
                    rijn.Padding = PaddingMode.PKCS7;
                    rijn.KeySize = 128;
                    rijn.BlockSize = 128;

                    byte[] pass = Encoding.UTF8.GetBytes(key);
                    byte[] keyBytes = new byte[16];

                    int length = pass.Length;
                    if (length > keyBytes.Length)
                    {
                        length = keyBytes.Length;
                    }
                    Array.Copy(pass, keyBytes, length);
                    rijn.Key = keyBytes;
                    rijn.IV = keyBytes;

                    byte[] decode_input = Convert.FromBase64String(licenseKey);
                    byte[] decrypt_output = rijn.CreateDecryptor().TransformFinalBlock(decode_input, 0, decode_input.Length);

                    string decrypt_input = Encoding.UTF8.GetString(decrypt_output);

                    infoStr = decrypt_input.Split('&');
                }
                catch (Exception e)
                {
                    return "6";
                }

                List<string> pharmInfo = new List<string>();

                List<UInt16> input16 = new List<UInt16>();
                var input2 = Convert.FromBase64String(Input);
                UInt16[] input3 = Array.ConvertAll(input2, (b) => (UInt16)b);

                int input3_len = input3.Count();
                foreach (var input_data in input3)
                {
                    input16.Add(input_data);
                }

                input16.RemoveAt(0);
                input16.RemoveAt(0);
                input16.RemoveAt(0);
                input16.RemoveAt(0);
                // The CR LF test looks at the original array, not at the trimmed list. For eight
                // bytes m m m m a b 13 10, only a and b remain.
                if (input3.Last() == 10 && input3[input3_len - 2] == 13)
                {
                    input16.RemoveAt(input16.Count() - 1);
                    input16.RemoveAt(input16.Count() - 1);
                }


                string result = QR2x_AutoInput_Decoder_Core.QR2x_AutoInput_Decoder_Ushort(input16, 0);


                using (var client = new WebClient())
                {
                    try
                    {
                        StringBuilder build = new StringBuilder();

                        build.Append("https://pharm-api.zentatra.example/Licence/PcInfo/");
                        build.AppendFormat(infoStr[0] + "/");
                        build.AppendFormat(1.ToString() + "/");
                        build.AppendFormat(infoStr[2]);

                        string result2 = client.DownloadString(build.ToString());
                        JObject jsonobj2 = JObject.Parse(result2);
                        JToken jsonToken2 = jsonobj2["data"];

                        if (jsonToken2.Type == JTokenType.Null)
                        {
                            return "2";
                        }
                        else if ((jsonToken2.Type == JTokenType.Array && !jsonToken2.HasValues) || (jsonToken2.Type == JTokenType.Object && !jsonToken2.HasValues) || (jsonToken2.Type == JTokenType.String && jsonToken2.ToString() == String.Empty))
                        {
                            return "4";
                        } //license check


                        string use = string.Empty;
                        use = jsonobj2["data"][0]["useYn"].ToString();
                        if (use == "N")
                        {
                            //결과 차단으로 반환
                            return "4";
                        }
                    }
                    catch (Exception e)
                    {
                        // DateTime.Now.ToString() follows the current culture, so the log
                        // timestamps differ between machines with different locale settings.
                        File.AppendAllText(pharmLogPath, "[" + DateTime.Now.ToString() + " QR_Decoder DLL = 인터넷 연결 끊어짐]" + Environment.NewLine);
                        File.AppendAllText(pharmVerPath, result + Environment.NewLine);
                        return result;
                    }

                }//web connect


                // Each call opens its own pipe client and closes it before returning, so no
                // connection is kept between scans.
                var pipeClient = new NamedPipeClientStream(".", "norveren1116", PipeDirection.InOut, PipeOptions.None);
                try
                {

                    if (!pipeClient.IsConnected)
                    {
                        // A freshly created client is never connected, so this Connect runs on
                        // every call.
                        pipeClient.Connect(0);
                    }

                    StreamReader sr1 = new StreamReader(pipeClient);
                    StreamWriter sw1 = new StreamWriter(pipeClient);

                    string temp1 = string.Empty;

                    temp1 = sr1.ReadLine();

                    if (temp1 == "Waiting")
                    {
                        try
                        {
                            sw1.WriteLine(result);
                            sw1.Flush();

                            pipeClient.Close();
                        }
                        catch (Exception e)
                        {
                            return "5";
                        }

                    }
                }
                catch (TimeoutException)
                {
                    // The fallback file is appended to and never truncated, so it grows by one
                    // line per scan stored this way.
                    File.AppendAllText(pharmVerPath, result + Environment.NewLine);
                }
                finally
                {
                    pipeClient.Close();
                }

                return result;
            }
            catch (Exception e)
            {
                return "1";
            }
        } //QR_DeCoder_PB9 VB C#



        /// <summary>
        /// Another ANSI BSTR variant; its body and return codes match QR_DeCoder_VB and
        /// QR_DeCoder_PB9.
        /// </summary>
        [return: MarshalAs(UnmanagedType.AnsiBStr)]
        public static string QR_DeCoder_PB11([MarshalAs(UnmanagedType.AnsiBStr)] string Input)
        {
            string pharmInfoPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\Pharminfo.inf";
            string pharmVerPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\ver.m";
            string pharmLogPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\Bl_Log.Log";

            string[] infoStr;
            try
            {
                //라이선스 차단 상태 점검
                RijndalAdapter rijndalAdapter = null;
                rijndalAdapter = new RijndalAdapter(key);
                string dec = rijndalAdapter.Decrypt(File.ReadAllText(pharmStatusPath));
                var decrypt = dec.Split('&');

                // The code must be exactly 1111. The QR_Start variants write 0000 on an id
                // mismatch, which is rejected here with "10".
                if (decrypt[1] != "1111")
                {
                    return "10";
                }
            }
            catch (Exception e)
            {
                return "10";
            }



            try
            {

                Process[] localByName = Process.GetProcessesByName("Zentatra_Smsync");

                if (localByName.Length < 1)
                {
                    try
                    {
                        using (Process smsync = new Process())
                        {
                            smsync.StartInfo.FileName = "Zentatra_Smsync";
                            smsync.StartInfo.WorkingDirectory = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra";
                            smsync.Start();
                            // Thread.Sleep blocks the calling thread, so a decode that has to
                            // start the companion takes at least half a second longer.
                            Thread.Sleep(500);
                        }
                    }
                    catch (Exception e)
                    {
                        return "7";
                    }
                }


                //약국 라이선스 가져오기
                try
                {
                    infoStr = File.ReadAllLines(pharmInfoPath);
                    // A missing or short third line throws inside this try and returns "6".
                    string licenseKey = infoStr[2].Substring(9);

                    RijndaelManaged rijn = new RijndaelManaged();
                    rijn.Mode = CipherMode.CBC;
                    rijn.Padding = PaddingMode.PKCS7;
                    rijn.KeySize = 128;
                    rijn.BlockSize = 128;

                    byte[] pass = Encoding.UTF8.GetBytes(key);
                    byte[] keyBytes = new byte[16];

                    int length = pass.Length;
                    if (length > keyBytes.Length)
                    {
                        length = keyBytes.Length;
                    }
                    Array.Copy(pass, keyBytes, length);
                    rijn.Key = keyBytes;
                    rijn.IV = keyBytes;

                    byte[] decode_input = Convert.FromBase64String(licenseKey);
                    byte[] decrypt_output = rijn.CreateDecryptor().TransformFinalBlock(decode_input, 0, decode_input.Length);

                    string decrypt_input = Encoding.UTF8.GetString(decrypt_output);

                    infoStr = decrypt_input.Split('&');
                }
                catch (Exception e)
                {
                    return "6";
                }

                List<string> pharmInfo = new List<string>();

                List<UInt16> input16 = new List<UInt16>();
                var input2 = Convert.FromBase64String(Input);
                UInt16[] input3 = Array.ConvertAll(input2, (b) => (UInt16)b);

                int input3_len = input3.Count();
                foreach (var input_data in input3)
                {
                    input16.Add(input_data);
                }

                input16.RemoveAt(0);
                input16.RemoveAt(0);
                input16.RemoveAt(0);
                input16.RemoveAt(0);

                if (input3.Last() == 10 && input3[input3_len - 2] == 13)
                {
                    input16.RemoveAt(input16.Count() - 1);
                    input16.RemoveAt(input16.Count() - 1);
                }


                string result = QR2x_AutoInput_Decoder_Core.QR2x_AutoInput_Decoder_Ushort(input16, 0);



                using (var client = new WebClient())
                {
                    try
                    {
                        StringBuilder build = new StringBuilder();

                        build.Append("https://pharm-api.zentatra.example/Licence/PcInfo/");
                        build.AppendFormat(infoStr[0] + "/");
                        build.AppendFormat(1.ToString() + "/");
                        build.AppendFormat(infoStr[2]);

                        string result2 = client.DownloadString(build.ToString());
                        JObject jsonobj2 = JObject.Parse(result2);
                        JToken jsonToken2 = jsonobj2["data"];

                        if (jsonToken2.Type == JTokenType.Null)
                        {
                            return "2";
                        }
                        else if ((jsonToken2.Type == JTokenType.Array && !jsonToken2.HasValues) || (jsonToken2.Type == JTokenType.Object && !jsonToken2.HasValues) || (jsonToken2.Type == JTokenType.String && jsonToken2.ToString() == String.Empty))
                        {
                            return "4";
                        } //license check


                        string use = string.Empty;
                        use = jsonobj2["data"][0]["useYn"].ToString();
                        if (use == "N")
                        {
                            //결과 차단으로 반환
                            return "4";
                        }
                    }
                    catch (Exception e)
                    {
                        // Both appends finish before the text is returned, so an offline decode
                        // leaves a record even though the caller gets the same result as online.
                        File.AppendAllText(pharmLogPath, "[" + DateTime.Now.ToString() + " QR_Decoder DLL = 인터넷 연결 끊어짐]" + Environment.NewLine);
                        File.AppendAllText(pharmVerPath, result + Environment.NewLine);
                        return result;
                    }

                }//web connect


                var pipeClient = new NamedPipeClientStream(".", "norveren1116", PipeDirection.InOut, PipeOptions.None);
                try
                {

                    if (!pipeClient.IsConnected)
                    {
                        pipeClient.Connect(0);
                    }

                    StreamReader sr1 = new StreamReader(pipeClient);
                    StreamWriter sw1 = new StreamWriter(pipeClient);

                    string temp1 = string.Empty;

                    temp1 = sr1.ReadLine();

                    if (temp1 == "Waiting")
                    {
                        try
                        {
                            sw1.WriteLine(result);
                            sw1.Flush();

                            pipeClient.Close();
                        }
                        catch (Exception e)
                        {
                            return "5";
                        }

                    }
                }
                catch (TimeoutException)
                {
                    File.AppendAllText(pharmVerPath, result + Environment.NewLine);
                }
                finally
                {
                    pipeClient.Close();
                }

                return result;
            }
            catch (Exception e)
            {
                return "1";
            }
        } //QR_DeCoder_PB11 VB C#

        /// <summary>
        /// Marshals its argument and result as null-terminated UTF-16 (LPWStr) strings. The steps
        /// and return codes match QR_DeCoder_VB.
        /// </summary>
        [return: MarshalAs(UnmanagedType.LPWStr)]
        public static string QR_DeCoder_PB([MarshalAs(UnmanagedType.LPWStr)] string Input)
        {
            string pharmInfoPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\Pharminfo.inf";
            string pharmVerPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\ver.m";
            string pharmLogPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\Bl_Log.Log";

            string[] infoStr;
            try
            {
                //라이선스 차단 상태 점검
                RijndalAdapter rijndalAdapter = null;
                rijndalAdapter = new RijndalAdapter(key);
                string dec = rijndalAdapter.Decrypt(File.ReadAllText(pharmStatusPath));
                var decrypt = dec.Split('&');

                if (decrypt[1] != "1111")
                {
                    return "10";
                }
            }
            catch (Exception e)
            {
                return "10";
            }




            try
            {

                Process[] localByName = Process.GetProcessesByName("Zentatra_Smsync");

                if (localByName.Length < 1)
                {
                    try
                    {
                        using (Process smsync = new Process())
                        {
                            smsync.StartInfo.FileName = "Zentatra_Smsync";
                            smsync.StartInfo.WorkingDirectory = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra";
                            smsync.Start();
                            Thread.Sleep(500);
                        }
                    }
                    catch (Exception e)
                    {
                        return "7";
                    }
                }


                //약국 라이선스 가져오기
                try
                {
                    infoStr = File.ReadAllLines(pharmInfoPath);
                    string licenseKey = infoStr[2].Substring(9);

                    RijndaelManaged rijn = new RijndaelManaged();
                    rijn.Mode = CipherMode.CBC;
                    rijn.Padding = PaddingMode.PKCS7;
                    rijn.KeySize = 128;
                    rijn.BlockSize = 128;

                    byte[] pass = Encoding.UTF8.GetBytes(key);
                    byte[] keyBytes = new byte[16];

                    int length = pass.Length;
                    if (length > keyBytes.Length)
                    {
                        length = keyBytes.Length;
                    }
                    Array.Copy(pass, keyBytes, length);
                    rijn.Key = keyBytes;
                    rijn.IV = keyBytes;

                    byte[] decode_input = Convert.FromBase64String(licenseKey);
                    byte[] decrypt_output = rijn.CreateDecryptor().TransformFinalBlock(decode_input, 0, decode_input.Length);

                    string decrypt_input = Encoding.UTF8.GetString(decrypt_output);

                    infoStr = decrypt_input.Split('&');
                }
                catch (Exception e)
                {
                    return "6";
                }

                List<string> pharmInfo = new List<string>();

                List<UInt16> input16 = new List<UInt16>();
                var input2 = Convert.FromBase64String(Input);
                UInt16[] input3 = Array.ConvertAll(input2, (b) => (UInt16)b);

                int input3_len = input3.Count();
                foreach (var input_data in input3)
                {
                    input16.Add(input_data);
                }

                input16.RemoveAt(0);
                input16.RemoveAt(0);
                input16.RemoveAt(0);
                input16.RemoveAt(0);

                if (input3.Last() == 10 && input3[input3_len - 2] == 13)
                {
                    input16.RemoveAt(input16.Count() - 1);
                    input16.RemoveAt(input16.Count() - 1);
                }


                string result = QR2x_AutoInput_Decoder_Core.QR2x_AutoInput_Decoder_Ushort(input16, 0);



                using (var client = new WebClient())
                {
                    try
                    {
                        StringBuilder build = new StringBuilder();

                        build.Append("https://pharm-api.zentatra.example/Licence/PcInfo/");
                        build.AppendFormat(infoStr[0] + "/");
                        build.AppendFormat(1.ToString() + "/");
                        build.AppendFormat(infoStr[2]);

                        // This request runs on every decode, so each scan waits for one HTTP round
                        // trip before delivery.
                        string result2 = client.DownloadString(build.ToString());
                        JObject jsonobj2 = JObject.Parse(result2);
                        // The response must be a JSON object at the top level. An array or plain
                        // text makes JObject.Parse throw and takes the offline path.
                        JToken jsonToken2 = jsonobj2["data"];

                        if (jsonToken2.Type == JTokenType.Null)
                        {
                            return "2";
                        }
                        else if ((jsonToken2.Type == JTokenType.Array && !jsonToken2.HasValues) || (jsonToken2.Type == JTokenType.Object && !jsonToken2.HasValues) || (jsonToken2.Type == JTokenType.String && jsonToken2.ToString() == String.Empty))
                        {
                            return "4";
                        } //license check


                        string use = string.Empty;
                        use = jsonobj2["data"][0]["useYn"].ToString();
                        if (use == "N")
                        {
                            //결과 차단으로 반환
                            return "4";
                        }
                    }
                    catch (Exception e)
                    {
                        File.AppendAllText(pharmLogPath, "[" + DateTime.Now.ToString() + " QR_Decoder DLL = 인터넷 연결 끊어짐]" + Environment.NewLine);
                        File.AppendAllText(pharmVerPath, result + Environment.NewLine);
                        return result;
                    }

                }//web connect


                var pipeClient = new NamedPipeClientStream(".", "norveren1116", PipeDirection.InOut, PipeOptions.None);
                try
                {

                    if (!pipeClient.IsConnected)
                    {
                        pipeClient.Connect(0);
                    }

                    StreamReader sr1 = new StreamReader(pipeClient);
                    StreamWriter sw1 = new StreamWriter(pipeClient);

                    string temp1 = string.Empty;

                    temp1 = sr1.ReadLine();

                    if (temp1 == "Waiting")
                    {
                        try
                        {
                            sw1.WriteLine(result);
                            sw1.Flush();

                            pipeClient.Close();
                        }
                        catch (Exception e)
                        {
                            return "5";
                        }

                    }
                }
                catch (TimeoutException)
                {
                    File.AppendAllText(pharmVerPath, result + Environment.NewLine);
                }
                finally
                {
                    pipeClient.Close();
                }

                return result;
            }
            catch (Exception e)
            {
                return "1";
            }
        } //QR_DeCoder_PB VB C#

        /// <summary>
        /// Also marshals as LPWStr and shares the status, license, web and pipe steps and codes
        /// with QR_DeCoder_PB.
        /// </summary>
        [return: MarshalAs(UnmanagedType.LPWStr)]
        public static string QR_DeCoder_DP([MarshalAs(UnmanagedType.LPWStr)] string Input)
        {
            string pharmInfoPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\Pharminfo.inf";
            string pharmVerPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\ver.m";
            string pharmLogPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\Bl_Log.Log";

            string[] infoStr;
            try
            {
                //라이선스 차단 상태 점검
                RijndalAdapter rijndalAdapter = null;
                rijndalAdapter = new RijndalAdapter(key);
                string dec = rijndalAdapter.Decrypt(File.ReadAllText(pharmStatusPath));
                var decrypt = dec.Split('&');

                // The check reads only the file. A successful QR_Start by any caller on the
                // machine therefore enables decoding for every caller, until a failed start
                // overwrites the file.
                if (decrypt[1] != "1111")
                {
                    return "10";
                }
            }
            catch (Exception e)
            {
                return "10";
            }




            try
            {

                Process[] localByName = Process.GetProcessesByName("Zentatra_Smsync");

                if (localByName.Length < 1)
                {
                    try
                    {
                        using (Process smsync = new Process())
                        {
                            smsync.StartInfo.FileName = "Zentatra_Smsync";
                            smsync.StartInfo.WorkingDirectory = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra";
                            smsync.Start();
                            Thread.Sleep(500);
                        }
                    }
                    catch (Exception e)
                    {
                        return "7";
                    }
                }


                //약국 라이선스 가져오기
                try
                {
                    infoStr = File.ReadAllLines(pharmInfoPath);
                    string licenseKey = infoStr[2].Substring(9);

                    RijndaelManaged rijn = new RijndaelManaged();
                    rijn.Mode = CipherMode.CBC;
                    rijn.Padding = PaddingMode.PKCS7;
                    rijn.KeySize = 128;
                    rijn.BlockSize = 128;

                    byte[] pass = Encoding.UTF8.GetBytes(key);
                    byte[] keyBytes = new byte[16];

                    int length = pass.Length;
                    if (length > keyBytes.Length)
                    {
                        length = keyBytes.Length;
                    }
                    Array.Copy(pass, keyBytes, length);
                    rijn.Key = keyBytes;
                    rijn.IV = keyBytes;

                    // Invalid Base64 in the license throws FormatException here and returns "6",
                    // the same code as a decryption failure.
                    byte[] decode_input = Convert.FromBase64String(licenseKey);
                    byte[] decrypt_output = rijn.CreateDecryptor().TransformFinalBlock(decode_input, 0, decode_input.Length);

                    string decrypt_input = Encoding.UTF8.GetString(decrypt_output);

                    infoStr = decrypt_input.Split('&');
                }
                catch (Exception e)
                {
                    return "6";
                }

                List<string> pharmInfo = new List<string>();

                List<UInt16> input16 = new List<UInt16>();
                var input2 = Convert.FromBase64String(Input);
                UInt16[] input3 = Array.ConvertAll(input2, (b) => (UInt16)b);

                int input3_len = input3.Count();
                foreach (var input_data in input3)
                {
                    input16.Add(input_data);
                }

                input16.RemoveAt(0);
                input16.RemoveAt(0);
                input16.RemoveAt(0);
                input16.RemoveAt(0);

                if (input3.Last() == 10 && input3[input3_len - 2] == 13)
                {
                    input16.RemoveAt(input16.Count() - 1);
                    input16.RemoveAt(input16.Count() - 1);
                }


                string result = QR2x_AutoInput_Decoder_Core.QR2x_AutoInput_Decoder_Ushort(input16, 0);



                using (var client = new WebClient())
                {
                    try
                    {
                        StringBuilder build = new StringBuilder();

                        build.Append("https://pharm-api.zentatra.example/Licence/PcInfo/");
                        build.AppendFormat(infoStr[0] + "/");
                        build.AppendFormat(1.ToString() + "/");
                        build.AppendFormat(infoStr[2]);

                        string result2 = client.DownloadString(build.ToString());
                        JObject jsonobj2 = JObject.Parse(result2);
                        JToken jsonToken2 = jsonobj2["data"];

                        if (jsonToken2.Type == JTokenType.Null)
                        {
                            return "2";
                        }
                        else if ((jsonToken2.Type == JTokenType.Array && !jsonToken2.HasValues) || (jsonToken2.Type == JTokenType.Object && !jsonToken2.HasValues) || (jsonToken2.Type == JTokenType.String && jsonToken2.ToString() == String.Empty))
                        {
                            return "4";
                        } //license check


                        string use = string.Empty;
                        // An empty array never gets here because that case returned "4" above. A
                        // non-empty object or string in data makes this index throw, which takes
                        // the offline path.
                        use = jsonobj2["data"][0]["useYn"].ToString();
                        if (use == "N")
                        {
                            //결과 차단으로 반환
                            return "4";
                        }
                    }
                    catch (Exception e)
                    {
                        // This path returns without trying the pipe, so an offline scan reaches
                        // only the fallback file.
                        File.AppendAllText(pharmLogPath, "[" + DateTime.Now.ToString() + " QR_Decoder DLL = 인터넷 연결 끊어짐]" + Environment.NewLine);
                        File.AppendAllText(pharmVerPath, result + Environment.NewLine);
                        return result;
                    }

                }//web connect


                var pipeClient = new NamedPipeClientStream(".", "norveren1116", PipeDirection.InOut, PipeOptions.None);
                try
                {

                    if (!pipeClient.IsConnected)
                    {
                        pipeClient.Connect(0);
                    }

                    StreamReader sr1 = new StreamReader(pipeClient);
                    StreamWriter sw1 = new StreamWriter(pipeClient);

                    string temp1 = string.Empty;

                    temp1 = sr1.ReadLine();

                    if (temp1 == "Waiting")
                    {
                        try
                        {
                            sw1.WriteLine(result);
                            sw1.Flush();

                            pipeClient.Close();
                        }
                        catch (Exception e)
                        {
                            return "5";
                        }

                    }
                }
                catch (TimeoutException)
                {
                    File.AppendAllText(pharmVerPath, result + Environment.NewLine);
                }
                finally
                {
                    pipeClient.Close();
                }

                return result;
            }
            catch (Exception e)
            {
                return "1";
            }
        } //QR_DeCoder_DP VB C#

        /// <summary>
        /// Version for managed callers with default marshalling. The status, companion, license,
        /// decode, web and pipe sequence and its codes match the attributed variants.
        /// </summary>
        public static string QR_DeCoder(string Input)
        {
            string pharmInfoPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\Pharminfo.inf";
            string pharmVerPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\ver.m";
            string pharmLogPath = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra\\Bl_Log.Log";

            string[] infoStr;
            try
            {
                //라이선스 차단 상태 점검
                RijndalAdapter rijndalAdapter = null;
                rijndalAdapter = new RijndalAdapter(key);
                string dec = rijndalAdapter.Decrypt(File.ReadAllText(pharmStatusPath));
                var decrypt = dec.Split('&');

                if (decrypt[1] != "1111")
                {
                    return "10";
                }
            }
            catch (Exception e)
            {
                return "10";
            }




            try
            {

                // The companion check, and any start, runs on every decode call, not once per
                // session.
                Process[] localByName = Process.GetProcessesByName("Zentatra_Smsync");

                if (localByName.Length < 1)
                {
                    try
                    {
                        using (Process smsync = new Process())
                        {
                            smsync.StartInfo.FileName = "Zentatra_Smsync";
                            smsync.StartInfo.WorkingDirectory = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra";
                            smsync.Start();
                            Thread.Sleep(500);
                        }
                    }
                    catch (Exception e)
                    {
                        return "7";
                    }
                }


                //약국 라이선스 가져오기
                try
                {
                    infoStr = File.ReadAllLines(pharmInfoPath);
                    string licenseKey = infoStr[2].Substring(9);

                    RijndaelManaged rijn = new RijndaelManaged();
                    rijn.Mode = CipherMode.CBC;
                    rijn.Padding = PaddingMode.PKCS7;
                    rijn.KeySize = 128;
                    rijn.BlockSize = 128;

                    byte[] pass = Encoding.UTF8.GetBytes(key);
                    byte[] keyBytes = new byte[16];

                    int length = pass.Length;
                    if (length > keyBytes.Length)
                    {
                        length = keyBytes.Length;
                    }
                    Array.Copy(pass, keyBytes, length);
                    rijn.Key = keyBytes;
                    rijn.IV = keyBytes;

                    byte[] decode_input = Convert.FromBase64String(licenseKey);
                    byte[] decrypt_output = rijn.CreateDecryptor().TransformFinalBlock(decode_input, 0, decode_input.Length);

                    string decrypt_input = Encoding.UTF8.GetString(decrypt_output);

                    infoStr = decrypt_input.Split('&');
                }
                catch (Exception e)
                {
                    return "6";
                }

                List<string> pharmInfo = new List<string>();

                List<UInt16> input16 = new List<UInt16>();
                var input2 = Convert.FromBase64String(Input);
                UInt16[] input3 = Array.ConvertAll(input2, (b) => (UInt16)b);

                int input3_len = input3.Count();
                foreach (var input_data in input3)
                {
                    input16.Add(input_data);
                }

                input16.RemoveAt(0);
                input16.RemoveAt(0);
                input16.RemoveAt(0);
                input16.RemoveAt(0);
                if (input3.Last() == 10 && input3[input3_len - 2] == 13)
                {
                    input16.RemoveAt(input16.Count() - 1);
                    input16.RemoveAt(input16.Count() - 1);
                }


                string result = QR2x_AutoInput_Decoder_Core.QR2x_AutoInput_Decoder_Ushort(input16, 0);



                using (var client = new WebClient())
                {
                    try
                    {
                        StringBuilder build = new StringBuilder();

                        build.Append("https://pharm-api.zentatra.example/Licence/PcInfo/");
                        build.AppendFormat(infoStr[0] + "/");
                        build.AppendFormat(1.ToString() + "/");
                        build.AppendFormat(infoStr[2]);

                        string result2 = client.DownloadString(build.ToString());
                        JObject jsonobj2 = JObject.Parse(result2);
                        JToken jsonToken2 = jsonobj2["data"];

                        if (jsonToken2.Type == JTokenType.Null)
                        {
                            return "2";
                        }
                        else if ((jsonToken2.Type == JTokenType.Array && !jsonToken2.HasValues) || (jsonToken2.Type == JTokenType.Object && !jsonToken2.HasValues) || (jsonToken2.Type == JTokenType.String && jsonToken2.ToString() == String.Empty))
                        {
                            return "4";
                        } //license check


                        string use = string.Empty;
                        use = jsonobj2["data"][0]["useYn"].ToString();
                        if (use == "N")
                        {
                            //결과 차단으로 반환
                            return "4";
                        }
                    }
                    catch (Exception e)
                    {
                        File.AppendAllText(pharmLogPath, "[" + DateTime.Now.ToString() + " QR_Decoder DLL = 인터넷 연결 끊어짐]" + Environment.NewLine);
                        File.AppendAllText(pharmVerPath, result + Environment.NewLine);
                        return result;
                    }

                }//web connect



                var pipeClient = new NamedPipeClientStream(".", "norveren1116", PipeDirection.InOut, PipeOptions.None);
                try
                {

                    if (!pipeClient.IsConnected)
                    {
                        pipeClient.Connect(0);
                    }

                    StreamReader sr1 = new StreamReader(pipeClient);
                    StreamWriter sw1 = new StreamWriter(pipeClient);

                    string temp1 = string.Empty;

                    // Nothing is written until the server's first line arrives; that line alone
                    // decides whether the text is sent.
                    temp1 = sr1.ReadLine();

                    if (temp1 == "Waiting")
                    {
                        try
                        {
                            sw1.WriteLine(result);
                            sw1.Flush();

                            pipeClient.Close();
                        }
                        catch (Exception e)
                        {
                            return "5";
                        }

                    }
                }
                catch (TimeoutException)
                {
                    File.AppendAllText(pharmVerPath, result + Environment.NewLine);
                }
                finally
                {
                    pipeClient.Close();
                }

                return result;
            }
            catch (Exception e)
            {
                return "1";
            }
        } //QR_DeCoder C#

        /// <summary>
        /// Checks the ids under PMCY_INFO against the arguments and records the outcome in the
        /// status file. Returns "0" after writing 1111, "10" after writing 0000, or "10" without
        /// writing if something throws first. Starts the companion if absent, without waiting and
        /// ignoring failures. Strings are marshalled as LPWStr.
        /// </summary>
        [return: MarshalAs(UnmanagedType.LPWStr)]
        public static string QR_Start([MarshalAs(UnmanagedType.LPWStr)] string pmcyNmbrParam, [MarshalAs(UnmanagedType.LPWStr)] string pharmCdParam)
        {
            string value = string.Empty;

            // One 255-character buffer serves both profile reads. Each read overwrites it, so each
            // value is copied to a string before the next read.
            StringBuilder sb = new StringBuilder(255);
            try
            {
                Process[] localByName = Process.GetProcessesByName("Zentatra_Smsync");

                if (localByName.Length < 1)
                {
                    try
                    {
                        using (Process smsync = new Process())
                        {
                            smsync.StartInfo.FileName = "Zentatra_Smsync";
                            smsync.StartInfo.WorkingDirectory = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra";
                            // Unlike in the decoders, a start failure is swallowed and there is no
                            // pause, so the id check runs even if the companion never starts.
                            smsync.Start();
                        }
                    }
                    catch (Exception e)
                    {

                    }

                }

                // A missing key or file gives the empty default. An absent PharmNmbr therefore
                // matches only an empty-string argument, and a null argument never matches.
                int cnt = GetPrivateProfileString("PMCY_INFO", "PharmNmbr", "", sb, 255, pharmInfoPath);
                string result = sb.ToString();

                int cnt2 = GetPrivateProfileString("PMCY_INFO", "PharmCd", "", sb, 255, pharmInfoPath);
                string result2 = sb.ToString();

                // A stored PharmCd of 010009 is accepted whatever the arguments. Otherwise the
                // stored number and code must both equal the arguments exactly, case included.
                if (result2 == "010009" || (result == pmcyNmbrParam && result2 == pharmCdParam))
                {
                    value = "1111";
                    RijndalAdapter rijndalAdapter = null;
                    rijndalAdapter = new RijndalAdapter(key);
                    // Writes the encrypted current time and code, for example 140509&1111 at
                    // 14:05:09, replacing the file's previous content.
                    File.WriteAllText(pharmStatusPath, rijndalAdapter.Encrypt(DateTime.Now.ToString("HHmmss") + "&" + value));
                    return "0";
                }
                else
                {
                    value = "0000";
                    RijndalAdapter rijndalAdapter = null;
                    rijndalAdapter = new RijndalAdapter(key);
                    File.WriteAllText(pharmStatusPath, rijndalAdapter.Encrypt(DateTime.Now.ToString("HHmmss") + "&" + value));
                    // A mismatch still rewrites the file, this time with 0000. The decoders return
                    // "10" until a later start succeeds.
                    return "10";
                }
            }
            catch (Exception e)
            {
                // If the status file cannot be written, the method lands here, and the file keeps
                // whatever status it held before.
                return "10";
            }
        }

        /// <summary>
        /// Runs the same check and status write as QR_Start, with default marshalling for managed
        /// callers.
        /// </summary>
        public static string QR_Start_C(string pmcyNmbrParam, string pharmCdParam)
        {
            string value = string.Empty;

            StringBuilder sb = new StringBuilder(255);
            try
            {
                Process[] localByName = Process.GetProcessesByName("Zentatra_Smsync");

                if (localByName.Length < 1)
                {
                    try
                    {
                        using (Process smsync = new Process())
                        {
                            smsync.StartInfo.FileName = "Zentatra_Smsync";
                            smsync.StartInfo.WorkingDirectory = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra";
                            smsync.Start();
                        }
                    }
                    catch (Exception e)
                    {

                    }

                }

                int cnt = GetPrivateProfileString("PMCY_INFO", "PharmNmbr", "", sb, 255, pharmInfoPath);
                string result = sb.ToString();

                int cnt2 = GetPrivateProfileString("PMCY_INFO", "PharmCd", "", sb, 255, pharmInfoPath);
                string result2 = sb.ToString();

                // All four start variants repeat this accept rule, so changing it in one leaves
                // the others still accepting the old ids.
                if (result2 == "010009" || (result == pmcyNmbrParam && result2 == pharmCdParam))
                {
                    value = "1111";
                    RijndalAdapter rijndalAdapter = null;
                    rijndalAdapter = new RijndalAdapter(key);
                    File.WriteAllText(pharmStatusPath, rijndalAdapter.Encrypt(DateTime.Now.ToString("HHmmss") + "&" + value));
                    return "0";
                }
                else
                {
                    value = "0000";
                    RijndalAdapter rijndalAdapter = null;
                    rijndalAdapter = new RijndalAdapter(key);
                    File.WriteAllText(pharmStatusPath, rijndalAdapter.Encrypt(DateTime.Now.ToString("HHmmss") + "&" + value));
                    return "10";
                }
            }
            catch (Exception e)
            {
                return "10";
            }
        }



        /// <summary>
        /// ANSI BSTR copy of QR_Start; its results and status file writes are identical.
        /// </summary>
        [return: MarshalAs(UnmanagedType.AnsiBStr)]
        public static string QR_Start_PB9([MarshalAs(UnmanagedType.AnsiBStr)] string pmcyNmbrParam, [MarshalAs(UnmanagedType.AnsiBStr)] string pharmCdParam)
        {
            string value = string.Empty;

            StringBuilder sb = new StringBuilder(255);
            try
            {
                Process[] localByName = Process.GetProcessesByName("Zentatra_Smsync");

                if (localByName.Length < 1)
                {
                    try
                    {
                        using (Process smsync = new Process())
                        {
                            smsync.StartInfo.FileName = "Zentatra_Smsync";
                            smsync.StartInfo.WorkingDirectory = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra";
                            smsync.Start();
                        }
                    }
                    catch (Exception e)
                    {

                    }

                }

                int cnt = GetPrivateProfileString("PMCY_INFO", "PharmNmbr", "", sb, 255, pharmInfoPath);
                string result = sb.ToString();

                int cnt2 = GetPrivateProfileString("PMCY_INFO", "PharmCd", "", sb, 255, pharmInfoPath);
                string result2 = sb.ToString();

                if (result2 == "010009" || (result == pmcyNmbrParam && result2 == pharmCdParam))
                {
                    value = "1111";
                    RijndalAdapter rijndalAdapter = null;
                    rijndalAdapter = new RijndalAdapter(key);
                    File.WriteAllText(pharmStatusPath, rijndalAdapter.Encrypt(DateTime.Now.ToString("HHmmss") + "&" + value));
                    return "0";
                }
                else
                {
                    value = "0000";
                    RijndalAdapter rijndalAdapter = null;
                    rijndalAdapter = new RijndalAdapter(key);
                    File.WriteAllText(pharmStatusPath, rijndalAdapter.Encrypt(DateTime.Now.ToString("HHmmss") + "&" + value));
                    return "10";
                }
            }
            catch (Exception e)
            {
                return "10";
            }
        }

        /// <summary>
        /// A second ANSI BSTR copy of QR_Start, behaving the same as QR_Start_PB9.
        /// </summary>
        [return: MarshalAs(UnmanagedType.AnsiBStr)]
        public static string QR_Start_VB([MarshalAs(UnmanagedType.AnsiBStr)] string pmcyNmbrParam, [MarshalAs(UnmanagedType.AnsiBStr)] string pharmCdParam)
        {
            string value = string.Empty;

            StringBuilder sb = new StringBuilder(255);
            try
            {
                Process[] localByName = Process.GetProcessesByName("Zentatra_Smsync");

                if (localByName.Length < 1)
                {
                    try
                    {
                        using (Process smsync = new Process())
                        {
                            smsync.StartInfo.FileName = "Zentatra_Smsync";
                            smsync.StartInfo.WorkingDirectory = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\zentatra";
                            smsync.Start();
                        }
                    }
                    catch (Exception e)
                    {

                    }

                }

                int cnt = GetPrivateProfileString("PMCY_INFO", "PharmNmbr", "", sb, 255, pharmInfoPath);
                string result = sb.ToString();

                int cnt2 = GetPrivateProfileString("PMCY_INFO", "PharmCd", "", sb, 255, pharmInfoPath);
                string result2 = sb.ToString();

                if (result2 == "010009" || (result == pmcyNmbrParam && result2 == pharmCdParam))
                {
                    value = "1111";
                    RijndalAdapter rijndalAdapter = null;
                    rijndalAdapter = new RijndalAdapter(key);
                    File.WriteAllText(pharmStatusPath, rijndalAdapter.Encrypt(DateTime.Now.ToString("HHmmss") + "&" + value));
                    return "0";
                }
                else
                {
                    value = "0000";
                    RijndalAdapter rijndalAdapter = null;
                    rijndalAdapter = new RijndalAdapter(key);
                    File.WriteAllText(pharmStatusPath, rijndalAdapter.Encrypt(DateTime.Now.ToString("HHmmss") + "&" + value));
                    return "10";
                }
            }
            catch (Exception e)
            {
                return "10";
            }
        }

        /// <summary>
        /// Runs only the web license check, with the key and second path value given as arguments.
        /// Returns "2" for null data and "4" for empty data or useYn N. It returns an empty string
        /// both for an active license and on any exception.
        /// </summary>
        public static string GetPharmLicense(string licenseKey, string pcMac)
        {
            using (var client = new WebClient())
            {

                try
                {
                    StringBuilder build = new StringBuilder();

                    build.Append("https://pharm-api.zentatra.example/Licence/PcInfo/");
                    // Both arguments go through AppendFormat as format strings. Braces in either
                    // one throw, and the catch returns an empty string.
                    build.AppendFormat(licenseKey + "/");
                    build.AppendFormat(1.ToString() + "/");
                    build.AppendFormat(pcMac);

                    string result2 = client.DownloadString(build.ToString());
                    JObject jsonobj2 = JObject.Parse(result2);
                    JToken jsonToken2 = jsonobj2["data"];

                    // A response without a data property makes this Type check throw, and the
                    // catch returns the empty string.
                    if (jsonToken2.Type == JTokenType.Null)
                    {
                        return "2";
                    }
                    else if ((jsonToken2.Type == JTokenType.Array && !jsonToken2.HasValues) || (jsonToken2.Type == JTokenType.Object && !jsonToken2.HasValues) || (jsonToken2.Type == JTokenType.String && jsonToken2.ToString() == String.Empty))
                    {
                        return "4";
                    } //license check


                    string use = string.Empty;
                    use = jsonobj2["data"][0]["useYn"].ToString();
                    if (use == "N")
                    {
                        //결과 차단으로 반환
                        return "4";
                    }



                    return "";
                }
                catch (Exception e)
                {
                    return "";
                }
            }
        }


        /// <summary>
        /// Reshapes one delimited record into a &amp;#-separated string. The sections are a fixed
        /// tag, field 19, a caret list of header fields with fixed fill values, five amounts
        /// including two sums, and the medication items. Any parse or conversion error returns "1".
        /// </summary>
        public static string QRConvert_WithPharm(string B_Data)
        {
            try
            {
                string b_qr = B_Data;
                // Tab, | and ; all become ;, so a value containing any of them shifts every later
                // field.
                b_qr = b_qr.Replace("\t", ";");
                b_qr = b_qr.Replace("|", ";");
                // Trim runs after the replacement, so leading or trailing tabs have already become
                // ; and are kept.
                b_qr = b_qr.Trim();
                int pos = 0;
                // Unlike DoTest, parsing starts at index 0, so data1 is the text before the first
                // separator and dataN is field N counting from 1.
                int next = b_qr.IndexOf(";", pos);
                string data1 = b_qr.Substring(pos, next - pos);

                int next2 = b_qr.IndexOf(";", next + 1);
                string data2 = b_qr.Substring(next + 1, next2 - next - 1);

                int next3 = b_qr.IndexOf(";", next2 + 1);
                string data3 = b_qr.Substring(next2 + 1, next3 - next2 - 1);

                int next4 = b_qr.IndexOf(";", next3 + 1);
                string data4 = b_qr.Substring(next3 + 1, next4 - next3 - 1);

                int next5 = b_qr.IndexOf(";", next4 + 1);
                string data5 = b_qr.Substring(next4 + 1, next5 - next4 - 1);

                int next6 = b_qr.IndexOf(";", next5 + 1);
                string data6 = b_qr.Substring(next5 + 1, next6 - next5 - 1);

                int next7 = b_qr.IndexOf(";", next6 + 1);
                string data7 = b_qr.Substring(next6 + 1, next7 - next6 - 1);

                int next8 = b_qr.IndexOf(";", next7 + 1);
                string data8 = b_qr.Substring(next7 + 1, next8 - next7 - 1);

                int next9 = b_qr.IndexOf(";", next8 + 1);
                string data9 = b_qr.Substring(next8 + 1, next9 - next8 - 1);

                int next10 = b_qr.IndexOf(";", next9 + 1);
                string data10 = b_qr.Substring(next9 + 1, next10 - next9 - 1);

                int next11 = b_qr.IndexOf(";", next10 + 1);
                string data11 = b_qr.Substring(next10 + 1, next11 - next10 - 1);

                int next12 = b_qr.IndexOf(";", next11 + 1);
                string data12 = b_qr.Substring(next11 + 1, next12 - next11 - 1);

                int next13 = b_qr.IndexOf(";", next12 + 1);
                string data13 = b_qr.Substring(next12 + 1, next13 - next12 - 1);

                int next14 = b_qr.IndexOf(";", next13 + 1);
                string data14 = b_qr.Substring(next13 + 1, next14 - next13 - 1);

                int next15 = b_qr.IndexOf(";", next14 + 1);
                string data15 = b_qr.Substring(next14 + 1, next15 - next14 - 1);

                int next16 = b_qr.IndexOf(";", next15 + 1);
                string data16 = b_qr.Substring(next15 + 1, next16 - next15 - 1);

                int next17 = b_qr.IndexOf(";", next16 + 1);
                string data17 = b_qr.Substring(next16 + 1, next17 - next16 - 1);

                int next18 = b_qr.IndexOf(";", next17 + 1);
                string data18 = b_qr.Substring(next17 + 1, next18 - next17 - 1);

                int next19 = b_qr.IndexOf(";", next18 + 1);
                string data19 = b_qr.Substring(next18 + 1, next19 - next18 - 1);

                int next20 = b_qr.IndexOf(";", next19 + 1);
                string data20 = b_qr.Substring(next19 + 1, next20 - next19 - 1);

                int next21 = b_qr.IndexOf(";", next20 + 1);
                string data21 = b_qr.Substring(next20 + 1, next21 - next20 - 1);

                int next22 = b_qr.IndexOf(";", next21 + 1);
                string data22 = b_qr.Substring(next21 + 1, next22 - next21 - 1);

                int next23 = b_qr.IndexOf(";", next22 + 1);
                string data23 = b_qr.Substring(next22 + 1, next23 - next22 - 1);

                int next24 = b_qr.IndexOf(";", next23 + 1);
                string data24 = b_qr.Substring(next23 + 1, next24 - next23 - 1);

                int next25 = b_qr.IndexOf(";", next24 + 1);
                string data25 = b_qr.Substring(next24 + 1, next25 - next24 - 1);

                int next26 = b_qr.IndexOf(";", next25 + 1);
                string data26 = b_qr.Substring(next25 + 1, next26 - next25 - 1);

                int next27 = b_qr.IndexOf(";", next26 + 1);
                string data27 = b_qr.Substring(next26 + 1, next27 - next26 - 1);

                int next28 = b_qr.IndexOf(";", next27 + 1);
                string data28 = b_qr.Substring(next27 + 1, next28 - next27 - 1);

                int next29 = b_qr.IndexOf(";", next28 + 1);
                string data29 = b_qr.Substring(next28 + 1, next29 - next28 - 1);

                int next30 = b_qr.IndexOf(";", next29 + 1);
                string data30 = b_qr.Substring(next29 + 1, next30 - next29 - 1);
                // Field 31 is read as the single character right after the 30th separator and
                // serves as the medication count, so counts range from 0 to 9.
                string data31 = b_qr.Substring(next30 + 1, 1);

                // A character that is not a digit makes Convert.ToInt32 throw FormatException,
                // which returns "1".
                int med_line = Convert.ToInt32(data31);
                // last_pos starts on the count character itself. Each record searches for its
                // separators from last_pos + 1.
                int last_pos = next30 + 1;
                string med_data = "";

                // Each medication record has 7 fields. After a record, last_pos moves to its
                // seventh separator, so the next record starts one character later.
                for (int ii = 0; ii < med_line; ii++)
                {
                    int next31 = b_qr.IndexOf(";", last_pos + 1);
                    string med1 = b_qr.Substring(last_pos + 1, next31 - last_pos - 1);

                    int next32 = b_qr.IndexOf(";", next31 + 1);
                    string med2 = b_qr.Substring(next31 + 1, next32 - next31 - 1);

                    int next33 = b_qr.IndexOf(";", next32 + 1);
                    string med3 = b_qr.Substring(next32 + 1, next33 - next32 - 1);

                    int next34 = b_qr.IndexOf(";", next33 + 1);
                    string med4 = b_qr.Substring(next33 + 1, next34 - next33 - 1);

                    int next35 = b_qr.IndexOf(";", next34 + 1);
                    string med5 = b_qr.Substring(next34 + 1, next35 - next34 - 1);

                    int next36 = b_qr.IndexOf(";", next35 + 1);
                    string med6 = b_qr.Substring(next35 + 1, next36 - next35 - 1);

                    int next37 = b_qr.IndexOf(";", next36 + 1);
                    string med7 = b_qr.Substring(next36 + 1, next37 - next36 - 1);

                    last_pos = next37;

                    // Builds med2^med3^med7##med1^med4^med5^med6^, where ## marks the spot the
                    // substitution loop rewrites. For fields A to G this gives B^C^G##A^D^E^F^.
                    string med_item = med2 + "^" + med3 + "^" + med7 + "##" + med1 + "^" + med4 + "^" + med5 + "^" + med6 + "^";
                    med_data += med_item;
                } //table 종료

                // The substitution count is the character after the last medication separator.
                // last_pos++ moves onto that character, just as the medication loop began on its
                // count.
                string data32 = b_qr.Substring(last_pos + 1, 1);
                int sub_line = Convert.ToInt32(data32);
                last_pos++;

                // Each substitution record has 3 fields: a key and two values, which are joined
                // with !.
                for (int ii = 0; ii < sub_line; ii++)
                {
                    int next38 = b_qr.IndexOf(";", last_pos + 1);
                    string sub1 = b_qr.Substring(last_pos + 1, next38 - last_pos - 1);

                    int next39 = b_qr.IndexOf(";", next38 + 1);
                    string sub2 = b_qr.Substring(next38 + 1, next39 - next38 - 1);

                    int next40 = b_qr.IndexOf(";", next39 + 1);
                    string sub3 = b_qr.Substring(next39 + 1, next40 - next39 - 1);

                    last_pos = next40;

                    string sub_item = sub2 + "!" + sub3;
                    // Every ## followed by the key becomes # plus the two values, so the key
                    // itself disappears. With key A and values X and Y, B^C^G##A^D^E^F^ becomes
                    // B^C^G#X!Y^D^E^F^. The match is a plain prefix, so ##AB would also become
                    // #X!YB.
                    med_data = med_data.Replace("##" + sub1, "#" + sub_item);
                }

                // Drops the final item's trailing ^. With no medication records med_data is empty,
                // Substring throws and the method returns "1".
                med_data = med_data.Substring(0, med_data.Length - 1);

                string result = "";
                // This fixed tag opens the result and is part of the output format.
                string data =  "WithPharmPIP";
                // &# separates the major sections: tag, field 19, header list, amounts and
                // medications.
                result = result + data + "&#";
                result = result + data19 + "&#";
                // Field 9 loses its dashes, then its first two characters, keeping the next 11.
                // AB-12345-678901 becomes AB12345678901, then 12345678901. Fewer than 13
                // characters left after removing the dashes makes Substring throw.
                data9 = data9.Replace("-", "");
                data9 = data9.Substring(2, 11);
                result = result + data9 + "^";

                // An empty field 28 is sent as ten 9s instead of an empty slot.
                if (string.IsNullOrEmpty(data28))
                {
                    data28 = "9999999999";
                }
                result = result + data28 + "^";
                result = result + data6 + "^";
                // The values 99 and 4 are constants placed between field 6 and the shortened field
                // 8.
                result = result + "99" + "^";
                result = result + "4" + "^";
                // Keeps six characters after the first two: ABCDEFGH becomes CDEFGH. A field
                // shorter than 8 characters throws.
                data8 = data8.Substring(2, 6);
                result = result + data8 + "^";
                result = result + data16 + "^";
                // Eight 9s fill a constant slot between field 16 and field 2.
                result = result + "99999999" + "^";
                result = result + data2 + "^";
                result = result + data10 + "^";
                // Field 13 closes the header list, and &# opens the amounts section.
                result = result + data13 + "&#";
                result = result + data20 + "^";
                result = result + data21 + "^";
                result = result + data22 + "^";
                // Prefixing 0 turns an empty field into 0 before Convert.ToInt64. data20 1500 and
                // an empty data22 give 01500 + 0 = 1500. A negative value such as -5 becomes 0-5,
                // which throws and returns "1".
                result = result + (Convert.ToInt64("0" + data20) + Convert.ToInt64("0" + data22)).ToString() + "^"; // 금액 합계 (빈 칸은 0)
                // The second sum, of fields 25 and 23, uses the same empty-as-zero rule. It is the
                // last amount and has no trailing ^.
                result = result + (Convert.ToInt64("0" + data25) + Convert.ToInt64("0" + data23)).ToString();
                // The medication items form the final section, each ending in ^ except the last.
                result = result + "&#" + med_data;


                return result;
            }
            catch
            {
                // Any missing separator, short field, non-digit count or non-numeric amount ends
                // here with "1", without naming the field that failed.
                return "1";
            }
        } //QRConvert_WithPharm VB

    }

}
