/*
 * Rebuilds the character string from bytes made by num_compressor.num_compress: it expands the
 * bytes to a bit string, strips the padding, then decodes 3- and 4-bit codes greedily from the
 * left.
 */
using System;
using System.IO.Compression;

namespace GARLELOR
{
    public class num_decompressor
    {

        public string num_decompress(byte[] comp_data)
        {

            // The table order does not affect the result because the codes are prefix-free, so at
            // most one entry can match at any position.
            string[] dico_code = new string[12];
            string[] dico_ori = new string[12];

            dico_code[0] = "1011";
            dico_ori[0] = "@";
            dico_code[1] = "1010";
            dico_ori[1] = ";";
            dico_code[2] = "1001";
            dico_ori[2] = "9";
            dico_code[3] = "1000";
            dico_ori[3] = "8";
            dico_code[4] = "0110";
            dico_ori[4] = "7";
            dico_code[5] = "0101";
            dico_ori[5] = "6";
            dico_code[6] = "0100";
            dico_ori[6] = "5";
            dico_code[7] = "0011";
            dico_ori[7] = "4";
            dico_code[8] = "0010";
            dico_ori[8] = "3";
            dico_code[9] = "111";
            dico_ori[9] = "2";
            dico_code[10] = "110";
            dico_ori[10] = "1";
            dico_code[11] = "000";
            dico_ori[11] = "0";

            string comp_str = "";
            foreach (byte comp_byte in comp_data)
            {
                string comp_byte_str = Convert.ToString(comp_byte, 2).PadLeft(8, '0');
                comp_str += comp_byte_str;
            }
            string padfree_str = comp_str;
            int start_point = 0;

            // Scans back from the end for the first place where two neighbouring bits differ and
            // cuts there, removing the trailing run, which the encoder made of pad bits only. For
            // 0xDC, 11011100 is cut to 110111. If every bit is the same, nothing is cut.
            for (int i = (padfree_str.Length - 1); i > 0; i--)
            {
                string single_bit_temp_before = padfree_str.Substring(i - 1, 1);
                string single_bit_temp_after = padfree_str.Substring(i, 1);

                if (single_bit_temp_before != single_bit_temp_after)
                {
                    start_point = i;
                    padfree_str = padfree_str.Substring(0, i);
                    break;
                }
            }

            int current_point = 0;
            int last_point = 0;
            string decode_str = "";
            do
            {
                for (int i = 0; i < 12; i++)
                {
                    string trial_header = dico_code[i];
                    string trial_para = dico_ori[i];
                    if (current_point + trial_header.Length <= padfree_str.Length)
                    {
                        string trial_code_temp = padfree_str.Substring(current_point, trial_header.Length);
                        if (trial_code_temp == trial_header)
                        {
                            decode_str = decode_str + trial_para;
                            current_point = current_point + trial_header.Length;
                            break;
                        }
                    }
                }
                // If no code matched, the position did not move and the whole result is replaced
                // by "invalid_data"; an empty byte array also ends here, since no code fits a
                // zero-length string.
                if (last_point != current_point)
                {
                    last_point = current_point;
                }
                else
                {
                    decode_str = "invalid_data";
                    break;
                }
            } while (current_point <= (padfree_str.Length - 1));
            return decode_str;
        }


    }
}
