using System;
using System.Collections.Generic;

namespace GARLELOR
{
    /// <summary>
    /// 사전 생성. 원본 빈도표가 없으므로 원문(UTF-8 비트 문자열)은 정해진 순서로 만들고,
    /// 부호는 BL_beta.Encode(j + 1, S) 로 붙인다 (접두 부호, 배열은 서로 평행).
    /// </summary>
    internal static class dictionary_table
    {
        /// 출력 가능한 ASCII 바이트 (숫자 먼저)
        public static string[] Alpha()
        {
            List<string> list = new List<string>();
            for (int c = '0'; c <= '9'; c++) list.Add(Bits(c, 1));
            for (int c = 0x20; c <= 0x7E; c++)
                if (c < '0' || c > '9') list.Add(Bits(c, 1));
            return list.ToArray();
        }

        /// 한글 음절 U+AC00.. (11,172 자), 그 다음 선두 바이트 0xEA-0xED 의 나머지 코드, 그 다음 U+0800 부터의 3바이트 문자
        public static string[] Hangul(int count)
        {
            List<string> list = new List<string>();
            for (int c = 0xAC00; c <= 0xD7A3 && list.Count < count; c++) list.Add(Bits(c, 3));
            for (int c = 0xA000; c <= 0xDFFF && list.Count < count; c++)
                if (c < 0xAC00 || c > 0xD7A3) list.Add(Bits(c, 3));
            for (int c = 0x0800; list.Count < count; c++) list.Add(Bits(c, 3));
            return list.ToArray();
        }

        public static string[] Codes(int count, int S)
        {
            string[] codes = new string[count];
            for (int j = 0; j < count; j++) codes[j] = BL_beta.Encode(j + 1, S);
            return codes;
        }

        /// 코드 포인트의 UTF-8 (1 또는 3 바이트) 비트 문자열
        private static string Bits(int c, int size)
        {
            int[] bytes = size == 1 ? new[] { c } : new[] { 0xE0 | (c >> 12), 0x80 | ((c >> 6) & 0x3F), 0x80 | (c & 0x3F) };
            string bits = "";
            foreach (int b in bytes) bits += Convert.ToString(b, 2).PadLeft(8, '0');
            return bits;
        }
    }
}
