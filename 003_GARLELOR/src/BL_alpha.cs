/*
 * Converts a list of positive integers to a bit-packed byte list and back, using a variable-length
 * code built on triangular numbers. Encode writes each value as a run of ones, then a run of
 * zeros, then a closing 1. It joins the codewords, pads to a whole byte and packs eight bits per
 * byte. Decode unpacks the bits and splits codewords by searching for "01", which occurs in a
 * codeword only at its end.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace GARLELOR
{
    public class BL_alpha
    {
        public static List<byte> Encode(List<int> code_num)
        {
            StringBuilder sb = new StringBuilder();
            int n;
            int count = code_num.Count;
            for (int i = 0; i < count; i++)
            {
                n = code_num[i];
                // triA is the root t of t(t-1)/2 = n, and b is the smallest integer with b(b+1)/2
                // >= n. When the root is whole, truncation leaves it unchanged and b is the root
                // minus 1. For n=5, (1+sqrt 41)/2 ≈ 3.70, so b=3.
                double triA = (1 + Math.Sqrt(1 + 8 * n)) / 2;    //삼각수를 이용해 이진수의 길이 구하기
                double floorA = Math.Truncate((1 + Math.Sqrt(1 + 8 * n)) / 2);
                int b = 0;
                if (floorA == triA)
                    b = (int)(triA - 1);
                else
                    b = (int)floorA;
                // x is n's position inside its group, from 1 to b, so there are x-1 ones and at
                // least one zero before the final 1, b+1 bits in all. For n=5, x=5-3=2, giving
                // "1001"; n=1 gives "01". Values must be at least 1: n=0 gives a repeat count of
                // -1.
                int x = n - b * (b - 1) / 2;
                sb.Append('1', x - 1);
                sb.Append('0', b - (x - 1));
                sb.Append('1');
            }
            // Padding repeats the complement of the last bit, which is always the closing '1'
            // here, so zeros fill the byte. A zero run holds no "01", so Decode stops there. An
            // empty list yields no bytes.
            if (sb.Length % 8 != 0)
            {
                var pp = sb[sb.Length - 1];
                var passing = '1';
                if (pp == '1')
                {
                    passing = '0';
                }
                sb.Append(passing, 8 - (sb.Length % 8));
            }
            int c = sb.Length;
            List<byte> encoded_byte = new List<byte>();
            string enc_code = sb.ToString();
            for (int i = 0; i < c; i += 8)
            {
                encoded_byte.Add(Convert.ToByte(enc_code.Substring(i, 8), 2));
            }
            return encoded_byte;
        }

        public static List<int> Decode(List<byte> encoded_byte)
        {
            List<int> code_num = new List<int>();
            StringBuilder sb = new StringBuilder();
            int p = encoded_byte.Count;
            for (int i = 0; i < p; i++)
            {
                sb.Append(Convert.ToString(encoded_byte[i], 2).PadLeft(8, '0'));
            }
            String data = sb.ToString();
            int temp_next = data.Length;
            for (int a = 0; a < temp_next; a++)
            {
                // temp1 is the index of the codeword's closing 1. When only padding remains,
                // IndexOf returns -1 and temp1 becomes 0.
                int temp1 = data.IndexOf("01", a) + 1;
                if (temp1 == 0)
                    break;
                int len = temp1 - a + 1;
                string temp2 = data.Substring(a, len);
                // temp3 counts the leading ones, x-1, because IndexOf finds the turn from 1 to 0;
                // a codeword with no ones has no "10" and gives 0. With len-1 as b, num rebuilds
                // b(b-1)/2 + x, so "1001" gives 3+1+1 = 5.
                int temp3 = temp2.IndexOf("10") + 1;
                int temp4 = len - 1;
                int temp5 = temp3;
                int num = temp4 * (temp4 - 1) / 2 + temp5 + 1;
                code_num.Add(num);
                // Setting a to the closing 1 lets the loop's a++ begin the next search on the bit
                // after it.
                a = temp1;
            }
            return code_num;
        }
    }
}
