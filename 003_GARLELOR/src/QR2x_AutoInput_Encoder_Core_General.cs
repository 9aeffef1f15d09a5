/*
 * Splits a string into a short flag code per character plus two text buffers, then packs them into
 * one byte list of three length-prefixed compressed blocks. The input is walked as a string of
 * UTF-8 bits. Single-byte characters other than the separator go to an ASCII buffer, the separator
 * leaves only a flag, and multi-byte characters go to a second buffer. The padded flag string is
 * deflated first and the ASCII buffer second. The multi-byte buffer comes third, compressed by
 * Compression_QR2x.Compress_by_ver_usage when mode is 0 and by Deflate otherwise.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Linq;
namespace GARLELOR
{

    public class QR2x_AutoInput_Encoder_Core_General
    {
        public byte[] encoded_QR_byte { get; set; }

        public double ori_size_n { get; set; }
        public double comp_size_n { get; set; }
        public double ratio { get; set; }

        /// <summary>
        /// Each block is written as one length byte followed by its bytes, so Convert.ToByte throws
        /// an OverflowException when a compressed block exceeds 255 bytes. An empty input string
        /// makes the first Substring throw, and an empty separator makes sep_byte[0] throw.
        /// </summary>
        public List<byte> QR2x_AutoInput_Encoder(string input_data, int mode, string sep)
        {
            string drugmap = "";
            string tbi = "";

            byte[] input_data_byte = System.Text.Encoding.UTF8.GetBytes(input_data);
            byte[] sep_byte = System.Text.Encoding.UTF8.GetBytes(sep);
            // Only the separator's first UTF-8 byte is compared, and only in the single-byte
            // branch, so a separator whose first byte has its top bit set never matches.
            string sep_byte_str = Convert.ToString(sep_byte[0], 2).PadLeft(8, '0');
            foreach (byte ib in input_data_byte)
            {
                string ib_byte_str = Convert.ToString(ib, 2).PadLeft(8, '0');
                tbi += ib_byte_str;
            }

            int length = tbi.Length;
            // byt_pointer counts bits but always advances by whole bytes, so byt_pointer / 8 below
            // is the byte index into input_data_byte.
            int byt_pointer = 0;
            string default_runtime = "";
            string ascii_runtime = "";

            //% pack ascii/ACSIcode 
            do
            {
                string seeker_pre = tbi.Substring(byt_pointer, 1);
                // Flag codes are "0" for an ASCII character, "10" for the separator and "11" for a
                // multi-byte character; none is a prefix of another, so the flag stream splits
                // without lengths. For example "a;가" with separator ";" gives 0, 10, 11 = "01011".
                if (seeker_pre == "0")
                {
                    string seeker = tbi.Substring(byt_pointer, 8);
                    if (seeker != sep_byte_str)
                    {
                        byte code_ascii = Convert.ToByte(seeker, 2);
                        byte[] code_ascii_byte = new byte[1];
                        code_ascii_byte[0] = code_ascii;
                        string code_ascii_str = System.Text.Encoding.UTF8.GetString(code_ascii_byte);
                        ascii_runtime = ascii_runtime + code_ascii_str;
                        byt_pointer = byt_pointer + 8;
                        default_runtime = default_runtime + "0";
                    }
                    else
                    {
                        byt_pointer = byt_pointer + 8;
                        default_runtime = default_runtime + "10";
                    }

                }
                else if (seeker_pre == "1")
                {
                    // UTF-8 선두 바이트 앞의 1 비트 개수가 글자의 바이트 수 (2, 3, 4)
                    int mbyte_count = tbi.Substring(byt_pointer, 4) == "1111" ? 4 : tbi.Substring(byt_pointer, 3) == "111" ? 3 : 2;
                    byte[] code_ascii_byte = new byte[mbyte_count];
                    Array.Copy(input_data_byte, byt_pointer / 8, code_ascii_byte, 0, mbyte_count);
                    byt_pointer = byt_pointer + 8 * mbyte_count;
                    
                    default_runtime = default_runtime + "11";

                    string code_ascii_str = System.Text.Encoding.UTF8.GetString(code_ascii_byte);
                    drugmap = drugmap + code_ascii_str;
                }
            }
            while (byt_pointer < length);

            //tail padding
            List<byte> FinalResult = new List<byte>();
            // Pads with 1 to 8 copies of the bit opposite the last flag bit, so the trailing run
            // of identical bits is exactly the padding, the convention num_decompressor strips; a
            // length already divisible by 8 gets a full extra byte. For "01011": 8 - 5 = 3 zeros,
            // giving 01011000, byte 0x58.
            int num_of_pad_bit = 8 - (default_runtime.Length % 8);
            string last_toke = "";
            last_toke = default_runtime.Substring(default_runtime.Length - 1, 1);
            string tail_toke_for_pad = "";
            if (last_toke == "1")
            {
                tail_toke_for_pad = "0";
            }
            else
            {
                tail_toke_for_pad = "1";
            }
            for (int i = 0; i < num_of_pad_bit; i++)
            {
                default_runtime += tail_toke_for_pad;
            }
            List<byte> compacted_bytes_list = new List<byte>();

            int length_b = default_runtime.Length;
            for (int x = 0; x < length_b; x += 8)
            {
                byte byteEncoded = Convert.ToByte(default_runtime.Substring(x, 8), 2);
                compacted_bytes_list.Add(byteEncoded);
            }
            byte[] compacted_bytes = compacted_bytes_list.ToArray();

            MemoryStream msi_default = new MemoryStream(compacted_bytes, true);
            MemoryStream mso_default = new MemoryStream();

            using (DeflateStream def_default = new DeflateStream(mso_default, CompressionLevel.Optimal))
            {
                msi_default.CopyTo(def_default);
                // Closing the DeflateStream flushes its final block into mso_default, so it must
                // come before ToArray or the tail is lost; ToArray still works after the
                // MemoryStream is closed along with it.
                def_default.Close();
                byte[] compressedBytes_default = mso_default.ToArray();
                FinalResult.Add(Convert.ToByte(compressedBytes_default.Length));
                FinalResult.AddRange(compressedBytes_default);
            }
            msi_default.Close();
            mso_default.Close();


            //% ascii section
            byte[] ascii_runtime_byte = System.Text.Encoding.Default.GetBytes(ascii_runtime);
            MemoryStream msi = new MemoryStream(ascii_runtime_byte, true);
            MemoryStream mso = new MemoryStream();

            using (DeflateStream def = new DeflateStream(mso, CompressionLevel.Optimal))
            {
                msi.CopyTo(def);
                def.Close();
                byte[] compressedBytes = mso.ToArray();
                FinalResult.Add(Convert.ToByte(compressedBytes.Length));
                FinalResult.AddRange(compressedBytes);
            }
            msi.Close();
            mso.Close();



            //% drug name/unicode section
            byte[] drugmap_byte = System.Text.Encoding.Default.GetBytes(drugmap);
            // In mode 0 the length byte is the count of the list returned by
            // Compress_by_ver_usage, and drugmap_byte is only read in the Deflate path.
            if (mode == 0)
            {
                List<byte> Compressed_result_ver_adaptive = Compression_QR2x.Compress_by_ver_usage(drugmap);
                FinalResult.Add(Convert.ToByte(Compressed_result_ver_adaptive.ToArray().Length));
                FinalResult.AddRange(Compressed_result_ver_adaptive.ToArray());
            }
            else
            {
                MemoryStream msi_drug = new MemoryStream(drugmap_byte, true);
                MemoryStream mso_drug = new MemoryStream();

                using (DeflateStream def_drug = new DeflateStream(mso_drug, CompressionLevel.Optimal))
                {
                    msi_drug.CopyTo(def_drug);
                    def_drug.Close();
                    byte[] compressedBytes_drug = mso_drug.ToArray();
                    FinalResult.Add(Convert.ToByte(compressedBytes_drug.Length));
                    FinalResult.AddRange(compressedBytes_drug);
                }
                msi_drug.Close();
                mso_drug.Close();
            }

            return FinalResult;
        }
    }
}
