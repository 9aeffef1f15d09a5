/*
 * Packs a string of digits, ';' and '@' into bytes using a fixed code of 3 or 4 bits per
 * character, the inverse of num_decompressor.num_decompress. Any other character is skipped
 * without output.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;

namespace GARLELOR
{
    public class num_compressor
    {

        public byte[] num_compress(string input_data)
        {
            string comp_str = "";
            int num_of_pad_bit;
            string last_toke = "";
            string tail_toke_for_pad;
            foreach (char cha in input_data)
            {
                switch(cha)
                {
                    case '0':
                        comp_str = comp_str + "000";
                        break;
                    case '1':
                        comp_str = comp_str + "110";
                        break;
                    case '2':
                        comp_str = comp_str + "111";
                        break;
                    case '3':
                        comp_str = comp_str + "0010";
                        break;
                    case '4':
                        comp_str = comp_str + "0011";
                        break;
                    case '5':
                        comp_str = comp_str + "0100";
                        break;
                    case '6':
                        comp_str = comp_str + "0101";
                        break;
                    case '7':
                        comp_str = comp_str + "0110";
                        break;
                    case '8':
                        comp_str = comp_str + "1000";
                        break;
                    case '9':
                        comp_str = comp_str + "1001";
                        break;
                    case ';':
                        comp_str = comp_str + "1010";
                        break;
                    case '@':
                        comp_str = comp_str + "1011";
                        break;

                }
            }

            // Appends 1 to 8 bits opposite the last code bit so the decoder can drop the trailing
            // run; a length divisible by 8 gains a whole pad byte. Example "12": 110111, last bit
            // 1, two 0s, giving 11011100 = 0xDC. An empty or fully skipped input leaves comp_str
            // empty, and the Substring call throws.
            num_of_pad_bit = 8 - (comp_str.Length % 8);
            last_toke = "";
            last_toke = comp_str.Substring(comp_str.Length - 1, 1);
            tail_toke_for_pad = "";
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
                comp_str += tail_toke_for_pad;
            }

            int length = comp_str.Length;


            List<byte> comp_bytes_list = new List<byte>();

            int cnt = length / 8;
            for (int x = 0; x < cnt; x += 1)
            {
                byte byteEncoded = Convert.ToByte(comp_str.Substring(x * 8, 8), 2);
                comp_bytes_list.Add(byteEncoded);
            }
            byte[] comp_bytes = comp_bytes_list.ToArray();
            return comp_bytes;
        }

    }
}
