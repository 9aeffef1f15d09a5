/*
 * Unpacks a byte payload made of a 12-byte header and six blocks, undoes the password XOR on each
 * block, expands the result to text and splits it into fields, then returns five strings. Blocks
 * one to five each start with a length byte; block six runs to the end. Blocks one, two and four
 * expand through num_decompressor, blocks three and six through Decompression_QR2x, and block five
 * is inflated directly. Text counts only when it ends in '@', and that marker is stripped before
 * parsing. Every field also ends up in one combined string joined by '^' and '&#'.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Linq;
namespace GARLELOR
{
    public class QR2x_BRISARIO_Decoder_Core
    {
        public string ori_msg { get; set; }
        public string match_flag { get; set; }

        /// <summary>
        /// A normal return gives five entries: block one's text, the block two and three fields,
        /// the block four fields, the per-drug records, and the combined string. A failure in block
        /// five replaces the last two entries with "invalid_data" and
        /// "full_decoded_data_not_available". Exceptions outside the two try blocks, such as those
        /// from a list that is too short or a missing ';', reach the caller.
        /// </summary>
        public List<string> QR2x_Decoder(List<byte> FinalResult, string pw1, string pw2, string pw3, string pw4)
        {
            // Each demo_data starts as the literal "invalid_data" and is added unchanged when its
            // block fails the '@' check, so a failed section shows up as that marker.
            string demo_data_1 = "invalid_data";
            string demo_data_2 = "invalid_data";
            string demo_data_3 = "invalid_data";
            string demo_data_4 = "invalid_data";

            string pickup_number_d1 = "";

            // These fields stay "" for any section that fails its check, and they still go into
            // the combined string as empty fields.
            string ttb_d1_1_decode = "";
            string ttb_d1_2_decode = "";
            string ttb_d1_3_decode = "";
            string ttb_d1_4_decode = "";
            string ttb_d1_5_decode = "";
            string ttb_d1_6_decode = "";
            string ttb_d1_7_decode = "";
            string ttb_d1_8_decode = "";
            string ttb_d1_9_decode = "";
            string ttb_d1_10_decode = "";
            string ttb_d1_11_decode = "";

            string err_tbi_l_d3 = "";
            string err_tbi_w_d3 = "";
            string err_tbi_h_d3 = "";
            string err_tbi_g_d3 = "";
            string err_tbi_c_d3 = "";

            // num_of_drugs comes from the head of block five. num_of_drugs_compared is set later
            // from info_4 and drives both per-drug loops; it stays 0 if block six fails, so no
            // drug records are written.
            int num_of_drugs = 0;
            int num_of_drugs_compared = 0;
            List<string> real_return = new List<string>();

            //% Unpack all the blocks
            int pointer = 0;
            // A ';' ends every variable-length field in all blocks.
            string sep = ";";

            // The first 12 bytes are decoded with Encoding.Default: characters 0–9 become
            // seeker_check and 10–11 become shrin. The Substring offsets reuse pointer as a
            // character index, which holds when each byte decodes to one character. With fewer
            // than 12 bytes, GetRange throws.
            string seeker_whole = System.Text.Encoding.Default.GetString(FinalResult.GetRange(pointer, 12).ToArray());
            string seeker_check = seeker_whole.Substring(pointer, 10);
            pointer = pointer + 10;
            string shrin = seeker_whole.Substring(pointer, 2);
            pointer = pointer + 2;


            //data 1
            byte num_of_step_1 = FinalResult[pointer];
            pointer++;
            // The length byte is unsigned, so each of blocks one to five holds 0–255 bytes,
            // including its trailing pad byte. Example: if the byte at offset 12 is 5, block one
            // covers offsets 13–17 and the next length byte is at 18.
            byte[] raw_bytes_d1 = FinalResult.GetRange(pointer, num_of_step_1).ToArray();
            pointer = pointer + num_of_step_1;

            //data 2
            byte num_of_step_2 = FinalResult[pointer];
            pointer++;
            byte[] raw_bytes_d2 = FinalResult.GetRange(pointer, num_of_step_2).ToArray();
            pointer = pointer + num_of_step_2;

            //data 3
            byte num_of_step_3 = FinalResult[pointer];
            pointer++;
            byte[] raw_bytes_d3 = FinalResult.GetRange(pointer, num_of_step_3).ToArray();
            pointer = pointer + num_of_step_3;

            //data 4
            byte num_of_step_4 = FinalResult[pointer];
            pointer++;
            byte[] raw_bytes_d4 = FinalResult.GetRange(pointer, num_of_step_4).ToArray();
            pointer = pointer + num_of_step_4;

            //data 5
            byte num_of_step_5 = FinalResult[pointer];
            pointer++;
            byte[] raw_bytes_d5 = FinalResult.GetRange(pointer, num_of_step_5).ToArray();
            pointer = pointer + num_of_step_5;


            int rest = FinalResult.Count;
            // Block six has no length byte; it takes every byte left after block five.
            byte[] raw_bytes_d6 = FinalResult.GetRange(pointer, rest - pointer).ToArray();

            //data 1
            num_decompressor decompressor_for_d1 = new num_decompressor();
            // The last byte of each block is the pad-bit count that BLED_ENCODER appends (0
            // there). It is passed to Decode separately and is not part of the data. An empty
            // block makes Last throw.
            byte num_of_pad_bit_d1 = raw_bytes_d1.Last();

            byte[] deCompressed_raw_bytes_d1 = new byte[raw_bytes_d1.Length - 1];
            // The copy keeps every byte except the trailing pad byte.
            for (int i = 0; i < raw_bytes_d1.Length - 1; i++)
            {
                deCompressed_raw_bytes_d1[i] = raw_bytes_d1[i];
            }
            // Example: a 6-byte block and a 4-character pw1 give 6*8*4*8 = 1536. Each later block
            // recomputes the value the same way with its own password.
            int p_length_enc_d1 = raw_bytes_d1.Length * 8 * pw1.Length * 8;
            // Decode XORs each byte with the SHA-256 of the password, repeated every 32 bytes, and
            // with its index divided by 32. This reverses BLED_ENCODER's transform because XOR is
            // its own inverse, and the output is the same length as the input.
            byte[] D_deCompressed_bytes_d1 = BLED_DECODER.Decode(deCompressed_raw_bytes_d1, pw1, p_length_enc_d1, 0, num_of_pad_bit_d1);

            // A final '@' marks a good decode. An empty string makes Substring(-1, 1) throw, and
            // that exception is not caught here.
            string decode_tbi_d1 = decompressor_for_d1.num_decompress(D_deCompressed_bytes_d1);
            string check_pickup_number_d1 = decode_tbi_d1.Substring(decode_tbi_d1.Length - 1, 1);
            if (check_pickup_number_d1 == "@")
            {
                decode_tbi_d1 = decode_tbi_d1.Substring(0, decode_tbi_d1.Length - 1);
                // The stripped text is also kept for the combined string, where it stays "" if
                // this block fails.
                pickup_number_d1 = decode_tbi_d1;
                demo_data_1 = "";
                demo_data_1 = decode_tbi_d1;
                real_return.Add(demo_data_1);
            }
            else
            {
                real_return.Add(demo_data_1);
            }



            //deal with section 2
            num_of_pad_bit_d1 = raw_bytes_d2.Last();
            // Block two goes through the same strip-and-decode steps with pw2. num_of_pad_bit_d1
            // and p_length_enc_d1 are reused for every block.
            byte[] deCompressed_raw_bytes_d2 = new byte[raw_bytes_d2.Length - 1];
            for (int i = 0; i < raw_bytes_d2.Length - 1; i++)
            {
                deCompressed_raw_bytes_d2[i] = raw_bytes_d2[i];
            }
            p_length_enc_d1 = raw_bytes_d2.Length * 8 * pw2.Length * 8;

            // These two cursors are shared by all later blocks and reset before each block is
            // parsed.
            int start_p_of_section_2 = 0;
            int end_p_of_section_2 = 0;
            byte[] D_deCompressed_bytes_d2 = BLED_DECODER.Decode(deCompressed_raw_bytes_d2, pw2, p_length_enc_d1, 0, num_of_pad_bit_d1);
            string decode_tbi_d2 = decompressor_for_d1.num_decompress(D_deCompressed_bytes_d2);
            check_pickup_number_d1 = decode_tbi_d2.Substring(decode_tbi_d2.Length - 1, 1);
            if (check_pickup_number_d1 == "@")
            {
                decode_tbi_d2 = decode_tbi_d2.Substring(0, decode_tbi_d2.Length - 1);
                // Block two mixes fixed-width fields with ';'-ended ones: 11 characters, then 10,
                // then text up to the next ';'. Example: with that ';' at 25, ttb_d1_4 is
                // characters 21–24, ttb_d1_5 is character 26, ttb_d1_6 is characters 27–32, and
                // the cursor moves to 33.
                ttb_d1_1_decode = decode_tbi_d2.Substring(start_p_of_section_2, 11);
                start_p_of_section_2 = start_p_of_section_2 + 11;

                ttb_d1_2_decode = decode_tbi_d2.Substring(start_p_of_section_2, 10);
                start_p_of_section_2 = start_p_of_section_2 + 10;

                end_p_of_section_2 = decode_tbi_d2.IndexOf(sep, start_p_of_section_2);
                // If no ';' follows, IndexOf returns -1, the length turns negative and Substring
                // throws without being caught.
                ttb_d1_4_decode = decode_tbi_d2.Substring(start_p_of_section_2, end_p_of_section_2 - start_p_of_section_2);
                start_p_of_section_2 = end_p_of_section_2 + 1;

                ttb_d1_5_decode = decode_tbi_d2.Substring(start_p_of_section_2, 1);
                start_p_of_section_2 = start_p_of_section_2 + 1;

                ttb_d1_6_decode = decode_tbi_d2.Substring(start_p_of_section_2, 6);
                start_p_of_section_2 = start_p_of_section_2 + 6;

                end_p_of_section_2 = decode_tbi_d2.IndexOf(sep, start_p_of_section_2);
                ttb_d1_7_decode = decode_tbi_d2.Substring(start_p_of_section_2, end_p_of_section_2 - start_p_of_section_2);
                start_p_of_section_2 = end_p_of_section_2 + 1;

                // Eight characters go to ttb_d1_8 and ten to ttb_d1_10. ttb_d1_3, ttb_d1_9 and
                // ttb_d1_11 come from block three.
                ttb_d1_8_decode = decode_tbi_d2.Substring(start_p_of_section_2, 8);
                start_p_of_section_2 = start_p_of_section_2 + 8;

                ttb_d1_10_decode = decode_tbi_d2.Substring(start_p_of_section_2, 10);
                start_p_of_section_2 = start_p_of_section_2 + 10;

                // Block three is decoded only when block two passed its '@' check, and it uses
                // pw2, not pw3. When block two fails, its three fields stay "".
                num_of_pad_bit_d1 = raw_bytes_d3.Last();
                byte[] deCompressed_raw_bytes_d3 = new byte[raw_bytes_d3.Length - 1];
                for (int i = 0; i < raw_bytes_d3.Length - 1; i++)
                {
                    deCompressed_raw_bytes_d3[i] = raw_bytes_d3[i];
                }
                p_length_enc_d1 = raw_bytes_d3.Length * 8 * pw2.Length * 8;
                byte[] D_deCompressed_bytes_d3 = BLED_DECODER.Decode(deCompressed_raw_bytes_d3, pw2, p_length_enc_d1, 0, num_of_pad_bit_d1);

                List<byte> raw_bytes_d3_list = new List<byte>();
                foreach (byte db in D_deCompressed_bytes_d3)
                {
                    raw_bytes_d3_list.Add(db);
                }
                // DeCompress_by_ver inflates and decodes the bytes, and the result then goes
                // through the same '@' check.
                string decode_tbi_d3 = Decompression_QR2x.DeCompress_by_ver(raw_bytes_d3_list);
                check_pickup_number_d1 = decode_tbi_d3.Substring(decode_tbi_d3.Length - 1, 1);
                if (check_pickup_number_d1 == "@")
                {
                    decode_tbi_d3 = decode_tbi_d3.Substring(0, decode_tbi_d3.Length - 1);
                    start_p_of_section_2 = 0;
                    // Three ';'-separated fields. Only the third may run to the end of the string
                    // (IndexOf -1 becomes Length); the first two need a ';'.
                    end_p_of_section_2 = decode_tbi_d3.IndexOf(sep, start_p_of_section_2);
                    ttb_d1_3_decode = decode_tbi_d3.Substring(start_p_of_section_2, end_p_of_section_2 - start_p_of_section_2);
                    start_p_of_section_2 = end_p_of_section_2 + 1;

                    end_p_of_section_2 = decode_tbi_d3.IndexOf(sep, start_p_of_section_2);
                    ttb_d1_9_decode = decode_tbi_d3.Substring(start_p_of_section_2, end_p_of_section_2 - start_p_of_section_2);
                    start_p_of_section_2 = end_p_of_section_2 + 1;

                    end_p_of_section_2 = decode_tbi_d3.IndexOf(sep, start_p_of_section_2);
                    if (end_p_of_section_2 == -1)
                    {
                        end_p_of_section_2 = decode_tbi_d3.Length;
                    }
                    ttb_d1_11_decode = decode_tbi_d3.Substring(start_p_of_section_2, end_p_of_section_2 - start_p_of_section_2);

                    // Fields 1 to 10 are listed in number order, each followed by '^', so the two
                    // from block three land in third and ninth place. ttb_d1_11 appears only in
                    // the combined string. The result keeps its trailing '^'.
                    demo_data_2 = "";
                    demo_data_2 = demo_data_2 + ttb_d1_1_decode + "^";
                    demo_data_2 = demo_data_2 + ttb_d1_2_decode + "^";
                    demo_data_2 = demo_data_2 + ttb_d1_3_decode + "^";
                    demo_data_2 = demo_data_2 + ttb_d1_4_decode + "^";
                    demo_data_2 = demo_data_2 + ttb_d1_5_decode + "^";
                    demo_data_2 = demo_data_2 + ttb_d1_6_decode + "^";
                    demo_data_2 = demo_data_2 + ttb_d1_7_decode + "^";
                    demo_data_2 = demo_data_2 + ttb_d1_8_decode + "^";
                    demo_data_2 = demo_data_2 + ttb_d1_9_decode + "^";
                    demo_data_2 = demo_data_2 + ttb_d1_10_decode + "^";
                    real_return.Add(demo_data_2);
                }
                else
                {
                    // Block two passed but block three did not: the marker is added, yet the block
                    // two fields are already filled and still reach the combined string.
                    real_return.Add(demo_data_2);
                }
            }
            else
            {
                real_return.Add(demo_data_2);
            }

            start_p_of_section_2 = 0;
            end_p_of_section_2 = 0;

            //deal with section 3
            num_of_pad_bit_d1 = raw_bytes_d4.Last();
            // Block four is decoded with pw3 and expanded by num_decompressor.
            byte[] deCompressed_raw_bytes_d4 = new byte[raw_bytes_d4.Length - 1];
            for (int i = 0; i < raw_bytes_d4.Length - 1; i++)
            {
                deCompressed_raw_bytes_d4[i] = raw_bytes_d4[i];
            }
            p_length_enc_d1 = raw_bytes_d4.Length * 8 * pw3.Length * 8;
            byte[] D_deCompressed_bytes_d4 = BLED_DECODER.Decode(deCompressed_raw_bytes_d4, pw3, p_length_enc_d1, 0, num_of_pad_bit_d1);

            string decode_tbi_d4 = decompressor_for_d1.num_decompress(D_deCompressed_bytes_d4);
            check_pickup_number_d1 = decode_tbi_d4.Substring(decode_tbi_d4.Length - 1, 1);

            if (check_pickup_number_d1 == "@")
            {
                decode_tbi_d4 = decode_tbi_d4.Substring(0, decode_tbi_d4.Length - 1);
                start_p_of_section_2 = 0;
                end_p_of_section_2 = 0;

                // Each of the five fields must end in ';'. There is no end-of-string fallback as
                // in block three, so a missing ';' throws.
                end_p_of_section_2 = decode_tbi_d4.IndexOf(sep, start_p_of_section_2);
                err_tbi_l_d3 = decode_tbi_d4.Substring(start_p_of_section_2, end_p_of_section_2 - start_p_of_section_2);
                start_p_of_section_2 = end_p_of_section_2 + 1;

                end_p_of_section_2 = decode_tbi_d4.IndexOf(sep, start_p_of_section_2);
                err_tbi_w_d3 = decode_tbi_d4.Substring(start_p_of_section_2, end_p_of_section_2 - start_p_of_section_2);
                start_p_of_section_2 = end_p_of_section_2 + 1;

                end_p_of_section_2 = decode_tbi_d4.IndexOf(sep, start_p_of_section_2);
                err_tbi_h_d3 = decode_tbi_d4.Substring(start_p_of_section_2, end_p_of_section_2 - start_p_of_section_2);
                start_p_of_section_2 = end_p_of_section_2 + 1;

                end_p_of_section_2 = decode_tbi_d4.IndexOf(sep, start_p_of_section_2);
                err_tbi_g_d3 = decode_tbi_d4.Substring(start_p_of_section_2, end_p_of_section_2 - start_p_of_section_2);
                start_p_of_section_2 = end_p_of_section_2 + 1;

                end_p_of_section_2 = decode_tbi_d4.IndexOf(sep, start_p_of_section_2);
                err_tbi_c_d3 = decode_tbi_d4.Substring(start_p_of_section_2, end_p_of_section_2 - start_p_of_section_2);
                start_p_of_section_2 = end_p_of_section_2 + 1;

                demo_data_3 = "";
                demo_data_3 = demo_data_3 + err_tbi_l_d3 + "^";
                demo_data_3 = demo_data_3 + err_tbi_w_d3 + "^";
                demo_data_3 = demo_data_3 + err_tbi_h_d3 + "^";
                demo_data_3 = demo_data_3 + err_tbi_g_d3 + "^";
                // The last field ends with "&#" rather than '^', giving "l^w^h^g^c&#".
                demo_data_3 = demo_data_3 + err_tbi_c_d3 + "&#";
                real_return.Add(demo_data_3);
            }
            else
            {
                // This literal is the same as the initial value of demo_data_3.
                real_return.Add("invalid_data");
            }

            start_p_of_section_2 = 0;
            end_p_of_section_2 = 0;

            // info_1 to info_9 hold per-drug columns from block five; info_11 and info_13 hold
            // names from block six.
            string D_deCompressed_bytes_d5_decode = "";
            List<string> info_1 = new List<string>();
            List<string> info_2 = new List<string>();
            List<string> info_3 = new List<string>();
            List<string> info_4 = new List<string>();
            List<string> info_5 = new List<string>();
            List<string> info_6 = new List<string>();
            List<string> info_7 = new List<string>();
            List<string> info_8 = new List<string>();
            List<string> info_9 = new List<string>();
            List<string> info_11 = new List<string>();
            List<string> info_13 = new List<string>();

            //raw_bytes_d5
            num_of_pad_bit_d1 = raw_bytes_d5.Last();
            // Block five is decoded with pw4.
            byte[] deCompressed_raw_bytes_d5 = new byte[raw_bytes_d5.Length - 1];
            for (int i = 0; i < raw_bytes_d5.Length - 1; i++)
            {
                deCompressed_raw_bytes_d5[i] = raw_bytes_d5[i];
            }
            p_length_enc_d1 = raw_bytes_d5.Length * 8 * pw4.Length * 8;
            byte[] D_deCompressed_bytes_d5 = BLED_DECODER.Decode(deCompressed_raw_bytes_d5, pw4, p_length_enc_d1, 0, num_of_pad_bit_d1);

            // Block five is raw Deflate, inflated here directly rather than through
            // Decompression_QR2x and decoded with Encoding.Default.
            MemoryStream msi_demo_d5 = new MemoryStream(D_deCompressed_bytes_d5, true);
            MemoryStream mso_demo_d5 = new MemoryStream();
            try
            {
                using (DeflateStream def_demo_d5 = new DeflateStream(msi_demo_d5, CompressionMode.Decompress))
                {
                    def_demo_d5.CopyTo(mso_demo_d5);
                    byte[] decomp_demo_d5 = mso_demo_d5.ToArray();
                    D_deCompressed_bytes_d5_decode = System.Text.Encoding.Default.GetString(decomp_demo_d5);
                }
            }
            catch
            {
                // Data that cannot be inflated ends the method early, and the list then holds five
                // entries.
                real_return.Add("invalid_data");
                real_return.Add("full_decoded_data_not_available");
                return real_return;
            }
            // An empty inflated text makes Substring throw outside the try block.
            string check_pickup_number_d5 = D_deCompressed_bytes_d5_decode.Substring(D_deCompressed_bytes_d5_decode.Length - 1, 1);


            if (check_pickup_number_d5 == "@")
            {
                D_deCompressed_bytes_d5_decode = D_deCompressed_bytes_d5_decode.Substring(0, D_deCompressed_bytes_d5_decode.Length - 1);
                start_p_of_section_2 = 0;
                end_p_of_section_2 = 0;

                // Layout: the drug count up to ';'; three runs of one character per drug (info_1
                // to info_3); four groups of count ';'-ended values (info_4 to info_7); then up to
                // count values for info_8 and, when seeker_check is "WithPharmP", for info_9.
                end_p_of_section_2 = D_deCompressed_bytes_d5_decode.IndexOf(sep, start_p_of_section_2);
                try
                {
                    string true_num_of_drug = D_deCompressed_bytes_d5_decode.Substring(start_p_of_section_2, end_p_of_section_2 - start_p_of_section_2);
                    // A count that is not a number throws FormatException, which the catch below
                    // turns into the two markers.
                    num_of_drugs = Convert.ToInt32(true_num_of_drug);
                    start_p_of_section_2 = end_p_of_section_2 + 1;
                    // Example: "2;ABCDEF…" gives info_1 = A,B, info_2 = C,D and info_3 = E,F, and
                    // the cursor moves past F.
                    string temp_para_1 = D_deCompressed_bytes_d5_decode.Substring(start_p_of_section_2, num_of_drugs);
                    start_p_of_section_2 = start_p_of_section_2 + num_of_drugs;
                    for (int i = 0; i < num_of_drugs; i++)
                    {
                        string true_para_1 = temp_para_1[i].ToString();
                        info_1.Add(true_para_1);
                    }
                    string temp_para_2 = D_deCompressed_bytes_d5_decode.Substring(start_p_of_section_2, num_of_drugs);
                    start_p_of_section_2 = start_p_of_section_2 + num_of_drugs;
                    for (int i = 0; i < num_of_drugs; i++)
                    {
                        string true_para_2 = temp_para_2[i].ToString();
                        info_2.Add(true_para_2);
                    }

                    string temp_para_3 = D_deCompressed_bytes_d5_decode.Substring(start_p_of_section_2, num_of_drugs);
                    start_p_of_section_2 = start_p_of_section_2 + num_of_drugs;
                    for (int i = 0; i < num_of_drugs; i++)
                    {
                        string true_para_3 = temp_para_3[i].ToString();
                        info_3.Add(true_para_3);
                    }

                    // A do-while runs at least once, so a count of 0 still takes one field into
                    // each of info_4 to info_7. A missing ';' gives a negative length, which is
                    // caught.
                    int pickup_number = 0;
                    pickup_number = 0;
                    do
                    {
                        end_p_of_section_2 = D_deCompressed_bytes_d5_decode.IndexOf(sep, start_p_of_section_2);
                        info_4.Add(D_deCompressed_bytes_d5_decode.Substring(start_p_of_section_2, end_p_of_section_2 - start_p_of_section_2));
                        start_p_of_section_2 = end_p_of_section_2 + 1;
                        pickup_number++;
                    }
                    while (pickup_number < num_of_drugs);

                    pickup_number = 0;
                    do
                    {
                        end_p_of_section_2 = D_deCompressed_bytes_d5_decode.IndexOf(sep, start_p_of_section_2);
                        info_5.Add(D_deCompressed_bytes_d5_decode.Substring(start_p_of_section_2, end_p_of_section_2 - start_p_of_section_2));
                        start_p_of_section_2 = end_p_of_section_2 + 1;
                        pickup_number++;
                    }
                    while (pickup_number < num_of_drugs);

                    pickup_number = 0;
                    do
                    {
                        end_p_of_section_2 = D_deCompressed_bytes_d5_decode.IndexOf(sep, start_p_of_section_2);
                        info_6.Add(D_deCompressed_bytes_d5_decode.Substring(start_p_of_section_2, end_p_of_section_2 - start_p_of_section_2));
                        start_p_of_section_2 = end_p_of_section_2 + 1;
                        pickup_number++;
                    }
                    while (pickup_number < num_of_drugs);

                    pickup_number = 0;
                    do
                    {
                        end_p_of_section_2 = D_deCompressed_bytes_d5_decode.IndexOf(sep, start_p_of_section_2);
                        info_7.Add(D_deCompressed_bytes_d5_decode.Substring(start_p_of_section_2, end_p_of_section_2 - start_p_of_section_2));
                        start_p_of_section_2 = end_p_of_section_2 + 1;
                        pickup_number++;
                    }
                    while (pickup_number < num_of_drugs);

                    // The info_8 and info_9 loops stop at the first missing ';', so these lists
                    // can hold fewer than count entries without an error here.
                    pickup_number = 0;
                    do
                    {
                        end_p_of_section_2 = D_deCompressed_bytes_d5_decode.IndexOf(sep, start_p_of_section_2);
                        if (end_p_of_section_2 == -1)
                        {
                            break;
                        }
                        info_8.Add(D_deCompressed_bytes_d5_decode.Substring(start_p_of_section_2, end_p_of_section_2 - start_p_of_section_2));
                        start_p_of_section_2 = end_p_of_section_2 + 1;
                        pickup_number++;
                    }
                    while (pickup_number < num_of_drugs);
                    // info_9 is read only when seeker_check equals "WithPharmP"; otherwise the
                    // rest of the text is ignored.
                    if (seeker_check == "WithPharmP")
                    {
                        pickup_number = 0;
                        do
                        {
                            end_p_of_section_2 = D_deCompressed_bytes_d5_decode.IndexOf(sep, start_p_of_section_2);
                            if (end_p_of_section_2 == -1)
                            {
                                break;
                            }
                            info_9.Add(D_deCompressed_bytes_d5_decode.Substring(start_p_of_section_2, end_p_of_section_2 - start_p_of_section_2));
                            start_p_of_section_2 = end_p_of_section_2 + 1;
                            pickup_number++;
                        }
                        while (pickup_number < num_of_drugs);
                    }
                }
                catch
                {
                    
                    // Any exception while the block five fields are parsed gives the same two
                    // markers and an early return.
                    real_return.Add("invalid_data");
                    real_return.Add("full_decoded_data_not_available");
                    return real_return;
                }
            }
            else
            {
                real_return.Add("invalid_data");
                real_return.Add("full_decoded_data_not_available");
                return real_return;
            }

            msi_demo_d5.Close();
            mso_demo_d5.Close();


            //raw_bytes_d6
            string demo_data_6_decode = "";

            // Block six also uses pw4 and is expanded by DeCompress_by_ver_drugname.
            num_of_pad_bit_d1 = raw_bytes_d6.Last();
            byte[] deCompressed_raw_bytes_d6 = new byte[raw_bytes_d6.Length - 1];
            for (int i = 0; i < raw_bytes_d6.Length - 1; i++)
            {
                deCompressed_raw_bytes_d6[i] = raw_bytes_d6[i];
            }
            p_length_enc_d1 = raw_bytes_d6.Length * 8 * pw4.Length * 8;
            byte[] D_deCompressed_bytes_d6 = BLED_DECODER.Decode(deCompressed_raw_bytes_d6, pw4, p_length_enc_d1, 0, num_of_pad_bit_d1);

            List<byte> D_deCompressed_bytes_d6_list = new List<byte>();
            foreach (byte db in D_deCompressed_bytes_d6)
            {
                D_deCompressed_bytes_d6_list.Add(db);
            }

            demo_data_6_decode = Decompression_QR2x.DeCompress_by_ver_drugname(D_deCompressed_bytes_d6_list);


            // On failure, demo_data_4 stays "invalid_data" and num_of_drugs_compared stays 0.
            check_pickup_number_d1 = demo_data_6_decode.Substring(demo_data_6_decode.Length - 1, 1);
            if (check_pickup_number_d1 == "@")
            {
                demo_data_6_decode = demo_data_6_decode.Substring(0, demo_data_6_decode.Length - 1);
                int start_point = 0;
                // Splits at each ';' and keeps empty fields. Example: "ab;;c;" gives "ab", "",
                // "c". Every field, including the last, must end in ';'; a trailing piece without
                // one makes IndexOf return -1, and Substring throws without being caught.
                do
                {
                    end_p_of_section_2 = demo_data_6_decode.IndexOf(sep, start_point);
                    if (start_point == end_p_of_section_2)
                    {
                        info_11.Add("");
                        start_point = start_point + 1;
                        continue;
                    }
                    info_11.Add(demo_data_6_decode.Substring(start_point, end_p_of_section_2 - start_point));
                    start_point = end_p_of_section_2 + 1;
                }
                while (start_point <= (demo_data_6_decode.Length - 1));

                demo_data_4 = "";
                // Equals num_of_drugs when it is at least 1, and 1 when it is 0, because of the
                // do-while.
                num_of_drugs_compared = info_4.Count;
                // In this mode info_11 holds 2n names, and the second half is copied to info_13.
                // Example: with n = 2, info_13 is info_11[2] and info_11[3].
                if (seeker_check == "WithPharmP")
                {
                    for (int i = 0; i < num_of_drugs_compared; i++)
                    {
                        info_13.Add(info_11[num_of_drugs_compared + i]);
                    }
                }
                for (int i = 0; i < num_of_drugs_compared; i++)
                {
                    // When none of the three single-character columns is ";", they wrap info_4 as
                    // a prefix; otherwise info_4 stands alone. Example: "A","C","123","E", name
                    // "nm", and 5, 6, 7, 8 give "AC123E^nm^5^6^7^8^".
                    if (info_2[i] != ";" && info_3[i] != ";" && info_1[i] != ";")
                    {
                        if (seeker_check != "WithPharmP")
                        {
                            demo_data_4 = demo_data_4 + info_1[i] + info_2[i] + info_4[i] + info_3[i] + "^" + info_11[i] + "^" + info_5[i] + "^" + info_6[i] + "^" + info_7[i] + "^";
                        }
                        else
                        {
                            // The "WithPharmP" form inserts "#info_9!info_13" right after info_5.
                            demo_data_4 = demo_data_4 + info_1[i] + info_2[i] + info_4[i] + info_3[i] + "^" + info_11[i] + "^" + info_5[i] + "#" + info_9[i] + "!" + info_13[i] + "^" + info_6[i] + "^" + info_7[i] + "^";
                        }
                    }
                    else
                    {
                        if (seeker_check != "WithPharmP")
                        {
                            demo_data_4 = demo_data_4 + info_4[i] + "^" + info_11[i] + "^" + info_5[i] + "^" + info_6[i] + "^" + info_7[i] + "^";
                        }
                        else
                        {
                            demo_data_4 = demo_data_4 + info_4[i] + "^" + info_11[i] + "^" + info_5[i] + "#" + info_9[i] + "!" + info_13[i] + "^" + info_6[i] + "^" + info_7[i] + "^";
                        }
                    }
                    
                    // info_8, and info_9 in "WithPharmP" mode, must have an entry for every i
                    // here; an index past the end throws.
                    demo_data_4 = demo_data_4 + info_8[i] + "^";

                }
                // Drops the last '^'.
                demo_data_4 = demo_data_4.Substring(0, demo_data_4.Length - 1);
                real_return.Add(demo_data_4);
            }
            else
            {
                real_return.Add(demo_data_4);
            }

            // Layout: seeker_check and shrin, "&#", the block one text, "&#", fields 1–11 joined
            // by '^', "&#", the five block four fields, "&#", then the drug records.
            string packed_up_tdatecode = "";
            packed_up_tdatecode = packed_up_tdatecode + seeker_check + shrin + "&#";
            packed_up_tdatecode = packed_up_tdatecode + pickup_number_d1 + "&#";
            packed_up_tdatecode = packed_up_tdatecode + ttb_d1_1_decode + "^";
            packed_up_tdatecode = packed_up_tdatecode + ttb_d1_2_decode + "^";
            packed_up_tdatecode = packed_up_tdatecode + ttb_d1_3_decode + "^";
            packed_up_tdatecode = packed_up_tdatecode + ttb_d1_4_decode + "^";
            packed_up_tdatecode = packed_up_tdatecode + ttb_d1_5_decode + "^";
            packed_up_tdatecode = packed_up_tdatecode + ttb_d1_6_decode + "^";
            packed_up_tdatecode = packed_up_tdatecode + ttb_d1_7_decode + "^";
            packed_up_tdatecode = packed_up_tdatecode + ttb_d1_8_decode + "^";
            packed_up_tdatecode = packed_up_tdatecode + ttb_d1_9_decode + "^";
            packed_up_tdatecode = packed_up_tdatecode + ttb_d1_10_decode + "^";
            packed_up_tdatecode = packed_up_tdatecode + ttb_d1_11_decode + "&#";
            packed_up_tdatecode = packed_up_tdatecode + err_tbi_l_d3 + "^";
            packed_up_tdatecode = packed_up_tdatecode + err_tbi_w_d3 + "^";
            packed_up_tdatecode = packed_up_tdatecode + err_tbi_h_d3 + "^";
            packed_up_tdatecode = packed_up_tdatecode + err_tbi_g_d3 + "^";
            packed_up_tdatecode = packed_up_tdatecode + err_tbi_c_d3 + "&#";

            // Builds the same record format as demo_data_4, with the two branch tests nested in
            // the other order.
            for (int i = 0; i < num_of_drugs_compared; i++)
            {
                if (seeker_check != "WithPharmP")
                {
                    if (info_2[i] != ";" && info_3[i] != ";" && info_1[i] != ";")
                    {
                        packed_up_tdatecode = packed_up_tdatecode + info_1[i] + info_2[i] + info_4[i] + info_3[i] + "^" + info_11[i] + "^" + info_5[i] + "^" + info_6[i] + "^" + info_7[i] + "^";
                    }
                    else
                    {
                        packed_up_tdatecode = packed_up_tdatecode + info_4[i] + "^" + info_11[i] + "^" + info_5[i] + "^" + info_6[i] + "^" + info_7[i] + "^";
                    }
                }
                else
                {
                    if (info_2[i] != ";" && info_3[i] != ";" && info_1[i] != ";")
                    {
                        packed_up_tdatecode = packed_up_tdatecode + info_1[i] + info_2[i] + info_4[i] + info_3[i] + "^" + info_11[i] + "^" + info_5[i] + "#" + info_9[i] + "!" + info_13[i] + "^" + info_6[i] + "^" + info_7[i] + "^";
                    }
                    else
                    {
                        packed_up_tdatecode = packed_up_tdatecode + info_4[i] + "^" + info_11[i] + "^" + info_5[i] + "#" + info_9[i] + "!" + info_13[i] + "^" + info_6[i] + "^" + info_7[i] + "^";
                    }
                }
                packed_up_tdatecode = packed_up_tdatecode + info_8[i] + "^";
            }
            // Removes the final character. With no drug records, that is the '#' of the last "&#",
            // so the string ends in "&".
            packed_up_tdatecode = packed_up_tdatecode.Substring(0, packed_up_tdatecode.Length - 1);

            // The combined string is always the fifth entry on this path, and failed sections add
            // empty fields to it.
            real_return.Add(packed_up_tdatecode);
            return real_return;
        }
    }
}
