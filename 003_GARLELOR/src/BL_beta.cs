/*
 * Encodes positive integers with a two-part code set by S. Values fall into groups of 2^S,
 * 2^(S+1), 2^(S+2)… members. Each group number is written with the triangular-number code that
 * BL_alpha uses, followed by the offset inside the group as a binary field of S + group − 1 bits.
 * The list overloads pack these bits into padded bytes and unpack them; the string overloads
 * handle bare bits. Decoders locate the group prefix by its closing "01" and then read the offset
 * by its width, so encoder and decoder must use the same S.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace GARLELOR
{
    public class BL_beta
    {
        public static List<byte> Encode(List<int> code_num, int S)
        {
            StringBuilder sb = new StringBuilder();
            int q;
            int count = code_num.Count;
            string bin = "";
            for (int i = 0; i < count; i++)
            {
                q = code_num[i];
                // qq is the group number, the smallest qq with q <= 2^S(2^qq − 1), taken as
                // ceil(log2(q/2^S + 1)). With S=1, q=1 and 2 give 1, q=3 to 6 give 2, and q=7
                // gives 3. q must be at least 1, since q=0 gives group 0.
                int qq = (int)Math.Ceiling(Math.Log((q + Math.Pow(2, S)) / Math.Pow(2, S), 2));
                double triA = 0;
                triA = (1 + Math.Sqrt(1 + 8 * qq)) / 2;    //삼각수를 이용해 이진수의 길이 구하기
                double floorA = Math.Truncate((1 + Math.Sqrt(1 + 8 * qq)) / 2);
                int b = 0;
                if (floorA == triA)
                    b = (int)(triA - 1);
                else
                    b = (int)floorA;
                int x = qq - b * (b - 1) / 2;
                // book is q's zero-based offset in its group, whose first value is 2^S(2^(qq−1) −
                // 1) + 1. For S=1 and q=3, this is 3 − 2·1 − 1 = 0.
                int book = (int)(q - Math.Pow(2, S) * (Math.Pow(2, (qq - 1)) - 1) - 1);
                // This prefix is built just as in BL_alpha.Encode; qq=2 gives "001".
                sb.Append('1', x - 1);
                sb.Append('0', b - (x - 1));
                sb.Append('1');
                // The group holds 2^(S+qq−1) values, so the offset always fits in S+qq−1 bits. For
                // S=1 and q=3 the field is "00", and the codeword is "00100".
                bin = Convert.ToString(book, 2).PadLeft(S + qq - 1, '0');
                sb.Append(bin);
            }
            // The last bit may be 0 or 1 here because codewords end with the offset field. The
            // complement-bit padding is a uniform run with no "01", so the decoders stop on it.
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
        /// <summary>
        /// Returns one codeword as a '0'/'1' string without byte padding; the steps are the same as
        /// in the list overload.
        /// </summary>
        public static string Encode (int code_num, int S)
        {
            StringBuilder sb = new StringBuilder();
            int q;
            string bin = "";
            q = code_num;
            int qq = (int)Math.Ceiling(Math.Log((q + Math.Pow(2, S)) / Math.Pow(2, S), 2));
            double triA = 0;
            triA = (1 + Math.Sqrt(1 + 8 * qq)) / 2;    //삼각수를 이용해 이진수의 길이 구하기
            double floorA = Math.Truncate((1 + Math.Sqrt(1 + 8 * qq)) / 2);
            int b = 0;
            if (floorA == triA)
                b = (int)(triA - 1);
            else
                b = (int)floorA;
            int x = qq - b * (b - 1) / 2;
            int book = (int)(q - Math.Pow(2, S) * (Math.Pow(2, (qq - 1)) - 1) - 1);
            sb.Append('1', x - 1);
            sb.Append('0', b - (x - 1));
            sb.Append('1');
            bin = Convert.ToString(book, 2).PadLeft(S + qq - 1, '0');
            sb.Append(bin);
            String enc_code = sb.ToString();
            return enc_code;
        }
        /// <summary>
        /// Decodes every codeword in bin but keeps only the last value; with a single codeword that
        /// is its value.
        /// </summary>
        public static int Decode(string bin, int S)
        {
            string data = bin.ToString();
            int temp_next = data.Length;
            // num stays -1 when bin holds no "01".
            int num = -1;
            for (int a = 0; a < temp_next; a++)
            {
                int temp = data.IndexOf("01", a) + 1;
                if (temp == 0)
                    break;
                string onebyone = data.Substring(a, temp - a + 1);
                int temp0 = onebyone.Length;
                int temp1 = temp0 - 1;
                // temp3 rebuilds the group number from the prefix as BL_alpha.Decode does. temp4
                // is the width S + qq − 1 of the offset field, which starts just after the
                // prefix's closing 1 at index temp.
                int temp2 = onebyone.IndexOf("10") + 1;
                int temp3 = temp1 * (temp1 - 1) / 2 + temp2 + 1;
                int temp4 = S + (temp3 - 1);
                string temp5 = data.Substring(temp + 1, temp4);
                int temp6 = Convert.ToInt32(temp5, 2);
                // This adds back the group's first value; for "00100" with S=1, 0 + 2·(2−1) + 1 =
                // 3.
                num = temp6 + (int)(Math.Pow(2, S) * (Math.Pow(2, (temp3 - 1)) - 1)) + 1;
                // These steps, plus the loop's a++, move a past the prefix (temp0 bits) and the
                // offset field (temp4 bits). The next search therefore never starts inside an
                // offset, which may itself contain "01".
                a += temp0;
                a += temp4;
                a = a - 1;
            }
            return num;
        }
        /// <summary>
        /// Unpacks the bytes to bits, then decodes codewords one after another until only padding
        /// remains.
        /// </summary>
        public static List<int> Decode(List<byte> encoded_byte, int S)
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
                int temp = data.IndexOf("01", a) + 1;
                if (temp == 0)
                    break;

                string onebyone = data.Substring(a, temp - a + 1);
                int temp0 = onebyone.Length;
                int temp1 = temp0 - 1;
                int temp2 = onebyone.IndexOf("10") + 1;
                int temp3 = temp1 * (temp1 - 1) / 2 + temp2 + 1;
                int temp4 = S + (temp3 - 1);
                // Substring throws if the bits end inside an offset field.
                string temp5 = data.Substring(temp + 1, temp4);
                int temp6 = Convert.ToInt32(temp5, 2);
                int temp7 = temp6 + (int)(Math.Pow(2, S) * (Math.Pow(2, (temp3 - 1)) - 1)) + 1;
                code_num.Add(temp7);
                a += temp0;
                a += temp4;
                a = a - 1;

            }
            return code_num;
        }
    }
}
