/*
 * Decodes DEFLATE-compressed lists back into UTF-8 text from a prefix-coded bit stream. Each
 * public method inflates its input and writes the inflated bytes back into the caller's list. It
 * then expands those bytes into a string of '0'/'1' characters and reads symbols from it until it
 * reaches the trailing run of identical padding bits. The leading bits of a symbol choose its
 * kind: a code looked up in one of two dictionary objects built per call, a 7-bit literal byte, a
 * semicolon, a comma, or a 2-, 3- or 4-byte UTF-8 sequence whose fixed marker bits are put back
 * around the stored payload. The methods differ in which dictionary pair they build, in whether
 * "0" or "10" selects the alpha table, and in element type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.IO.Compression;

namespace GARLELOR
{
     /// <summary>
     /// Each decode method builds its own dictionary objects, bit string and output buffer on every
     /// call; the only data it leaves behind is the caller's list, which it rewrites.
     /// </summary>
     public class DALLEVIA_DECODE_MAIN
    {

        /// <summary>
        /// Static, so a single value is held for the whole process and seen by every instance.
        /// </summary>
        static public int max_kk2;



        /// <summary>
        /// Decodes with alpha_dictionary_4 for alpha codes and han_frq_dictionary_drug_name for the
        /// other table. A leading "0" selects the alpha table and "10" the han_frq table, which is
        /// the reverse of the usage and drugname methods. On return input_data holds the inflated
        /// bytes, not the compressed ones.
        /// </summary>
        public string DALLEVIA_decode_numdata(List<byte> input_data)
        {
            // Both dictionaries are built anew on each call. Within each, the code array and the
            // output array are read at the same index t, so they must stay aligned.
            alpha_dictionary_4 di = new alpha_dictionary_4();
            di.dictionary_setup();

            han_frq_dictionary_drug_name hf = new han_frq_dictionary_drug_name();
            hf.dictionary_setup();


            // The compressed bytes are copied out before the list is cleared, because the same
            // list is then refilled with the inflated bytes and read back by the bit-string loop
            // below.
            byte[] numArray = input_data.ToArray();
            input_data.Clear();
            MemoryStream memoryStream = new MemoryStream(numArray, true);
            MemoryStream memoryStream1 = new MemoryStream();


            // DeflateStream reads raw DEFLATE data with no zlib or gzip header. Malformed input
            // throws InvalidDataException from CopyTo, and disposing the DeflateStream also
            // disposes memoryStream.
            using (DeflateStream deflateStreams = new DeflateStream(memoryStream, CompressionMode.Decompress))
            { 
                deflateStreams.CopyTo(memoryStream1);
                byte[] numArray1 = memoryStream1.ToArray();
                foreach (byte num1 in numArray1)
                    input_data.Add(num1);
            }


            //decode ===========
            List<byte> t2 = new List<byte>();


            byte tt = 0x00;
            int n1 = 0;
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Clear(); 
            string newstring_n1 = "";

            // The body runs before the count is tested, so an inflated result of zero bytes throws
            // ArgumentOutOfRangeException on input_data[0] instead of returning an empty string.
            do
            {
                tt = input_data[n1++];

                // Each byte becomes exactly eight '0'/'1' characters, most significant bit first.
                // For example, 0x05 gives "101", padded to "00000101", so the bit string is always
                // 8 times the byte count in length.
                newstring_n1 = Convert.ToString(tt, 2).PadLeft(8, '0');

                stringBuilder.Append(newstring_n1);
            }

            while (n1 < input_data.Count);


            // All later decoding indexes this string by character position, so i counts bits.
            string newstring = stringBuilder.ToString();


            int i = 0;

            int max_kk = 0;

            // Finds where the trailing run of identical bits starts: walking back from the last
            // bit, max_kk is the first k whose bit differs from the bit before it. For
            // "0110100000000000" the walk passes the zeros at 15 down to 6 and stops at k = 5,
            // because bit 4 is '1'. If every bit is equal, max_kk stays 0.
            for (int k = newstring.Length - 1 ; k > 0; k--)
            { 
                     string newstring_1 = newstring.Substring(k - 1, 1);

                     string newstring_1_and = newstring.Substring(k, 1);

                    if (newstring_1 != newstring_1_and)
                        {
                          max_kk = k;
                          break;
                        }


            };


            //=== data bit string =====

            string comma_bits = "00101100"; // 8bit
            // Both constants are ASCII codes written in binary, 0x3B for ';' here and 0x2C for ','
            // above. Each is emitted as a single byte by one of the two short fixed prefixes
            // below.
            string semicolon_bits = "00111011"; // 8bit


            string check_flag_2 = "10";   // 한글 (부호기: "10" + 한글 부호)
            string check_flag_3 = "0";    // 알파 (부호기: "0" + 알파 부호)
            // Prefix for a literal 7-bit byte. Together with "0", "10" and the longer runs of 1s
            // tested below, the nine prefixes are prefix-free, so at most one branch can match at
            // i.
            string check_flag_4 = "110";


            // One iteration decodes one symbol starting at bit i and moves i past it. The test at
            // the bottom only runs at symbol boundaries, so a symbol that starts before max_kk is
            // still read in full even if its last bits look like padding.
            do
            {
                // Only guarantees two bits at i. When it fails, i is at least the last index and
                // so not below max_kk, and the loop ends. The longer prefix and payload reads
                // below have no such check and throw ArgumentOutOfRangeException if the stream
                // ends inside them.
                if (i + 1 < newstring.Length)
                {
                    // In this method a single "0" bit selects the alpha dictionary.
                    if (newstring.Substring(i, check_flag_3.Length) == check_flag_3)
                    {


                        // The flag bits are consumed before the table search, so if no code
                        // matches, the loop still advances by the flag alone and emits nothing for
                        // it.
                        i = i + check_flag_3.Length;

                        string output_string_x = "";

                        int big_2 = di.huff_kdcode.Length;

                        // Linear search in table order: the first entry whose code equals the bits
                        // at i wins. If one code were a prefix of another, the earlier entry in
                        // the array would always be chosen.
                        for (int t = 0; t < big_2; t++)
                        {
                            string newstring_4 = "";

                            int newstring_5 = 0;

                            newstring_5 = di.huff_kdcode[t].Length;

                            // Skips codes longer than the bits left, which keeps Substring in
                            // range near the end of the stream.
                            if (i + newstring_5 <= newstring.Length)
                            {
                                newstring_4 = newstring.Substring(i, newstring_5);

                                if (newstring_4 == di.huff_kdcode[t])
                                {

                                    // dic_kdcode holds its output as '0'/'1' text, eight
                                    // characters per byte. For "0100000101000010" the loop emits
                                    // 0x41 and 0x42. A length that is not a multiple of 8 makes
                                    // Substring throw.
                                    output_string_x = di.dic_kdcode[t];


                                    int newstring_3 = output_string_x.Length;
                                    for (int j = 0; j < newstring_3; j += 8)
                                    {
                                        byte newbyte = (byte)Convert.ToInt16(output_string_x.Substring(j, 8), 2);
                                        t2.Add(newbyte);
                                    }

                                    // i advances past the matched code only after its bytes are
                                    // emitted. The break then ends the search, so later entries
                                    // are not compared at the new position.
                                    i += di.huff_kdcode[t].Length;


                                    break;


                                }


                            }


                        }


                    }



                    else if (newstring.Substring(i, check_flag_2.Length) == check_flag_2)
                    {



                        // In this method the two flag bits "10" select the han_frq drug-name
                        // table.
                        i = i + check_flag_2.Length;

                        string output_string = "";


                        // Same first-match search as the alpha branch, over
                        // han_frq_dic_BL_beta_drugname codes; han_frq_dic_utf8_drugname gives the
                        // output bits at the same index.
                        int big_1 = hf.han_frq_dic_BL_beta_drugname.Length;

                        for (int t = 0; t < big_1; t++)


                        {
                            string newstring_1 = hf.han_frq_dic_BL_beta_drugname[t];

                            if (i + newstring_1.Length <= newstring.Length)
                            {
                                string newstring_4 = newstring.Substring(i, newstring_1.Length);
                                if (newstring_4 == newstring_1)
                                {
                                    // The output text is unpacked eight characters at a time into
                                    // bytes, so one entry may add several bytes to t2.
                                    output_string = hf.han_frq_dic_utf8_drugname[t];
                                    i = i + newstring_1.Length;



                                    int newstring_3 = output_string.Length;
                                    for (int j = 0; j < newstring_3; j += 8)
                                    {

                                        int newbyte = Convert.ToInt32(output_string.Substring(j, 8), 2);
                                        t2.Add((byte)newbyte);
                                    }
                                    output_string = "";
                                    // Ends the search once a code has matched, as in the alpha
                                    // branch.
                                    break;
                                }
                            }
                        }


                    }
                    else if (newstring.Substring(i, check_flag_4.Length) == check_flag_4)
                    {
                        // Literal byte: a '0' is prepended to the next 7 bits, so only values 0 to
                        // 127 can be written this way. "1000001" becomes "01000001", which is 65
                        // ('A').
                        i = i + check_flag_4.Length;

                        string output_esp = "0" + newstring.Substring(i, 7);
                        i = i + 7;
                        t2.Add((byte)Convert.ToInt16(output_esp, 2));
                    }


                    else if (newstring.Substring(i, 4) == "1110")
                    {
                        // The four-bit prefix on its own stands for a semicolon; no payload bits
                        // follow it.
                        i = i + 4;

                        tt = (byte)Convert.ToInt32(semicolon_bits, 2);
                        t2.Add(tt);


                    }
                    else if (newstring.Substring(i, 5) == "11110")
                    {
                        // The five-bit prefix on its own stands for a comma; no payload bits
                        // follow it.
                        i = i + 5;

                        tt = (byte)Convert.ToInt32(comma_bits, 2);
                        t2.Add(tt);


                    }
                    else if (newstring.Substring(i, 6) == "111110")
                    {
                        // Two-byte UTF-8 sequence from 11 payload bits. The fixed lead marker
                        // "110" and continuation marker "10" are not stored in the stream and are
                        // put back here.
                        i = i + 6;

                        // For payload "01110" then "101001", checkstring becomes
                        // "1100111010101001", giving bytes 0xCE and 0xA9, the UTF-8 form of
                        // U+03A9.
                        string checkstring = "110" + newstring.Substring(i, 5);
                        i = i + 5;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;

                        // checkstring is always 16 characters here, so the two 8-character slices
                        // cover it exactly.
                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        checkstring = "";
                    }




                    else if (newstring.Substring(i, 7) == "1111110")
                    {
                        // Three-byte UTF-8 sequence from 16 payload bits: the lead "1110" with 4
                        // bits, then two continuations of 6 bits each.
                        i = i + 7;

                        // Payload "1101", "010101", "011100" gives "111011011001010110011100",
                        // which is 0xED 0x95 0x9C, the encoding of U+D55C.
                        string checkstring = "1110" + newstring.Substring(i, 4);
                        i = i + 4;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;


                        // The 24-character checkstring is cut into three bytes in order, lead byte
                        // first.
                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }
                    else if (newstring.Substring(i, 8) == "11111110")
                    {
                        // This prefix rebuilds the same three-byte layout as the "1111110" branch,
                        // so both prefixes yield a 3-byte sequence from the next 16 bits.
                        i = i + 8;

                        string checkstring = "1110" + newstring.Substring(i, 4);
                        i = i + 4;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;


                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }


                    else if (newstring.Substring(i, 8) == "11111111")
                    {
                        // Four-byte UTF-8 sequence from 21 payload bits: the lead "11110" with 3
                        // bits, then three continuations of 6 bits each.
                        i = i + 8;

                        // Payload "000", "011111", "011000", "000000" becomes 0xF0 0x9F 0x98 0x80,
                        // the encoding of U+1F600.
                        string checkstring = "11110" + newstring.Substring(i, 3);
                        i = i + 3;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;



                        // The 32 characters are cut into four 8-character slices and emitted lead
                        // byte first.
                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(24, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }


                }


            } while (i < newstring.Length && i < max_kk);




            // Bytes from all branches are concatenated before decoding, so a sequence that spans
            // several symbols decodes as one character. Invalid sequences become U+FFFD under
            // Encoding.UTF8's default replacement behaviour.
            string output_string2 = Encoding.UTF8.GetString(t2.ToArray());


                        return output_string2;


        }




        /// <summary>
        /// Same decoding flow for a list of ushort values, using the usage dictionaries. Here "10"
        /// selects alpha_dictionary_3_usage and a single "0" selects the han_frq usage table. Each
        /// element is treated as one byte, and on return input_data holds the inflated bytes
        /// widened to ushort.
        /// </summary>
        public  string DALLEVIA_decode_main_usage_ushort(List<ushort> input_data)
        {
            // The usage dictionaries are rebuilt on every call. huff_kdcode/dic_kdcode and
            // han_frq_dic_BL_beta_usage/han_frq_dic_utf8 are read as index-aligned pairs.
            alpha_dictionary_3_usage di2= new alpha_dictionary_3_usage();
            di2.dictionary_setup();

            han_frq_dictionary_usage hf2 = new han_frq_dictionary_usage();
            hf2.dictionary_setup();


            ushort[] numArray = input_data.ToArray(); 
            input_data.Clear();
            // Each ushort is narrowed to its low byte before inflating, so a value such as 0x012C
            // is read as 0x2C; the input must already hold one byte per element.
            byte[] byte0 = Array.ConvertAll(numArray, b => (byte)b);
            MemoryStream memoryStream = new MemoryStream(byte0, true);
            MemoryStream memoryStream1 = new MemoryStream();


            using (DeflateStream deflateStreams = new DeflateStream(memoryStream, CompressionMode.Decompress))
            {
                deflateStreams.CopyTo(memoryStream1);
                // Inflated bytes are widened to ushort and then narrowed again before being
                // stored, so every element put back lies in 0 to 255.
                ushort[] numArray1 = Array.ConvertAll(memoryStream1.ToArray(), b2 => (ushort)b2);
                foreach (ushort num1 in numArray1)
                {
                    byte korint = (byte)num1;
                    input_data.Add(korint);
                }
                    
            }


            //decode ===========
            var t2 = new List<ushort>();


            byte tt = 0x00;
            int n1 = 0;
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Clear();
            string newstring_n1 = "";

            do
            {
                // After the refill above, elements are at most 255, so the binary text is never
                // longer than 8 characters and PadLeft keeps each element at exactly 8.
                ushort tt505 = input_data[n1++];

                newstring_n1 = Convert.ToString(tt505, 2).PadLeft(8, '0');

                stringBuilder.Append(newstring_n1);
            }

            while (n1 < input_data.Count);


            string newstring = stringBuilder.ToString();


            int i = 0;

            int max_kk = 0;

            // Same trailing-run scan as in the other methods: max_kk marks where the final run of
            // identical bits starts, and stays 0 if all bits match.
            for (var k = newstring.Length - 1; k > 0; k--)
            {
                string newstring_1 = newstring.Substring(k - 1, 1);

                string newstring_1_and = newstring.Substring(k, 1);

                if (newstring_1 != newstring_1_and)
                {
                    max_kk = k;
                    break;
                }


            };


            //=== data bit string =====

            string comma_bits = "00101100"; // 8bit
            string semicolon_bits = "00111011"; // 8bit


            // The flag mapping here is the reverse of DALLEVIA_decode_numdata: "10" leads to the
            // alpha table and "0" to the han_frq table.
            string check_flag_2 = "0";
            string check_flag_3 = "10";
            string check_flag_4 = "110";

            int lencheck_flag_3 = check_flag_3.Length;
            int lencheck_flag_2 = check_flag_2.Length;


            do
            {
                if (i + 1 < newstring.Length)
                {
                    // Testing "10" before "0" is harmless, because the two differ in their first
                    // bit.
                    if (newstring.Substring(i, lencheck_flag_3) == check_flag_3)
                    {


                        // As in the other methods, the flag is consumed even if no table code then
                        // matches.
                        i = i + lencheck_flag_3;

                        string output_string_x = "";

                        int big_2 = di2.huff_kdcode.Length;

                        for (int t = 0; t < big_2; t++)
                        {
                            string newstring_4 = "";

                            int newstring_5 = 0;

                            newstring_5 = di2.huff_kdcode[t].Length;

                            if (i + newstring_5 <= newstring.Length)
                            {
                                newstring_4 = newstring.Substring(i, newstring_5);

                                if (newstring_4 == di2.huff_kdcode[t])
                                {

                                    output_string_x = di2.dic_kdcode[t];


                                    int newstring_3 = output_string_x.Length;
                                    // Bytes from dic_kdcode are widened into the ushort output
                                    // list and narrowed back before UTF-8 decoding.
                                    for (int j = 0; j < newstring_3; j += 8)
                                    {
                                        byte newbyte = (byte)Convert.ToInt16(output_string_x.Substring(j, 8), 2);
                                        t2.Add(newbyte);
                                    }

                                    i += di2.huff_kdcode[t].Length;


                                    break;


                                }


                            }


                        }


                    }



                    else if (newstring.Substring(i, lencheck_flag_2) == check_flag_2)
                    {



                        i = i + lencheck_flag_2;

                        string output_string = "";


                        int big_1 = hf2.han_frq_dic_BL_beta_usage.Length;

                        // First-match search over the usage table codes; han_frq_dic_utf8 at the
                        // same index supplies the output bits.
                        for (int t = 0; t < big_1; t++)


                        {
                            string newstring_1 = hf2.han_frq_dic_BL_beta_usage[t];

                            if (i + newstring_1.Length <= newstring.Length)
                            {
                                string newstring_4 = newstring.Substring(i, newstring_1.Length);
                                if (newstring_4 == newstring_1)
                                {
                                    output_string = hf2.han_frq_dic_utf8[t];
                                    i = i + newstring_1.Length;



                                    int newstring_3 = output_string.Length;
                                    for (int j = 0; j < newstring_3; j += 8)
                                    {

                                        int newbyte = Convert.ToInt32(output_string.Substring(j, 8), 2);
                                        t2.Add((byte)newbyte);
                                    }
                                    output_string = "";
                                    break;
                                }
                            }
                        }


                    }
                    else if (newstring.Substring(i, 3) == check_flag_4)
                    {
                        i = i + 3;

                        // Literal byte in 0 to 127 from the next 7 bits, as in the other methods.
                        string output_esp = "0" + newstring.Substring(i, 7);
                        i = i + 7;
                        t2.Add((byte)Convert.ToInt16(output_esp, 2));
                    }


                    else if (newstring.Substring(i, 4) == "1110")
                    {
                        i = i + 4;

                        tt = (byte)Convert.ToInt32(semicolon_bits, 2);
                        t2.Add(tt);


                    }
                    else if (newstring.Substring(i, 5) == "11110")
                    {
                        i = i + 5;

                        tt = (byte)Convert.ToInt32(comma_bits, 2);
                        t2.Add(tt);


                    }
                    else if (newstring.Substring(i, 6) == "111110")
                    {
                        i = i + 6;

                        // Rebuilds a two-byte UTF-8 sequence from 5 + 6 payload bits.
                        string checkstring = "110" + newstring.Substring(i, 5);
                        i = i + 5;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;

                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        checkstring = "";
                    }




                    else if (newstring.Substring(i, 7) == "1111110")
                    {
                        i = i + 7;

                        // Rebuilds a three-byte UTF-8 sequence from 4 + 6 + 6 payload bits.
                        string checkstring = "1110" + newstring.Substring(i, 4);
                        i = i + 4;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;


                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }
                    else if (newstring.Substring(i, 8) == "11111110")
                    {
                        i = i + 8;

                        // Same three-byte layout as the previous branch, reached through a
                        // different prefix.
                        string checkstring = "1110" + newstring.Substring(i, 4);
                        i = i + 4;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;


                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }


                    else if (newstring.Substring(i, 8) == "11111111")
                    {
                        i = i + 8;

                        // Rebuilds a four-byte UTF-8 sequence from 3 + 6 + 6 + 6 payload bits.
                        string checkstring = "11110" + newstring.Substring(i, 3);
                        i = i + 3;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;



                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(24, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }


                }


            } while (i < newstring.Length && i < max_kk);



            // Every value in t2 came from a byte, so narrowing back to byte loses nothing before
            // UTF-8 decoding.
            byte[] ushort0 = Array.ConvertAll(t2.ToArray(), b2 => (byte)b2);
            string output_string2 = Encoding.UTF8.GetString(ushort0);


            return output_string2;


        }




        /// <summary>
        /// Byte-list counterpart of DALLEVIA_decode_main_usage_ushort, with the same usage
        /// dictionaries and prefix mapping; its steps match DALLEVIA_decode_main_usage. input_data
        /// is rewritten with the inflated bytes.
        /// </summary>
        public string DALLEVIA_decode_main_usage_Byte(List<byte> input_data)
        {
            alpha_dictionary_3_usage di = new alpha_dictionary_3_usage();
            di.dictionary_setup();

            han_frq_dictionary_usage hf = new han_frq_dictionary_usage();
            hf.dictionary_setup();


            // The compressed bytes are copied before the list is cleared and refilled with the
            // inflated data.
            byte[] numArray = input_data.ToArray();
            input_data.Clear();
            MemoryStream memoryStream = new MemoryStream(numArray, true);
            MemoryStream memoryStream1 = new MemoryStream();


            // Raw DEFLATE input; bad data throws InvalidDataException during CopyTo.
            using (DeflateStream deflateStreams = new DeflateStream(memoryStream, CompressionMode.Decompress))
            { 
                deflateStreams.CopyTo(memoryStream1);
                byte[] numArray1 = memoryStream1.ToArray();
                foreach (byte num1 in numArray1)
                    input_data.Add(num1);
            }


            //decode ===========
            List<byte> t2 = new List<byte>();


            byte tt = 0x00;
            int n1 = 0;
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Clear(); 
            string newstring_n1 = "";

            do
            {
                // An empty inflated result throws here, since the index is read before the count
                // is tested.
                tt = input_data[n1++];

                newstring_n1 = Convert.ToString(tt, 2).PadLeft(8, '0');

                stringBuilder.Append(newstring_n1);
            }

            while (n1 < input_data.Count);


            string newstring = stringBuilder.ToString();


            int i = 0;

            int max_kk = 0;

            // max_kk is the start of the trailing run of equal bits; decoding stops at the first
            // symbol boundary at or after it.
            for (int k = newstring.Length - 1 ; k > 0; k--)
            { 
                     string newstring_1 = newstring.Substring(k - 1, 1);

                     string newstring_1_and = newstring.Substring(k, 1);

                    if (newstring_1 != newstring_1_and)
                        {
                          max_kk = k;
                          break;
                        }


            };


            //=== data bit string =====

            string comma_bits = "00101100"; // 8bit
            string semicolon_bits = "00111011"; // 8bit


            // Mapping for the usage methods: "0" selects the han_frq usage table and "10" the
            // alpha usage table.
            string check_flag_2 = "0";
            string check_flag_3 = "10";
            string check_flag_4 = "110";


            int lencheck_flag_3 = check_flag_3.Length;
            int lencheck_flag_2 = check_flag_2.Length;


            do
            {
                // Two bits at i are guaranteed here; the longer reads below throw if the stream
                // ends inside a symbol.
                if (i + 1 < newstring.Length)
                {
                    if (newstring.Substring(i, lencheck_flag_3) == check_flag_3)
                    {


                        i = i + lencheck_flag_3;

                        string output_string_x = "";

                        int big_2 = di.huff_kdcode.Length;

                        // The first matching code in array order wins, and the break after a match
                        // keeps later entries from being compared at the moved position.
                        for (int t = 0; t < big_2; t++)
                        {
                            string newstring_4 = "";

                            int newstring_5 = 0;

                            newstring_5 = di.huff_kdcode[t].Length;

                            if (i + newstring_5 <= newstring.Length)
                            {
                                newstring_4 = newstring.Substring(i, newstring_5);

                                if (newstring_4 == di.huff_kdcode[t])
                                {

                                    output_string_x = di.dic_kdcode[t];


                                    int newstring_3 = output_string_x.Length;
                                    // Eight characters of dic_kdcode make each output byte.
                                    for (int j = 0; j < newstring_3; j += 8)
                                    {
                                        byte newbyte = (byte)Convert.ToInt16(output_string_x.Substring(j, 8), 2);
                                        t2.Add(newbyte);
                                    }

                                    i += di.huff_kdcode[t].Length;


                                    break;


                                }


                            }


                        }


                    }



                    else if (newstring.Substring(i, lencheck_flag_2) == check_flag_2)
                    {



                        i = i + lencheck_flag_2;

                        string output_string = "";


                        int big_1 = hf.han_frq_dic_BL_beta_usage.Length;

                        // Same first-match lookup for the han_frq usage codes, with the output
                        // taken from han_frq_dic_utf8 at the matching index.
                        for (int t = 0; t < big_1; t++)


                        {
                            string newstring_1 = hf.han_frq_dic_BL_beta_usage[t];

                            if (i + newstring_1.Length <= newstring.Length)
                            {
                                string newstring_4 = newstring.Substring(i, newstring_1.Length);
                                if (newstring_4 == newstring_1)
                                {
                                    output_string = hf.han_frq_dic_utf8[t];
                                    i = i + newstring_1.Length;



                                    int newstring_3 = output_string.Length;
                                    for (int j = 0; j < newstring_3; j += 8)
                                    {

                                        int newbyte = Convert.ToInt32(output_string.Substring(j, 8), 2);
                                        t2.Add((byte)newbyte);
                                    }
                                    output_string = "";
                                    break;
                                }
                            }
                        }


                    }
                    else if (newstring.Substring(i, 3) == check_flag_4)
                    {
                        i = i + 3;

                        // A '0' is prepended, so the literal lands in 0 to 127.
                        string output_esp = "0" + newstring.Substring(i, 7);
                        i = i + 7;
                        t2.Add((byte)Convert.ToInt16(output_esp, 2));
                    }


                    else if (newstring.Substring(i, 4) == "1110")
                    {
                        i = i + 4;

                        // Emits 0x3B for the four-bit prefix.
                        tt = (byte)Convert.ToInt32(semicolon_bits, 2);
                        t2.Add(tt);


                    }
                    else if (newstring.Substring(i, 5) == "11110")
                    {
                        i = i + 5;

                        // Emits 0x2C for the five-bit prefix.
                        tt = (byte)Convert.ToInt32(comma_bits, 2);
                        t2.Add(tt);


                    }
                    else if (newstring.Substring(i, 6) == "111110")
                    {
                        i = i + 6;

                        // Two-byte UTF-8: the lead "110" plus 5 bits, then the continuation "10"
                        // plus 6 bits.
                        string checkstring = "110" + newstring.Substring(i, 5);
                        i = i + 5;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;

                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        checkstring = "";
                    }




                    else if (newstring.Substring(i, 7) == "1111110")
                    {
                        i = i + 7;

                        // Three-byte UTF-8: the lead "1110" plus 4 bits, then two continuations.
                        string checkstring = "1110" + newstring.Substring(i, 4);
                        i = i + 4;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;


                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }
                    else if (newstring.Substring(i, 8) == "11111110")
                    {
                        i = i + 8;

                        // Also a three-byte sequence, built exactly like the "1111110" branch.
                        string checkstring = "1110" + newstring.Substring(i, 4);
                        i = i + 4;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;


                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }


                    else if (newstring.Substring(i, 8) == "11111111")
                    {
                        i = i + 8;

                        // Four-byte UTF-8: the lead "11110" plus 3 bits, then three continuations.
                        string checkstring = "11110" + newstring.Substring(i, 3);
                        i = i + 3;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;



                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(24, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }


                }


            } while (i < newstring.Length && i < max_kk);




            // All emitted bytes are decoded as one UTF-8 string; invalid sequences become U+FFFD.
            string output_string2 = Encoding.UTF8.GetString(t2.ToArray());


                        return output_string2;


        }




        /// <summary>
        /// Decodes usage text with alpha_dictionary_3_usage for "10"-prefixed codes and the han_frq
        /// usage table for "0"-prefixed codes, taking the same steps as
        /// DALLEVIA_decode_main_usage_Byte. The caller's list ends up holding the inflated bytes.
        /// </summary>
        public string DALLEVIA_decode_main_usage( List<byte> input_data)
        {
            // Both usage dictionaries are built fresh for this call and read by index in the
            // branches below.
            alpha_dictionary_3_usage di = new alpha_dictionary_3_usage();
            di.dictionary_setup();

            han_frq_dictionary_usage hf = new han_frq_dictionary_usage();
            hf.dictionary_setup();


            byte[] numArray = input_data.ToArray();
            input_data.Clear();
            // Writable MemoryStream over the copied array; it is closed when the DeflateStream is
            // disposed.
            MemoryStream memoryStream = new MemoryStream(numArray, true);
            MemoryStream memoryStream1 = new MemoryStream();


            using (DeflateStream deflateStreams = new DeflateStream(memoryStream, CompressionMode.Decompress))
            {
                deflateStreams.CopyTo(memoryStream1);
                byte[] numArray1 = memoryStream1.ToArray();
                foreach (byte num1 in numArray1)
                    input_data.Add(num1);
            }


            //decode ===========
            List<byte> t2 = new List<byte>();


            byte tt = 0x00;
            int n1 = 0;
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Clear();
            string newstring_n1 = "";

            do
            {
                tt = input_data[n1++];

                // Eight characters per byte, most significant bit first.
                newstring_n1 = Convert.ToString(tt, 2).PadLeft(8, '0');

                stringBuilder.Append(newstring_n1);
            }

            while (n1 < input_data.Count);


            string newstring = stringBuilder.ToString();

            
            int i = 0;

            int max_kk = 0;

            // Backward scan for the start of the trailing run. For a string ending in "...10111",
            // max_kk is the index of the first of the final three 1s.
            for (int k = newstring.Length - 1 ; k > 0; k--)
            { 
                     string newstring_1 = newstring.Substring(k - 1, 1);

                     string newstring_1_and = newstring.Substring(k, 1);

                    if (newstring_1 != newstring_1_and)
                        {
                          max_kk = k;
                          break;
                        }


            };


            //=== data bit string =====

            string comma_bits = "00101100"; // 8bit
            string semicolon_bits = "00111011"; // 8bit


            string check_flag_2 = "0";
            string check_flag_3 = "10";
            string check_flag_4 = "110";


            int lencheck_flag_3 = check_flag_3.Length;
            int lencheck_flag_2 = check_flag_2.Length;


            do
            {
                // Reading stops when fewer than two bits remain at i; the do-while then exits
                // because i is no longer below max_kk.
                if (i + 1 < newstring.Length)
                {
                    if (newstring.Substring(i, lencheck_flag_3) == check_flag_3)
                    {


                        i = i + lencheck_flag_3;

                        string output_string_x = "";

                        int big_2 = di.huff_kdcode.Length;

                        // Codes are compared in array order against the bits at i; a code running
                        // past the end is skipped.
                        for (int t = 0; t < big_2; t++)
                        {
                            string newstring_4 = "";

                            int newstring_5 = 0;

                            newstring_5 = di.huff_kdcode[t].Length;

                            if (i + newstring_5 <= newstring.Length)
                            {
                                newstring_4 = newstring.Substring(i, newstring_5);

                                if (newstring_4 == di.huff_kdcode[t])
                                {

                                    output_string_x = di.dic_kdcode[t];


                                    int newstring_3 = output_string_x.Length;
                                    for (int j = 0; j < newstring_3; j += 8)
                                    {
                                        byte newbyte = (byte)Convert.ToInt16(output_string_x.Substring(j, 8), 2);
                                        t2.Add(newbyte);
                                    }

                                    // i moves past the matched code; without the break, the search
                                    // would go on comparing entries at the new position.
                                    i += di.huff_kdcode[t].Length;


                                    break;


                                }


                            }


                        }


                    }



                    else if (newstring.Substring(i, lencheck_flag_2) == check_flag_2)
                    {



                        i = i + lencheck_flag_2;

                        string output_string = "";


                        int big_1 = hf.han_frq_dic_BL_beta_usage.Length;

                        // First-match search of han_frq_dic_BL_beta_usage, taking output bits from
                        // han_frq_dic_utf8 at the same index.
                        for (int t = 0; t < big_1; t++)


                        { 
                            string newstring_1 = hf.han_frq_dic_BL_beta_usage[t];

                            if (i + newstring_1.Length <= newstring.Length)
                            {
                                string newstring_4 = newstring.Substring(i, newstring_1.Length);
                                if (newstring_4 == newstring_1)
                                {
                                    output_string = hf.han_frq_dic_utf8[t];
                                    i = i + newstring_1.Length;



                                    int newstring_3 = output_string.Length;
                                    for (int j = 0; j < newstring_3; j += 8)
                                    {

                                        int newbyte = Convert.ToInt32(output_string.Substring(j, 8), 2);
                                        t2.Add((byte)newbyte);
                                    }
                                    output_string = "";
                                    break;
                                }
                            }
                        }


                    }
                    else if (newstring.Substring(i, 3) == check_flag_4)
                    {
                        i = i + 3;

                        // Literal 7-bit byte with a prepended '0'.
                        string output_esp = "0" + newstring.Substring(i, 7);
                        i = i + 7;
                        t2.Add((byte)Convert.ToInt16(output_esp, 2));
                    }


                    else if (newstring.Substring(i, 4) == "1110")
                    {
                        i = i + 4;

                        // Semicolon byte for the four-bit prefix.
                        tt = (byte)Convert.ToInt32(semicolon_bits, 2);
                        t2.Add(tt);


                    }
                    else if (newstring.Substring(i, 5) == "11110")
                    {
                        i = i + 5;

                        tt = (byte)Convert.ToInt32(comma_bits, 2);
                        t2.Add(tt);


                    }
                    else if (newstring.Substring(i, 6) == "111110")
                    {
                        i = i + 6;

                        // Two-byte UTF-8 rebuilt from 5 + 6 payload bits.
                        string checkstring = "110" + newstring.Substring(i, 5);
                        i = i + 5;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;

                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        checkstring = "";
                    }




                    else if (newstring.Substring(i, 7) == "1111110")
                    {
                        i = i + 7;

                        // Three-byte UTF-8 rebuilt from 4 + 6 + 6 payload bits.
                        string checkstring = "1110" + newstring.Substring(i, 4);
                        i = i + 4;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;


                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }
                    else if (newstring.Substring(i, 8) == "11111110")
                    {
                        i = i + 8;

                        string checkstring = "1110" + newstring.Substring(i, 4);
                        i = i + 4;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;


                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }


                    else if (newstring.Substring(i, 8) == "11111111")
                    {
                        i = i + 8;

                        // Four-byte UTF-8 rebuilt from 3 + 6 + 6 + 6 payload bits.
                        string checkstring = "11110" + newstring.Substring(i, 3);
                        i = i + 3;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;



                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(24, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }


                }


            } while (i < newstring.Length && i < max_kk);



            // The collected bytes are decoded as UTF-8 in one step.
            string output_string2 = Encoding.UTF8.GetString(t2.ToArray());


            return output_string2;


        }




        /// <summary>
        /// Decodes drug-name text with alpha_dictionary_3 for "10"-prefixed codes and
        /// han_frq_dictionary_drug_name for "0"-prefixed codes. DALLEVIA_decode_numdata uses the
        /// same han_frq table but alpha_dictionary_4 and the opposite prefixes. input_data is left
        /// holding the inflated bytes.
        /// </summary>
        public string DALLEVIA_decode_main_drugname(List<byte> input_data)
        {
            alpha_dictionary_3 di = new alpha_dictionary_3();
            di.dictionary_setup();

            han_frq_dictionary_drug_name hf = new han_frq_dictionary_drug_name();
            hf.dictionary_setup();


            // The compressed bytes are copied before the list is emptied and reused for the
            // inflated output.
            byte[] numArray = input_data.ToArray();
            input_data.Clear();
            MemoryStream memoryStream = new MemoryStream(numArray, true);
            MemoryStream memoryStream1 = new MemoryStream();


            // Raw DEFLATE stream; disposing it also disposes the source MemoryStream.
            using (DeflateStream deflateStreams = new DeflateStream(memoryStream, CompressionMode.Decompress))
            { 
                deflateStreams.CopyTo(memoryStream1);
                byte[] numArray1 = memoryStream1.ToArray();
                foreach (byte num1 in numArray1)
                    input_data.Add(num1);
            }


            //decode ===========
            List<byte> t2 = new List<byte>();


            byte tt = 0x00;
            int n1 = 0;
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Clear(); 
            string newstring_n1 = "";

            do
            {
                // Index 0 is read before the count test, so an empty inflated result throws.
                tt = input_data[n1++];

                newstring_n1 = Convert.ToString(tt, 2).PadLeft(8, '0');

                stringBuilder.Append(newstring_n1);
            }

            while (n1 < input_data.Count);


            string newstring = stringBuilder.ToString();


            int i = 0;

            int max_kk = 0;

            // max_kk ends up at the start of the trailing run of equal bits, or 0 if the whole
            // string is one run.
            for (int k = newstring.Length - 1 ; k > 0; k--)
            { 
                     string newstring_1 = newstring.Substring(k - 1, 1);

                     string newstring_1_and = newstring.Substring(k, 1);

                    if (newstring_1 != newstring_1_and)
                        {
                          max_kk = k;
                          break;
                        }


            };


            //=== data bit string =====

            string comma_bits = "00101100"; // 8bit
            string semicolon_bits = "00111011"; // 8bit


            // Drug-name mapping: "0" selects the han_frq drug-name table and "10" the alpha table.
            string check_flag_2 = "0";
            string check_flag_3 = "10";
            string check_flag_4 = "110";


            int lencheck_flag_3 = check_flag_3.Length;
            int lencheck_flag_2 = check_flag_2.Length;


            do
            {
                // Only two bits are checked; the symbol reads below rely on max_kk to keep i away
                // from the end.
                if (i + 1 < newstring.Length)
                {
                    if (newstring.Substring(i, lencheck_flag_3) == check_flag_3)
                    {


                        i = i + lencheck_flag_3;

                        string output_string_x = "";

                        int big_2 = di.huff_kdcode.Length;

                        // Table order decides which code matches first at i.
                        for (int t = 0; t < big_2; t++)
                        {
                            string newstring_4 = "";

                            int newstring_5 = 0;

                            newstring_5 = di.huff_kdcode[t].Length;

                            if (i + newstring_5 <= newstring.Length)
                            {
                                newstring_4 = newstring.Substring(i, newstring_5);

                                if (newstring_4 == di.huff_kdcode[t])
                                {

                                    output_string_x = di.dic_kdcode[t];


                                    int newstring_3 = output_string_x.Length;
                                    // Each 8-character slice of dic_kdcode becomes one byte.
                                    for (int j = 0; j < newstring_3; j += 8)
                                    {
                                        byte newbyte = (byte)Convert.ToInt16(output_string_x.Substring(j, 8), 2);
                                        t2.Add(newbyte);
                                    }

                                    i += di.huff_kdcode[t].Length;


                                    break;


                                }


                            }


                        }


                    }



                    else if (newstring.Substring(i, lencheck_flag_2) == check_flag_2)
                    {



                        i = i + lencheck_flag_2;

                        string output_string = "";


                        // han_frq_dic_BL_beta_drugname supplies the codes and
                        // han_frq_dic_utf8_drugname the output bits at the same index.
                        int big_1 = hf.han_frq_dic_BL_beta_drugname.Length;

                        for (int t = 0; t < big_1; t++)


                        {
                            string newstring_1 = hf.han_frq_dic_BL_beta_drugname[t];

                            if (i + newstring_1.Length <= newstring.Length)
                            {
                                string newstring_4 = newstring.Substring(i, newstring_1.Length);
                                if (newstring_4 == newstring_1)
                                {
                                    output_string = hf.han_frq_dic_utf8_drugname[t];
                                    i = i + newstring_1.Length;



                                    int newstring_3 = output_string.Length;
                                    for (int j = 0; j < newstring_3; j += 8)
                                    {

                                        int newbyte = Convert.ToInt32(output_string.Substring(j, 8), 2);
                                        t2.Add((byte)newbyte);
                                    }
                                    output_string = "";
                                    break;
                                }
                            }
                        }


                    }
                    else if (newstring.Substring(i, 3) == check_flag_4)
                    {
                        i = i + 3;

                        // Literal byte 0 to 127 from 7 payload bits.
                        string output_esp = "0" + newstring.Substring(i, 7);
                        i = i + 7;
                        t2.Add((byte)Convert.ToInt16(output_esp, 2));
                    }


                    else if (newstring.Substring(i, 4) == "1110")
                    {
                        i = i + 4;

                        tt = (byte)Convert.ToInt32(semicolon_bits, 2);
                        t2.Add(tt);


                    }
                    else if (newstring.Substring(i, 5) == "11110")
                    {
                        i = i + 5;

                        tt = (byte)Convert.ToInt32(comma_bits, 2);
                        t2.Add(tt);


                    }
                    else if (newstring.Substring(i, 6) == "111110")
                    {
                        i = i + 6;

                        // Payload "00011" and "101001" gives 0xC3 0xA9, the UTF-8 form of U+00E9.
                        string checkstring = "110" + newstring.Substring(i, 5);
                        i = i + 5;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;

                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        checkstring = "";
                    }




                    else if (newstring.Substring(i, 7) == "1111110")
                    {
                        i = i + 7;

                        // Three-byte UTF-8 from 16 payload bits.
                        string checkstring = "1110" + newstring.Substring(i, 4);
                        i = i + 4;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;


                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }
                    else if (newstring.Substring(i, 8) == "11111110")
                    {
                        i = i + 8;

                        // Same three-byte layout as the "1111110" branch.
                        string checkstring = "1110" + newstring.Substring(i, 4);
                        i = i + 4;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;


                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }


                    else if (newstring.Substring(i, 8) == "11111111")
                    {
                        i = i + 8;

                        // Four-byte UTF-8 from 21 payload bits.
                        string checkstring = "11110" + newstring.Substring(i, 3);
                        i = i + 3;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;



                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(24, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }


                }


            } while (i < newstring.Length && i < max_kk);




            // Decodes the collected bytes as UTF-8.
            string output_string2 = Encoding.UTF8.GetString(t2.ToArray());


                        return output_string2;


        }




        /// <summary>
        /// Decodes general text with alpha_dictionary_3 and han_frq_dictionary_3_part_full. As in
        /// DALLEVIA_decode_numdata, a single "0" selects the alpha table and "10" the han_frq
        /// table. Here the tests use the literal lengths 1, 2 and 3 instead of the flag strings'
        /// lengths.
        /// </summary>
        public string DALLEVIA_decode_main(List<byte> input_data)
        {
            alpha_dictionary_3 di = new alpha_dictionary_3();
            di.dictionary_setup();

            // han_frq_dic_BL_beta supplies the codes and han_frq_dic_utf8 the output bits at the
            // same index.
            han_frq_dictionary_3_part_full hf = new han_frq_dictionary_3_part_full();
            hf.dictionary_setup();


            // The compressed bytes are copied before the list is cleared and refilled with the
            // inflated data.
            byte[] numArray = input_data.ToArray();
            input_data.Clear();
            MemoryStream memoryStream = new MemoryStream(numArray, true);
            MemoryStream memoryStream1 = new MemoryStream();


            // Raw DEFLATE input; malformed data throws InvalidDataException during CopyTo.
            using (DeflateStream deflateStreams = new DeflateStream(memoryStream, CompressionMode.Decompress))
            {
                deflateStreams.CopyTo(memoryStream1);
                byte[] numArray1 = memoryStream1.ToArray();
                foreach (byte num1 in numArray1)
                    input_data.Add(num1);
            }


            //decode ===========
            List<byte> t2 = new List<byte>();


            byte tt = 0x00;
            int n1 = 0;
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Clear();
            string newstring_n1 = "";

            do
            {
                // An empty inflated result throws on this first read.
                tt = input_data[n1++];

                newstring_n1 = Convert.ToString(tt, 2).PadLeft(8, '0');

                stringBuilder.Append(newstring_n1);
            }

            while (n1 < input_data.Count);


            string newstring = stringBuilder.ToString();

            
            int i = 0;

            int max_kk = 0;

            // Same scan for the start of the trailing run of identical bits, which becomes the
            // stop point max_kk.
            for (int k = newstring.Length - 1 ; k > 0; k--)
            { 
                     string newstring_1 = newstring.Substring(k - 1, 1);

                     string newstring_1_and = newstring.Substring(k, 1);

                    if (newstring_1 != newstring_1_and)
                        {
                          max_kk = k;
                          break;
                        }


            };


            //=== data bit string =====

            string comma_bits = "00101100"; // 8bit
            string semicolon_bits = "00111011"; // 8bit


            // check_flag_2 is the alpha flag and check_flag_3 the han_frq flag in this method, the
            // opposite of how the usage methods use the same names.
            string check_flag_2 = "0";
            string check_flag_3 = "10";
            string check_flag_4 = "110";




            do
            {
                // Two bits are guaranteed at i; longer reads throw if the stream ends inside a
                // symbol.
                if (i + 1 < newstring.Length)
                {
                    // The length 1 must equal check_flag_2's length; if the flag changed without
                    // this count, the compared strings would differ in length and never match.
                    if (newstring.Substring(i, 1) == check_flag_2)
                    {


                        i = i + 1;

                        string output_string_x = "";

                        int big_2 = di.huff_kdcode.Length;

                        // First matching alpha code in array order wins.
                        for (int t = 0; t < big_2; t++)
                        {
                            string newstring_4 = "";

                            int newstring_5 = 0;

                            newstring_5 = di.huff_kdcode[t].Length;

                            if (i + newstring_5 <= newstring.Length)
                            {
                                newstring_4 = newstring.Substring(i, newstring_5);

                                if (newstring_4 == di.huff_kdcode[t])
                                {

                                    output_string_x = di.dic_kdcode[t];


                                    int newstring_3 = output_string_x.Length;
                                    for (int j = 0; j < newstring_3; j += 8)
                                    {
                                        byte newbyte = (byte)Convert.ToInt16(output_string_x.Substring(j, 8), 2);
                                        t2.Add(newbyte);
                                    }

                                    // Advances past the matched code; the break stops further
                                    // comparisons at the new position.
                                    i += di.huff_kdcode[t].Length;


                                    break;


                                }


                            }


                        }



                    }



                    else if (newstring.Substring(i, 2) == check_flag_3)
                    {



                        // Two bits are consumed for the "10" flag; this 2 and the one in the test
                        // above must match check_flag_3's length.
                        i = i + 2;

                        string output_string = "";


                        int big_1 = hf.han_frq_dic_BL_beta.Length;

                        // First-match search over han_frq_dic_BL_beta.
                        for (int t = 0; t < big_1; t++)


                        { 
                            string newstring_1 = hf.han_frq_dic_BL_beta[t];

                            if (i + newstring_1.Length <= newstring.Length)
                            {
                                string newstring_4 = newstring.Substring(i, newstring_1.Length);
                                if (newstring_4 == newstring_1)
                                {
                                    output_string = hf.han_frq_dic_utf8[t];
                                    i = i + newstring_1.Length;



                                    int newstring_3 = output_string.Length;
                                    for (int j = 0; j < newstring_3; j += 8)
                                    {

                                        int newbyte = Convert.ToInt32(output_string.Substring(j, 8), 2);
                                        t2.Add((byte)newbyte);
                                    }
                                    output_string = "";
                                    break;
                                }
                            }
                        }


                    }
                    else if (newstring.Substring(i, 3) == check_flag_4)
                    {
                        // The 3 must match check_flag_4's length.
                        i = i + 3;

                        // Literal byte 0 to 127 from the next 7 bits.
                        string output_esp = "0" + newstring.Substring(i, 7);
                        i = i + 7;
                        t2.Add((byte)Convert.ToInt16(output_esp, 2));
                    }


                    else if (newstring.Substring(i, 4) == "1110")
                    {
                        i = i + 4;

                        tt = (byte)Convert.ToInt32(semicolon_bits, 2);
                        t2.Add(tt);


                    }
                    else if (newstring.Substring(i, 5) == "11110")
                    {
                        i = i + 5;

                        tt = (byte)Convert.ToInt32(comma_bits, 2);
                        t2.Add(tt);


                    }
                    else if (newstring.Substring(i, 6) == "111110")
                    {
                        i = i + 6;

                        // Two-byte UTF-8 rebuilt from 5 + 6 payload bits.
                        string checkstring = "110" + newstring.Substring(i, 5);
                        i = i + 5;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;

                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        checkstring = "";
                    }




                    else if (newstring.Substring(i, 7) == "1111110")
                    {
                        i = i + 7;

                        // Three-byte UTF-8 rebuilt from 4 + 6 + 6 payload bits.
                        string checkstring = "1110" + newstring.Substring(i, 4);
                        i = i + 4;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;


                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }
                    else if (newstring.Substring(i, 8) == "11111110")
                    {
                        i = i + 8;

                        // Same three-byte layout as the previous branch.
                        string checkstring = "1110" + newstring.Substring(i, 4);
                        i = i + 4;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;


                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }


                    else if (newstring.Substring(i, 8) == "11111111")
                    {
                        i = i + 8;

                        // Four-byte UTF-8 rebuilt from 3 + 6 + 6 + 6 payload bits.
                        string checkstring = "11110" + newstring.Substring(i, 3);
                        i = i + 3;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;
                        checkstring = checkstring + "10" + newstring.Substring(i, 6);
                        i = i + 6;



                        tt = (byte)Convert.ToInt32(checkstring.Substring(0, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(8, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(16, 8), 2);
                        t2.Add(tt);

                        tt = (byte)Convert.ToInt32(checkstring.Substring(24, 8), 2);
                        t2.Add(tt);




                        checkstring = "";
                    }


                }


            } while (i < newstring.Length && i < max_kk);




            // The collected bytes are decoded as one UTF-8 string, with U+FFFD for invalid
            // sequences.
            string output_string2 = Encoding.UTF8.GetString(t2.ToArray());


                        return output_string2;


        }



    }



}
