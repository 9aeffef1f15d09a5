/*
 * Compresses a string by reading its UTF-8 bytes as a '0'/'1' string, writing a new bit string one
 * character at a time and packing it into bytes. Each written unit starts with one of the prefixes
 * 0, 10, 110, 1110, 11110, 111110, 1111110, 11111110 or 11111111, and none of these begins
 * another. Two prefixes mark dictionary hits, two mark ';' and ','. The rest escape a character by
 * copying its payload bits without the UTF-8 marker bits. The four public methods share this loop
 * and differ in their dictionaries, in which hit kind takes "0", and in how they handle ';'.
 */
using System;
using System.Text;

namespace GARLELOR
{
    public class DALLEVIA_ENCODE_MAIN
    {
        /// <summary>
        /// Same scheme as DALLEVIA_encode_main_drugname, but alpha dictionary hits get prefix "0" and
        /// Hangul hits get "10". A decoder must know which method produced the bytes. Input must be
        /// non-empty, because bi_str[0] is read before any length check.
        /// </summary>
        public byte[] DALLEVIA_encode_main_numdata(string input_data)
        {
            // Both dictionaries are created and filled on every call. The match index in
            // dic_kdcode or han_frq_dic_utf8_drugname selects the code at the same index in
            // huff_kdcode or han_frq_dic_BL_beta_drugname.
            alpha_dictionary_4 b_dic = new alpha_dictionary_4();
            han_frq_dictionary_drug_name h_dic_drug = new han_frq_dictionary_drug_name();

            b_dic.dictionary_setup();
            h_dic_drug.dictionary_setup();
            // These are the lead-bit patterns of 2-, 3- and 4-byte UTF-8 sequences, tried in that
            // order when the current bit is 1. None is a prefix of another, so at most one
            // matches.
            string[] check_byte = { "110", "1110", "11110" };
            string comma_code = "";
            string semicolon_code = "";
            StringBuilder s_bld = new StringBuilder();
            s_bld.Clear();
            string s_conv_result = "";
            byte[] result_bt = System.Text.Encoding.UTF8.GetBytes(input_data);  ////byte배열

            // Each byte becomes exactly eight characters, so bi_str.Length is 8 × the UTF-8 byte
            // count and each character starts at a multiple of 8.
            foreach (byte bt in result_bt)            {
                s_conv_result = Convert.ToString(bt, 2).PadLeft(8, '0');  //// 해당 바이트 고정길이 (8비트)  0으로 채워진 2진법 표기 
                s_bld.Append(s_conv_result);
            }
            //////// 2진법 문자열 생성 과정////////////            
            string bi_str = s_bld.ToString();   //// UTF-8로 변환된 한국어가 2진수 표기로 변환되어 바이트 길이 *8만큼 표현됨
            // ij is the read position in bi_str. Each branch advances it past the bits it consumed
            // before the loop test runs again.
            int ij = 0;
            ////출력해 줄 최종 연산된 값. 
            string display_result;
            display_result = "";
            comma_code = "11110";
            semicolon_code = "1110";
            // The bytes of ',' and ';' are given their own short codes: ',' becomes "11110" and ';'
            // becomes "1110".
            string comma_bits = "00101100";
            string semicolon_bits = "00111011";
            // m_len is the number of entries in the single-byte dictionary.
            int m_len = b_dic.dic_kdcode.Length;
            do
            {
                // At the start of a byte, a 0 bit marks a single-byte UTF-8 character; a 1 starts
                // a multi-byte sequence, handled in the else branch.
                if (bi_str[ij] == '0')
                {   ////알파코딩
                    // When fewer than eight bits remain, the loop ends without writing them.
                    if (ij + 8 > bi_str.Length)
                    {
                        break;
                    }
                    else if (ij + 8 == bi_str.Length)
                    {
                        // A lone ';' as the last byte is emitted as its short code without a dictionary
                        // lookup.
                        if (bi_str.Substring(ij, 8) == semicolon_bits)
                        {                           
                            display_result += semicolon_code;
                            ij = ij + 8;
                            if (ij + 8 > bi_str.Length)
                            {
                                break;
                            }
                            else { continue; }
                        }
                    }
                    else
                    {
                        // A ';' not followed by another ';' takes the short code. A run of ';' falls
                        // through to the dictionary path below.
                        if (bi_str.Substring(ij, 8) == semicolon_bits && bi_str.Substring(ij + 8, 8) != semicolon_bits)
                        {
                            display_result += semicolon_code;
                            ij = ij + 8;
                            if (ij + 8 > bi_str.Length)
                            {
                                break;
                            }
                            else { continue; }
                        }
                    }
                    // Only bytes that are neither ',' nor ';', or a ';' followed by ';', are looked up.
                    // ',' goes to the else branch.
                    if ((bi_str.Substring(ij, 8) != comma_bits && bi_str.Substring(ij, 8) != semicolon_bits) || (bi_str.Substring(ij, 8) == semicolon_bits && bi_str.Substring(ij + 8, 8) == semicolon_bits))
                    {
                        // Entries are tried in array order, and the first whose bit string equals
                        // the text at ij wins, so order decides between overlapping entries. A hit
                        // writes the marker "0" plus huff_kdcode[i] and advances ij by exactly the
                        // entry's length.
                        for (int i = 0; i < m_len; i++)
                        {
                            string queue = b_dic.dic_kdcode[i];
                            int queue_num = queue.Length;

                            // An entry that would run past the end of the bit string is
                            // skipped, not truncated.
                            if (ij + queue_num > bi_str.Length)
                            {
                                continue;
                            }

                            string now_bin = bi_str.Substring(ij, queue_num);

                            // The goto below skips the fallback, so a matched byte is written only
                            // once.
                            if (queue == now_bin)
                            {
                                display_result = display_result + "0" + b_dic.huff_kdcode[i];
                                ij = ij + queue_num;
                                goto POINT_PLUS;
                            }
                        }
                        // When no entry matched, the fallback writes "110" plus the byte's seven
                        // low bits, dropping its leading 0. 'A' (01000001) becomes 1101000001: ten
                        // bits for eight.
                        string now_now_bi = bi_str.Substring(ij + 1, 7);
                        display_result = display_result + "110" + now_now_bi;
                        ij = ij + 8;
                    }
                    else
                    {
                        if (ij + 8 > bi_str.Length)
                        {
                            break;
                        }
                        else if (bi_str.Substring(ij, 8) == comma_bits)
                        {
                            // The five-bit comma code replaces eight input bits.
                            display_result += comma_code;
                            ij = ij + 8;
                        }
                        else if (bi_str.Substring(ij, 8) == semicolon_bits)
                        {
                            display_result += semicolon_code;
                            ij = ij + 8;
                        }
                    }
                }
                else
                {////앞에 0비트가 소진된 바이트
                    if (ij >= bi_str.Length)
                    {
                        break;
                    }
                    // Tests the 2-byte, 3-byte and 4-byte lead patterns in that order against the
                    // bits at ij.
                    for (int i = 0; i < 3; i++)
                    {
                        int temp = check_byte[i].Length;
                        if (ij + temp >= bi_str.Length)
                            break;
                        if (bi_str.Substring(ij, temp) != check_byte[i])
                            continue;


                        // i != 1 covers the 2-byte and 4-byte sequences; 3-byte sequences go to
                        // the Hangul branch.
                        if (i != 1)
                        {
                            ij += temp;
                            if (check_byte[i] == "110")
                            {
                                // For a 2-byte sequence 110xxxxx 10yyyyyy, the code writes
                                // "111110" and the 5 + 6 payload bits, skipping the second byte's
                                // "10" marker, so 16 bits become 17. é (11000011 10101001) becomes
                                // 111110 00011 101001.
                                display_result = display_result + "111110" + bi_str.Substring(ij, 5);
                                ij += 5;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                            }
                            else if (check_byte[i] == "11110")
                            {
                                // For a 4-byte sequence, the code writes "11111111", then the 3
                                // bits left in the lead byte, then 6 bits from each of the three
                                // continuation bytes. That makes 21 payload bits, so 32 input bits
                                // become 29.
                                display_result = display_result + "11111111" + bi_str.Substring(ij, 3);
                                ij += 3;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                            }
                            // Leaving the pattern loop here stops a later pattern from being
                            // tested at the new ij.
                            break;
                        }
                        else
                        {
                            /////한글
                            ij += temp;
                            // compare_bit is the low nibble of the lead byte. Values 1010 to 1101
                            // are lead bytes 0xEA to 0xED, which include the Hangul syllable block
                            // U+AC00–U+D7A3; 가 is EA B0 80.
                            string compare_bit = bi_str.Substring(ij, 4);
                            int han_queue_num = 0;
                            if (compare_bit == "1010" || compare_bit == "1011" || compare_bit == "1100" || compare_bit == "1101")
                            {
                                // now_point steps back over the 4 lead bits already read, so
                                // dictionary entries are compared from the character's first bit.
                                int now_point = ij - 4;
                                han_queue_num = 0;
                                han_queue_num = h_dic_drug.han_frq_dic_utf8_drugname.Length;  //// UTF-8로 인코딩된 한글 숫자 (3바이트)

                                // Entries are tried in array order and the first match wins. A hit
                                // writes "10" and the code at the same index, and ij moves to the
                                // end of the matched entry.
                                for (int j = 0; j < han_queue_num; j++)
                                {
                                    int one_hangle_byte_size = h_dic_drug.han_frq_dic_utf8_drugname[j].Length;

                                    string number = h_dic_drug.han_frq_dic_utf8_drugname[j];

                                    if (now_point + one_hangle_byte_size > bi_str.Length)
                                    {
                                        continue;
                                    }

                                    string number_2 = bi_str.Substring(now_point, one_hangle_byte_size);

                                    if (number == number_2)
                                    {
                                        display_result = display_result + "10" + h_dic_drug.han_frq_dic_BL_beta_drugname[j];
                                        // ij was 4 bits past now_point, so adding length − 4 puts
                                        // it at now_point + length.
                                        ij = ij + (one_hangle_byte_size - 4);
                                        goto POINT_PLUS;
                                    }
                                }
                                // When the character is not in the dictionary, the code writes
                                // "1111110" plus the 4 + 6 + 6 payload bits, skipping both "10"
                                // continuation markers, so 24 bits become 23.
                                display_result = display_result + "1111110" + bi_str.Substring(ij, 4);
                                ij += 4;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                break;
                            }
                            else
                            {
                                // A 3-byte sequence outside 0xEA–0xED gets the same payload layout
                                // under the eight-bit prefix "11111110", so 24 bits stay 24.
                                display_result = display_result + "11111110" + bi_str.Substring(ij, 4);
                                ij += 4;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                break;
                            }
                        }
                    }
                }
            // Dictionary hits jump here, having already advanced ij. The loop continues while ij <
            // bi_str.Length.
            POINT_PLUS:;
            } while (ij <= bi_str.Length - 1);
            // len_fd is 1 to 8, so a result that is already a multiple of 8 still gets a full byte
            // of padding. For example, 13 bits ending in 1 get 3 zeros, giving 16 bits and two
            // bytes.
            int len_fd = 8 - display_result.Length % 8;
            string now_zn = "";
            now_zn = display_result.Substring(display_result.Length - 1, 1);
            string now_zn_r = "";
            // The padding bits are the complement of the last written bit, so they form one
            // uniform run that differs from the bit before it.
            if (now_zn == "1")
            {
                now_zn_r = "0";
            }
            else
            {
                now_zn_r = "1";
            }
            for (int k = 0; k < len_fd; k++)
            {
                display_result = display_result + now_zn_r;
            }

            int power_func_2 = display_result.Length / 8;
            byte final_result = 0;
            byte[] array_final_result = new byte[power_func_2];

            // Each 8-character slice is parsed in base 2, most significant bit first, into one
            // byte.
            for (int i = 0; i <= power_func_2 - 1; i++)
            {
                string sub_result = display_result.Substring(i * 8, 8);
                final_result = Convert.ToByte(Convert.ToInt32(sub_result, 2));
                array_final_result[i] = final_result;
            }

            return array_final_result;
        }
        /// usage dictionary
        public byte[] DALLEVIA_encode_main_usage(string input_data)
        {
            alpha_dictionary_3_usage b_dic = new alpha_dictionary_3_usage();  //// 3바이트 까지 확인, 숫자 사전
            han_frq_dictionary_usage h_dic = new han_frq_dictionary_usage(); //// 3바이트 까지 확인, 한글 사전
            // This marker precedes codes from the Hangul usage dictionary.
            string truewords = "0";
            // This marker precedes codes from the single-byte usage dictionary.
            string false_dic_words = "10";
            b_dic.dictionary_setup();
            h_dic.dictionary_setup();
            string[] check_byte = { "110", "1110", "11110" };
            string comma_code = "";
            string semicolon_code = "";
            StringBuilder s_bld = new StringBuilder();
            s_bld.Clear();
            string s_conv_result = "";
            byte[] result_bt = System.Text.Encoding.UTF8.GetBytes(input_data);  ////byte배열

            foreach (byte bt in result_bt)
            {
                s_conv_result = Convert.ToString(bt, 2).PadLeft(8, '0');  //// 해당 바이트 고정길이 (8비트)  0으로 채워진 2진법 표기 
                s_bld.Append(s_conv_result);
            }
            //////// 2진법 문자열 생성 과정////////////            
            string bi_str = s_bld.ToString();   //// UTF-8로 변환된 한국어가 2진수 표기로 변환되어 바이트 길이 *8만큼 표현됨
            int ij = 0;
            ////출력해 줄 최종 연산된 값. 
            string display_result;
            display_result = "";
            comma_code = "11110";
            semicolon_code = "1110";
            string comma_bits = "00101100";
            string semicolon_bits = "00111011";
            // Entries of b_dic.dic_kdcode are bit strings compared against bi_str starting at ij.
            int m_len = b_dic.dic_kdcode.Length;
            do
            {
                // Same byte classification as in DALLEVIA_encode_main_numdata: a leading 0 means a
                // single-byte character.
                if (bi_str[ij] == '0')
                {   ////알파코딩
                    if (ij + 8 > bi_str.Length)
                    {
                        break;
                    }
                    else if (ij + 8 == bi_str.Length)
                    {
                        // When ';' is the last byte, it gets its short code and the loop ends
                        // because no bits remain.
                        if (bi_str.Substring(ij, 8) == semicolon_bits)
                        {
                            display_result += semicolon_code;
                            ij = ij + 8;
                            if (ij + 8 > bi_str.Length)
                            {
                                break;
                            }
                            else { continue; }
                        }
                    }
                    else
                    {
                        // A ';' not followed by another ';' takes the short code "1110"; runs of ';' go
                        // through dictionary lookup.
                        if (bi_str.Substring(ij, 8) == semicolon_bits && bi_str.Substring(ij + 8, 8) != semicolon_bits)
                        {
                            display_result += semicolon_code;
                            ij = ij + 8;
                            if (ij + 8 > bi_str.Length)
                            {
                                break;
                            }
                            else { continue; }
                        }
                    }
                    // For ";;", the first ';' is looked up. If no entry matches, it falls back to
                    // "110" and its seven low bits, and the second ';' is judged on its own in the
                    // next turn.
                    if ((bi_str.Substring(ij, 8) != comma_bits && bi_str.Substring(ij, 8) != semicolon_bits) || (bi_str.Substring(ij, 8) == semicolon_bits && bi_str.Substring(ij + 8, 8) == semicolon_bits))
                    {
                        for (int i = 0; i < m_len; i++)
                        {
                            string queue = b_dic.dic_kdcode[i];
                            int queue_num = queue.Length;

                            if (ij + queue_num > bi_str.Length)
                            {
                                continue;
                            }

                            string now_bin = bi_str.Substring(ij, queue_num);

                            if (queue == now_bin)
                            {
                                // A single-byte hit costs two marker bits here, one more than in
                                // DALLEVIA_encode_main_numdata.
                                display_result = display_result + false_dic_words + b_dic.huff_kdcode[i];
                                ij = ij + queue_num;
                                goto POINT_PLUS;
                            }
                        }
                        // This is the same "110" escape with seven low bits used by every method.
                        string now_now_bi = bi_str.Substring(ij + 1, 7);
                        display_result = display_result + "110" + now_now_bi;
                        ij = ij + 8;
                    }
                    else
                    {
                        if (ij + 8 > bi_str.Length)
                        {
                            break;
                        }
                        else if (bi_str.Substring(ij, 8) == comma_bits)
                        {
                            display_result += comma_code;
                            ij = ij + 8;
                        }
                        else if (bi_str.Substring(ij, 8) == semicolon_bits)
                        {
                            display_result += semicolon_code;
                            ij = ij + 8;
                        }
                    }
                }
                else
                {////앞에 0비트가 소진된 바이트
                    if (ij >= bi_str.Length)
                    {
                        break;
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        int temp = check_byte[i].Length;
                        if (ij + temp >= bi_str.Length)
                            break;
                        if (bi_str.Substring(ij, temp) != check_byte[i])
                            continue;


                        // This is the 2-byte and 4-byte handling; the escape bit layouts are the
                        // same in all four methods.
                        if (i != 1)
                        {
                            ij += temp;
                            if (check_byte[i] == "110")
                            {
                                // The 2-byte escape writes 6 prefix bits and 11 payload bits.
                                display_result = display_result + "111110" + bi_str.Substring(ij, 5);
                                ij += 5;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                            }
                            else if (check_byte[i] == "11110")
                            {
                                display_result = display_result + "11111111" + bi_str.Substring(ij, 3);
                                ij += 3;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                            }
                            break;
                        }
                        else
                        {
                            /////한글
                            ij += temp;
                            string compare_bit = bi_str.Substring(ij, 4);
                            int han_queue_num = 0;
                            // For a lead byte in the Hangul range, the usage Hangul table is
                            // searched from the character's first bit at now_point.
                            if (compare_bit == "1010" || compare_bit == "1011" || compare_bit == "1100" || compare_bit == "1101")
                            {
                                int now_point = ij - 4;
                                han_queue_num = 0;
                                han_queue_num = h_dic.han_frq_dic_utf8.Length;  //// UTF-8로 인코딩된 한글 숫자 (3바이트)

                                for (int j = 0; j < han_queue_num; j++)
                                {
                                    int one_hangle_byte_size = h_dic.han_frq_dic_utf8[j].Length;

                                    string number = h_dic.han_frq_dic_utf8[j];

                                    if (now_point + one_hangle_byte_size > bi_str.Length)
                                    {
                                        continue;
                                    }

                                    string number_2 = bi_str.Substring(now_point, one_hangle_byte_size);

                                    if (number == number_2)
                                    {
                                        // A Hangul usage hit costs one marker bit plus the
                                        // dictionary code.
                                        display_result += (truewords + h_dic.han_frq_dic_BL_beta_usage[j]);
                                        ij = ij + (one_hangle_byte_size - 4);
                                        goto POINT_PLUS;
                                    }
                                }
                                // A miss gets the 23-bit "1111110" escape.
                                display_result = display_result + "1111110" + bi_str.Substring(ij, 4);
                                ij += 4;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                break;
                            }
                            else
                            {
                                // Other 3-byte characters get the 24-bit "11111110" escape.
                                display_result = display_result + "11111110" + bi_str.Substring(ij, 4);
                                ij += 4;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                break;
                            }
                        }
                    }
                }
            POINT_PLUS:;
            } while (ij <= bi_str.Length - 1);
            // Padding and packing follow DALLEVIA_encode_main_numdata: 1 to 8 complement bits,
            // then eight bits per byte.
            int len_fd = 8 - display_result.Length % 8;
            string now_zn = "";
            now_zn = display_result.Substring(display_result.Length - 1, 1);
            string now_zn_r = "";
            if (now_zn == "1")
            {
                now_zn_r = "0";
            }
            else
            {
                now_zn_r = "1";
            }
            for (int k = 0; k < len_fd; k++)
            {
                display_result = display_result + now_zn_r;
            }

            int power_func_2 = display_result.Length / 8;
            byte final_result = 0;
            byte[] array_final_result = new byte[power_func_2];

            // Bytes are filled in order from the start of display_result.
            for (int i = 0; i <= power_func_2 - 1; i++)
            {
                string sub_result = display_result.Substring(i * 8, 8);
                final_result = Convert.ToByte(Convert.ToInt32(sub_result, 2));
                array_final_result[i] = final_result;
            }

            return array_final_result;
        }
        /// modul drugname
        public byte[] DALLEVIA_encode_main_drugname(string input_data)
        {
            // This single-byte dictionary type is also loaded by DALLEVIA_encode_main.
            alpha_dictionary_3 b_dic = new alpha_dictionary_3();
            han_frq_dictionary_drug_name h_dic_drug = new han_frq_dictionary_drug_name();
            string truewords = "0";
            string false_dic_words = "10";
            b_dic.dictionary_setup();
            h_dic_drug.dictionary_setup();
            string[] check_byte = { "110", "1110", "11110" };
            string comma_code = "";
            string semicolon_code = "";
            StringBuilder s_bld = new StringBuilder();
            s_bld.Clear();
            string s_conv_result = "";
            byte[] result_bt = System.Text.Encoding.UTF8.GetBytes(input_data);  ////byte배열

            foreach (byte bt in result_bt)
            {
                s_conv_result = Convert.ToString(bt, 2).PadLeft(8, '0');  //// 해당 바이트 고정길이 (8비트)  0으로 채워진 2진법 표기 
                s_bld.Append(s_conv_result);
            }
            //////// 2진법 문자열 생성 과정////////////            
            string bi_str = s_bld.ToString();   //// UTF-8로 변환된 한국어가 2진수 표기로 변환되어 바이트 길이 *8만큼 표현됨
            int ij = 0;
            ////출력해 줄 최종 연산된 값. 
            string display_result;
            display_result = "";
            comma_code = "11110";
            semicolon_code = "1110";
            string comma_bits = "00101100";
            string semicolon_bits = "00111011";
            int m_len = b_dic.dic_kdcode.Length;
            do
            {
                if (bi_str[ij] == '0')
                {   ////알파코딩
                    if (ij + 8 > bi_str.Length)
                    {
                        break;
                    }
                    else if (ij + 8 == bi_str.Length)
                    {
                        // A final ';' gets the 4-bit short code without a dictionary search.
                        if (bi_str.Substring(ij, 8) == semicolon_bits)
                        {
                            display_result += semicolon_code;
                            ij = ij + 8;
                            if (ij + 8 > bi_str.Length)
                            {
                                break;
                            }
                            else { continue; }
                        }
                    }
                    else
                    {
                        // A ';' not followed by ';' takes the short code; runs of ';' go through the
                        // dictionary.
                        if (bi_str.Substring(ij, 8) == semicolon_bits && bi_str.Substring(ij + 8, 8) != semicolon_bits)
                        {
                            display_result += semicolon_code;
                            ij = ij + 8;
                            if (ij + 8 > bi_str.Length)
                            {
                                break;
                            }
                            else { continue; }
                        }
                    }
                    // ',' skips the dictionary and goes to the else branch for its 5-bit code.
                    if ((bi_str.Substring(ij, 8) != comma_bits && bi_str.Substring(ij, 8) != semicolon_bits) || (bi_str.Substring(ij, 8) == semicolon_bits && bi_str.Substring(ij + 8, 8) == semicolon_bits))
                    {
                        for (int i = 0; i < m_len; i++)
                        {
                            string queue = b_dic.dic_kdcode[i];
                            int queue_num = queue.Length;

                            if (ij + queue_num > bi_str.Length)
                            {
                                continue;
                            }

                            string now_bin = bi_str.Substring(ij, queue_num);

                            if (queue == now_bin)
                            {
                                // A single-byte hit gets marker "10" here; ij moves by the length
                                // of the matched bit string.
                                display_result = display_result + false_dic_words + b_dic.huff_kdcode[i];
                                ij = ij + queue_num;
                                goto POINT_PLUS;
                            }
                        }
                        // The fallback drops the byte's leading 0 and writes 10 bits.
                        string now_now_bi = bi_str.Substring(ij + 1, 7);
                        display_result = display_result + "110" + now_now_bi;
                        ij = ij + 8;
                    }
                    else
                    {
                        if (ij + 8 > bi_str.Length)
                        {
                            break;
                        }
                        else if (bi_str.Substring(ij, 8) == comma_bits)
                        {
                            display_result += comma_code;
                            ij = ij + 8;
                        }
                        else if (bi_str.Substring(ij, 8) == semicolon_bits)
                        {
                            display_result += semicolon_code;
                            ij = ij + 8;
                        }
                    }
                }
                else
                {////앞에 0비트가 소진된 바이트
                    if (ij >= bi_str.Length)
                    {
                        break;
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        int temp = check_byte[i].Length;
                        if (ij + temp >= bi_str.Length)
                            break;
                        if (bi_str.Substring(ij, temp) != check_byte[i])
                            continue;


                        if (i != 1)
                        {
                            ij += temp;
                            if (check_byte[i] == "110")
                            {
                                display_result = display_result + "111110" + bi_str.Substring(ij, 5);
                                ij += 5;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                            }
                            else if (check_byte[i] == "11110")
                            {
                                display_result = display_result + "11111111" + bi_str.Substring(ij, 3);
                                ij += 3;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                            }
                            break;
                        }
                        else
                        {
                            /////한글
                            ij += temp;
                            string compare_bit = bi_str.Substring(ij, 4);
                            int han_queue_num = 0;
                            // For Hangul-range lead bytes, the drug-name table is searched; other
                            // 3-byte characters go straight to the escape in the else branch.
                            if (compare_bit == "1010" || compare_bit == "1011" || compare_bit == "1100" || compare_bit == "1101")
                            {
                                int now_point = ij - 4;
                                han_queue_num = 0;
                                han_queue_num = h_dic_drug.han_frq_dic_utf8_drugname.Length;  //// UTF-8로 인코딩된 한글 숫자 (3바이트)

                                for (int j = 0; j < han_queue_num; j++)
                                {
                                    int one_hangle_byte_size = h_dic_drug.han_frq_dic_utf8_drugname[j].Length;

                                    string number = h_dic_drug.han_frq_dic_utf8_drugname[j];

                                    if (now_point + one_hangle_byte_size > bi_str.Length)
                                    {
                                        continue;
                                    }

                                    string number_2 = bi_str.Substring(now_point, one_hangle_byte_size);

                                    if (number == number_2)
                                    {
                                        // A Hangul hit gets marker "0" and the code at the same
                                        // index j.
                                        display_result += (truewords + h_dic_drug.han_frq_dic_BL_beta_drugname[j]);
                                        ij = ij + (one_hangle_byte_size - 4);
                                        goto POINT_PLUS;
                                    }
                                }
                                // A dictionary miss is copied as 16 payload bits after "1111110".
                                display_result = display_result + "1111110" + bi_str.Substring(ij, 4);
                                ij += 4;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                break;
                            }
                            else
                            {
                                // The non-Hangul-range 3-byte escape drops 8 UTF-8 marker bits and
                                // adds an 8-bit prefix.
                                display_result = display_result + "11111110" + bi_str.Substring(ij, 4);
                                ij += 4;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                break;
                            }
                        }
                    }
                }
            POINT_PLUS:;
            } while (ij <= bi_str.Length - 1);
            // This padding works as in the other methods: 1 to 8 complement bits, a full byte when
            // the length is already divisible by 8.
            int len_fd = 8 - display_result.Length % 8;
            string now_zn = "";
            now_zn = display_result.Substring(display_result.Length - 1, 1);
            string now_zn_r = "";
            if (now_zn == "1")
            {
                now_zn_r = "0";
            }
            else
            {
                now_zn_r = "1";
            }
            for (int k = 0; k < len_fd; k++)
            {
                display_result = display_result + now_zn_r;
            }

            int power_func_2 = display_result.Length / 8;
            byte final_result = 0;
            byte[] array_final_result = new byte[power_func_2];

            // Each byte is built from the next 8 characters.
            for (int i = 0; i <= power_func_2 - 1; i++)
            {
                string sub_result = display_result.Substring(i * 8, 8);
                final_result = Convert.ToByte(Convert.ToInt32(sub_result, 2));
                array_final_result[i] = final_result;
            }

            return array_final_result;
        }
        /// <summary>
        /// This method uses the full Hangul dictionary and the numdata markers: "0" for single-byte
        /// hits and "10" for Hangul hits. Every ';' gets its short code, even inside a run, so runs
        /// of ';' never reach the dictionary here.
        /// </summary>
        public byte[] DALLEVIA_encode_main(string input_data)
        {
            alpha_dictionary_3 b_dic = new alpha_dictionary_3();  //// 3바이트 까지 확인, 숫자 사전
            // The full Hangul tables are han_frq_dic_utf8 and han_frq_dic_BL_beta, read at the
            // same index.
            han_frq_dictionary_3_part_full h_dic = new han_frq_dictionary_3_part_full(); //// 3바이트 까지 확인, 한글 사전
            b_dic.dictionary_setup();
            h_dic.dictionary_setup();
            string[] check_byte = { "110", "1110", "11110" };
            string comma_code = "";
            string semicolon_code = "";
            StringBuilder s_bld = new StringBuilder();
            s_bld.Clear();
            string s_conv_result = "";
            byte[] result_bt = System.Text.Encoding.UTF8.GetBytes(input_data);  ////byte배열

            foreach (byte bt in result_bt)
            {
                s_conv_result = Convert.ToString(bt, 2).PadLeft(8, '0');  //// 해당 바이트 고정길이 (8비트)  0으로 채워진 2진법 표기 
                s_bld.Append(s_conv_result);
            }
            //////// 2진법 문자열 생성 과정////////////            
            string bi_str = s_bld.ToString();   //// UTF-8로 변환된 한국어가 2진수 표기로 변환되어 바이트 길이 *8만큼 표현됨
            int ij = 0;
            ////출력해 줄 최종 연산된 값. 
            string display_result;
            display_result = "";
            comma_code = "11110";
            semicolon_code = "1110";
            string comma_bits = "00101100";
            string semicolon_bits = "00111011";
            int m_len = b_dic.dic_kdcode.Length;
            do
            {
                if (bi_str[ij] == '0')
                {   ////알파코딩

                    // When fewer than eight bits remain, the loop stops.
                    if (ij + 8 > bi_str.Length)
                    {
                        break;
                    }
                    else if (bi_str.Substring(ij, 8) == semicolon_bits)
                    {
                        display_result += semicolon_code;
                        ij = ij + 8;
                        // If bits remain, control falls through to POINT_PLUS and the loop test.
                        if (ij + 8 > bi_str.Length)
                        {
                            break;
                        }
                    }
                    else if ((bi_str.Substring(ij, 8) != comma_bits && bi_str.Substring(ij, 8) != semicolon_bits) || (bi_str.Substring(ij, 8) == semicolon_bits && bi_str.Substring(ij + 8, 8) == semicolon_bits))
                    {
                        for (int i = 0; i < m_len; i++)
                        {
                            string queue = b_dic.dic_kdcode[i];
                            int queue_num = queue.Length;

                            if (ij + queue_num > bi_str.Length)
                            {
                                continue;
                            }

                            string now_bin = bi_str.Substring(ij, queue_num);

                            if (queue == now_bin)
                            {
                                // A single-byte hit gets marker "0" as in
                                // DALLEVIA_encode_main_numdata.
                                display_result = display_result + "0" + b_dic.huff_kdcode[i];
                                ij = ij + queue_num;
                                goto POINT_PLUS;
                            }
                        }
                        // The fallback writes "110" and seven low bits.
                        string now_now_bi = bi_str.Substring(ij + 1, 7);
                        display_result = display_result + "110" + now_now_bi;
                        ij = ij + 8;
                    }
                    else
                    {
                        // A ',' is written as the 5-bit comma code.
                        if (ij + 8 > bi_str.Length)
                        {
                            break;
                        }
                        else if (bi_str.Substring(ij, 8) == comma_bits)
                        {
                            display_result += comma_code;
                            ij = ij + 8;
                        }
                        else if (bi_str.Substring(ij, 8) == semicolon_bits)
                        {
                            display_result += semicolon_code;
                            ij = ij + 8;
                        }
                    }
                }
                else
                {////앞에 0비트가 소진된 바이트
                    if (ij >= bi_str.Length)
                    {
                        break;
                    }
                    // The lead patterns are tested in order: 2-byte, 3-byte, 4-byte.
                    for (int i = 0; i < 3; i++)
                    {
                        int temp = check_byte[i].Length;
                        if (ij + temp >= bi_str.Length)
                            break;
                        if (bi_str.Substring(ij, temp) != check_byte[i])
                            continue;


                        if (i != 1)
                        {
                            ij += temp;
                            if (check_byte[i] == "110")
                            {
                                display_result = display_result + "111110" + bi_str.Substring(ij, 5);
                                ij += 5;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                            }
                            else if (check_byte[i] == "11110")
                            {
                                display_result = display_result + "11111111" + bi_str.Substring(ij, 3);
                                ij += 3;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                                ij = ij + 2;
                                display_result += bi_str.Substring(ij, 6);
                                ij += 6;
                            }
                            break;
                        }
                        else
                        {
                            /////한글
                            ij += temp;
                            string compare_bit = bi_str.Substring(ij, 4);
                            int han_queue_num = 0;
                            // Lead bytes 0xEA to 0xED are searched in the full Hangul table; other
                            // 3-byte characters are escaped.
                            if (compare_bit == "1010" || compare_bit == "1011" || compare_bit == "1100" || compare_bit == "1101")
                            {
                                int now_point = ij - 4;
                                han_queue_num = 0;
                                han_queue_num = h_dic.han_frq_dic_utf8.Length;  //// UTF-8로 인코딩된 한글 숫자 (3바이트)

                                for (int j = 0; j < han_queue_num; j++)
                                {
                                    int one_hangle_byte_size = h_dic.han_frq_dic_utf8[j].Length;

                                    string number = h_dic.han_frq_dic_utf8[j];

                                    if (now_point + one_hangle_byte_size > bi_str.Length)
                                    {
                                        continue;
                                    }

                                    string number_2 = bi_str.Substring(now_point, one_hangle_byte_size);

                                    if (number == number_2)
                                    {
                                        // A hit writes marker "10" and the code at index j, and ij
                                        // moves to the end of the matched entry.
                                        display_result = display_result + "10" + h_dic.han_frq_dic_BL_beta[j];
                        	ij = ij + (one_hangle_byte_size - 4);
						goto POINT_PLUS;
					}
				    }
				    // A miss becomes "1111110" plus 16 payload bits.
				    display_result = display_result + "1111110" + bi_str.Substring(ij, 4);
				    ij += 4;
				    ij = ij + 2;
				    display_result += bi_str.Substring(ij, 6);
				    ij += 6;
				    ij = ij + 2;
				    display_result += bi_str.Substring(ij, 6);
				    ij += 6;
				    break;
				}
				else
				{
				    // Other 3-byte characters become "11111110" plus 16 payload bits.
				    display_result = display_result + "11111110" + bi_str.Substring(ij, 4);
				    ij += 4;
				    ij = ij + 2;
				    display_result += bi_str.Substring(ij, 6);
				    ij += 6;
				    ij = ij + 2;
				    display_result += bi_str.Substring(ij, 6);
				    ij += 6;
				    break;
				}
			    }
			}
		    }
		POINT_PLUS:;
		} while (ij <= bi_str.Length - 1);
		// Padding adds 1 to 8 complement bits, so a result already divisible by 8 gains a full
		// byte.
		int len_fd = 8 - display_result.Length % 8;
		string now_zn = "";
		now_zn = display_result.Substring(display_result.Length - 1, 1);
		string now_zn_r = "";
		if (now_zn == "1")
		{
		    now_zn_r = "0";
		}
		else
		{
		    now_zn_r = "1";
		}
		for (int k = 0; k < len_fd; k++)
		{
		    display_result = display_result + now_zn_r;
		}

		// The output has one byte per 8 characters of the padded result.
		int power_func_2 = display_result.Length / 8;
		byte final_result = 0;
		byte[] array_final_result = new byte[power_func_2];

		for (int i = 0; i <= power_func_2 - 1; i++)
		{
		    string sub_result = display_result.Substring(i * 8, 8);
            final_result = Convert.ToByte(Convert.ToInt32(sub_result, 2));
            array_final_result[i] = final_result;
        }

        return array_final_result;
    }
}
}
