using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions; // 정규표현식
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace GARLELOR
{
    /// <summary>
    /// Packs one caret- and "&amp;#"-delimited record into a byte sequence: a raw header, then
    /// sections that are each compressed and passed through BLED_ENCODER, with the size figures of
    /// the last call kept in the properties below.
    /// </summary>
    public class QR2x_BRISARIO_Encoder_Core
    {   

        /// <summary>
        /// Holds the same bytes as the list the last QR2x_Encoder call returned.
        /// </summary>
        public byte[] encoded_QR_byte { get; set; }
        public double ori_size_n { get; set; }
        public double comp_size_n { get; set; }
        /// <summary>
        /// Percent saved, rounded to two places: 1000 input bytes packed into 250 give 75.00, and
        /// output larger than input gives a negative value.
        /// </summary>
        public double ratio { get; set; }

        /// <summary>
        /// Input must hold the fixed header, then the "&amp;#" and caret fields in exactly the
        /// order read below; a missing delimiter makes IndexOf return -1, which gives a negative
        /// length and Substring throws. pw2 keys both the part3 and part4 sections, and pw4 keys
        /// both part6 and part7.
        /// </summary>
        public List<byte> QR2x_Encoder(String t, string pw1, string pw2, string pw3, string pw4)
        {
            // 필요 변수 정의
            string QRcontents = "";
            string separator = ";";
            List<byte> store_temp_byte = new List<byte>();

            // 받은 text의 양끝 trim 실행
            t = t.Trim();

            // 탭 처리
            // 엔터 처리
            t = Regex.Replace(t, "\\t|\\n|\\r", "");

            // 압축 증명 QR 생성
            int total_QRlength = 0;                                      // 전체 QR 길이를 위한 변수  

            // Taken after tabs and line breaks are removed, so it is the bound that ends the
            // repeating item loop.
            var total_length = t.Length;  // 전체 문자열 길이

            // t 에서 분리된 substring을 1, 2, 3, 4, 5로 진행함, 또한 구분자 단위로 substring을 진행함.
            int t_index1 = 0;             // 문자열 인덱스 1
            int t_index2 = 0;             // 문자열 인덱스 2
            int t_subs_length = 0;        // 치환되어질 문자열의 길이

            // part 1 실행
            string part1_total_length = t.Substring(t_index1, 10).Trim();   // total_length 부분
            // The first 10 characters are the length field and the next 2 the product code; both
            // are trimmed, so the header can be shorter than 12 bytes.
            t_index1 = t_index1 + 10;
            QRcontents = QRcontents + part1_total_length;

            string part1_product_code = t.Substring(t_index1, 2).Trim();    // product_code 부분
            t_index1 = t_index1 + 2;
            QRcontents = QRcontents + part1_product_code;

            total_QRlength = total_QRlength + QRcontents.Length;

            // Skips two header characters that are not stored.
            t_index1 = t_index1 + 2;                                     // 부족한 char 길이 (0) 2byte를 채우기 위함. 

            // byte로 하나 전부 담기.
            byte[] byte_part1 = System.Text.Encoding.Default.GetBytes(QRcontents);
            // The header is stored raw with no length prefix, so a reader must know its size by
            // other means.
            store_temp_byte.AddRange(byte_part1);
            string part2 = "";

            // part2 실행 (가변길이)
            // @가 compress 끝 , &#가 관능기 parsing 끝
            var t_indexOf_end_code = t.IndexOf("&#", t_index1);           // t_index1 위치로 부터 시작하여 문자열 길이
            // Part2 runs from the end of the header up to the first "&#" after it.
            t_subs_length = t_indexOf_end_code - t_index1;               // -- 길이
            string part2_package_code = t.Substring(t_index1, t_subs_length).Trim();
            t_index1 = t_index1 + t_subs_length;
            // "@" ends each section string before it is compressed.
            part2 = part2 + part2_package_code + "@";

            // part2 관능기 압축 진행
            // byte code로 처리 후 변환해서 위의 byte 코드에 담아둠

            var num_compressor = new GARLELOR.num_compressor();

            byte[] byte_part2 = num_compressor.num_compress(part2).ToArray();  
            // The encoded length must fit in the one-byte prefix added next; Convert.ToByte throws
            // OverflowException above 255, which stops the whole encode.
            byte[] encoded_zip_hex = BLED_ENCODER.Encode(byte_part2.ToArray(), pw1);

            // 이하 encoded_zip_hex의 길이는 한 바이트에 담겨야 하므로 만약 embed시 size 확인
            store_temp_byte.Add(System.Convert.ToByte(encoded_zip_hex.Length));              // 255를 넘지 않아야 함.
            store_temp_byte.AddRange(encoded_zip_hex);

            // Steps over the "&#" that ends part2.
            t_index1 = t_index1 + 2;

            // 관능기 처리 및 함수부 압축부 (part3)
            string part3_content = "";                                    // 실질적 contents 담는 변수
            string part3_function = "";                                   // 함수부 담는 변수

            // ^ (caret) 구분자 1
            t_index2 = t.IndexOf('^', t_index1);                           // 다음 caret 위치
            t_subs_length = t_index2 - t_index1;                           // ^~^ 길이
            string part3_A = t.Substring(t_index1, t_subs_length).Trim();  // substring
            t_index1 = t_index1 + t_subs_length;
            part3_content = part3_content + part3_A;

            t_index1 = t_index1 + 1;

            // (caret) 구분자2 
            t_index2 = t.IndexOf('^', t_index1);                           // 다음 caret 위치
            t_subs_length = t_index2 - t_index1;                           // ^~^ 길이
            string part3_B = t.Substring(t_index1, t_subs_length).Trim();  // substring
            t_index1 = t_index1 + t_subs_length;
            part3_content = part3_content + part3_B;

            t_index1 = t_index1 + 1;

            // (caret) 구분자3
            t_index2 = t.IndexOf('^', t_index1);                            // 다음 caret 위치
            t_subs_length = t_index2 - t_index1;                            // ^~^ 길이
            string part3_C = t.Substring(t_index1, t_subs_length).Trim();   // substring
            t_index1 = t_index1 + t_subs_length;
            part3_function = part3_function + part3_C + separator;

            t_index1 = t_index1 + 1;
            // (caret) 구분자4
            t_index2 = t.IndexOf('^', t_index1);                           // 다음 caret 위치
            t_subs_length = t_index2 - t_index1;                           // ^~^ 길이
            string part3_D = t.Substring(t_index1, t_subs_length).Trim();  // substring
            // Advances by 2 rather than by the field length, and field E below advances by 1, so
            // the following search position depends on these fixed steps and not on where each
            // field actually ended.
            t_index1 = t_index1 + 2;
            part3_content = part3_content + part3_D + separator;

            t_index1 = t_index1 + 1;
            // (caret) 구분자5
            t_index2 = t.IndexOf('^', t_index1);                            // 다음 caret 위치
            t_subs_length = t_index2 - t_index1;                            // ^~^ 길이
            string part3_E = t.Substring(t_index1, t_subs_length).Trim();   // substring
            t_index1 = t_index1 + 1;
            part3_content = part3_content + part3_E;

            t_index1 = t_index1 + 1;
            // (caret) 구분자6
            t_index2 = t.IndexOf('^', t_index1);                            // 다음 caret 위치
            t_subs_length = t_index2 - t_index1;                            // ^~^ 길이
            string part3_F = t.Substring(t_index1, t_subs_length).Trim();   // substring
            t_index1 = t_index1 + t_subs_length;
            part3_content = part3_content + part3_F;

            t_index1 = t_index1 + 1;
            // (caret) 구분자7
            t_index2 = t.IndexOf('^', t_index1);                            // 다음 caret 위치
            t_subs_length = t_index2 - t_index1;                            // ^~^ 길이
            string part3_G = t.Substring(t_index1, t_subs_length).Trim();  // substring
            t_index1 = t_index1 + t_subs_length;
            part3_content = part3_content + part3_G + separator;

            t_index1 = t_index1 + 1;
            // (caret) 구분자8
            t_index2 = t.IndexOf('^', t_index1);                            // 다음 caret 위치
            t_subs_length = t_index2 - t_index1;                            // ^~^ 길이
            string part3_H = t.Substring(t_index1, t_subs_length).Trim();   // substring
            t_index1 = t_index1 + t_subs_length;
            part3_content = part3_content + part3_H;

            t_index1 = t_index1 + 1;

            // (caret) 구분자9
            t_index2 = t.IndexOf('^', t_index1);                            // 다음 caret 위치
            t_subs_length = t_index2 - t_index1;                            // ^~^ 길이
            string part3_I = t.Substring(t_index1, t_subs_length).Trim();  // substring
            part3_function = part3_function + part3_I + separator;
            t_index1 = t_index1 + t_subs_length;
            t_index1 = t_index1 + 1;

            // (caret) 구분자10
            t_index2 = t.IndexOf('^', t_index1);                            // 다음 caret 위치
            t_subs_length = t_index2 - t_index1;                            // ^~^ 길이
            string part3_J = t.Substring(t_index1, t_subs_length).Trim();  // substring
            part3_content = part3_content + part3_J;
            t_index1 = t_index1 + t_subs_length;
            t_index1 = t_index1 + 1;

            // Trailing "@" ends the section.
            part3_content = part3_content + "@";
            // 관능기 처리 및 함수부 압축부 완료. 

            byte[] byte_part3 = num_compressor.num_compress(part3_content).ToArray();  // string ->  byte
            // Shares pw2 with part4.
            byte[] encoded_byte_part3 = BLED_ENCODER.Encode(byte_part3.ToArray(), pw2);   // byte -> byte 코드 변환

            // 이하 encoded_byte_part3의 길이는 한 바이트에 담겨야 하므로 만약 embed시 size 확인
            store_temp_byte.Add(System.Convert.ToByte(encoded_byte_part3.Length));   // 255를 넘지 않아야 함.
            store_temp_byte.AddRange(encoded_byte_part3);

            // 4) 함수부 처리 (part4)
            // &#까지 함수부 마지막 문구 처리

            var t_indexOf_fourth_code = t.IndexOf("&#", t_index1);           // t_index1 위치로 부터 시작하여 문자열 길이
            // The last function field ends at "&#" rather than at a caret.
            t_subs_length = t_indexOf_fourth_code - t_index1;
            part3_function = part3_function + t.Substring(t_index1, t_subs_length).Trim() + separator;
            t_index1 = t_index1 + t_subs_length;
            
            part3_function = part3_function + "@";

            // The function fields use Compression_QR2x rather than num_compressor.
            var largestToken = Compression_QR2x.Compress_by_ver(part3_function);  //테스트 자료를 인코딩한다
            byte[] byte_part4_2 = largestToken.ToArray();
            byte[] encoded_byte_part4 = BLED_ENCODER.Encode(byte_part4_2.ToArray(), pw2);   // byte -> byte 코드 변환

            // 이하 encoded_byte_part4의 길이는 한 바이트에 담겨야 하므로 만약 embed시 size 확인
            store_temp_byte.Add(System.Convert.ToByte(encoded_byte_part4.Length));   // 255를 넘지 않아야 함.
            store_temp_byte.AddRange(encoded_byte_part4);
   
            // Steps over the "&#" that ends the function fields.
            t_index1 = t_index1 + 2;


            // 5) part5
            string part5 = "";

            t_index2 = t.IndexOf('^', t_index1);                                   // ^ 위치
            t_subs_length = t_index2 - t_index1;                                   // ^~^ 길이
            string part5_A = t.Substring(t_index1, t_subs_length).Trim();
            t_index1 = t_index1 + t_subs_length;
            part5 = part5 + part5_A + separator;

            t_index1 = t_index1 + 1;                                                // 캐럿 이동 (^)
            t_index2 = t.IndexOf('^', t_index1);                                   // ^ 위치
            t_subs_length = t_index2 - t_index1;                                   // ^~^ 길이
            string part5_B = t.Substring(t_index1, t_subs_length).Trim();
            t_index1 = t_index1 + t_subs_length;
            part5 = part5 + part5_B + separator;

            t_index1 = t_index1 + 1;                                                // 캐럿 이동 (^)
            t_index2 = t.IndexOf('^', t_index1);                                   // ^ 위치
            t_subs_length = t_index2 - t_index1;                                   // ^~^ 길이
            string part5_C = t.Substring(t_index1, t_subs_length).Trim();
            t_index1 = t_index1 + t_subs_length;
            part5 = part5 + part5_C + separator;

            t_index1 = t_index1 + 1;                                                // 캐럿 이동 (^)
            t_index2 = t.IndexOf('^', t_index1);                                   // ^ 위치
            t_subs_length = t_index2 - t_index1;                                   // ^~^ 길이
            string part5_D = t.Substring(t_index1, t_subs_length).Trim();
            t_index1 = t_index1 + t_subs_length;
            part5 = part5 + part5_D + separator;

            t_index1 = t_index1 + 1;                                                // 캐럿 이동 (^)
            // The fifth field of part5 ends at "&#", which opens the repeating item list.
            t_index2 = t.IndexOf("&#", t_index1);                                  // &# 위치
            t_subs_length = t_index2 - t_index1;                                   // ^~&# 길이
            string part5_E = t.Substring(t_index1, t_subs_length).Trim();
            t_index1 = t_index1 + t_subs_length;
            part5 = part5 + part5_E + separator;
            t_index1 = t_index1 + 2;

            part5 = part5 + "@";

            byte[] byte_part5 = num_compressor.num_compress(part5).ToArray();  // string ->  byte
            byte[] encoded_byte_part5 = BLED_ENCODER.Encode(byte_part5.ToArray(), pw3);   // byte -> byte 코드 변환

            // 이하 encoded_byte_part5의 길이는 한 바이트에 담겨야 하므로 만약 embed시 size 확인
            store_temp_byte.Add(System.Convert.ToByte(encoded_byte_part5.Length));   // 255를 넘지 않아야 함.
            store_temp_byte.AddRange(encoded_byte_part5);


            // 6) 약품별 반복부 (part6)
            string part6_item_name = "";
            string part6_drugname = "";
            string part6_pharmcode_pharmname = "";
            string part6_flag = "";
            string part6_flag_first = "";
            string part6_flag_second = "";
            string part6_flag_last = "";
            string part6_pharmcode = "";
            string part6_product_step_position = "";
            string part6_sales_year = "";
            string part6_etc = "";
            string part6_contents = "";
            int number_of_data = 0;                                        // 약품 종류 갯수 계산

            // Each pass reads six caret fields for one item and runs until the index reaches the
            // input length, so it always runs at least once.
            do
            {
                t_index2 = t.IndexOf('^', t_index1);                                   // ^ 위치
                t_subs_length = t_index2 - t_index1;                                   // ^~^ 길이
                string item_name = t.Substring(t_index1, t_subs_length).Trim();
                // A non-empty name gives up its first two and last characters as flags; a name
                // shorter than 3 characters makes Substring throw.
                if (!string.IsNullOrEmpty(item_name))
                {
                    // 앞 2자리와 마지막 1자리는 flag로 분리
                    string flag_first = item_name.Substring(0, 1);
                    string flag_second = item_name.Substring(1, 1);
                    string flag_last = item_name.Substring(item_name.Length - 1, 1);
                    item_name = item_name.Substring(2, item_name.Length - 3);
                    part6_flag_first = part6_flag_first + flag_first;
                    part6_flag_second = part6_flag_second + flag_second;
                    part6_flag_last = part6_flag_last + flag_last;
                }
                else
                {
                    // An empty name stores a separator in each flag column so the columns keep one
                    // entry per item.
                    part6_flag_first = part6_flag_first + separator;
                    part6_flag_second = part6_flag_second + separator;
                    part6_flag_last = part6_flag_last + separator;
                }
                t_index1 = t_index1 + t_subs_length;
                part6_item_name = part6_item_name + item_name + separator;

                t_index1 = t_index1 + 1;                                                // 캐럿 이동 (^)
                t_index2 = t.IndexOf('^', t_index1);                                   // ^ 위치
                t_subs_length = t_index2 - t_index1;                                   // ^~^ 길이
                string drugname = t.Substring(t_index1, t_subs_length).Trim();
                t_index1 = t_index1 + t_subs_length;
                part6_drugname = part6_drugname + drugname + separator;

                t_index1 = t_index1 + 1;                                                // 캐럿 이동 (^)
                t_index2 = t.IndexOf('^', t_index1);                                   // ^ 위치
                t_subs_length = t_index2 - t_index1;                                   // ^~^ 길이
                string pharmcode = t.Substring(t_index1, t_subs_length).Trim();
                t_index1 = t_index1 + t_subs_length;
                // A pharmcode holding both "#" and "!" splits into code, name (between "#" and
                // "!") and flag (after "!"); if "!" comes before "#" the length goes negative and
                // Substring throws. Codes without both marks add an empty entry to the name
                // and flag lists, so those lists keep one entry per item.
                if (pharmcode.IndexOf("#") >= 0 && pharmcode.IndexOf("!") >= 0)
                {
                    int pharmcode_original_position = pharmcode.IndexOf("#");         // "#" 위치
                    int flag_position = pharmcode.IndexOf("!");                       // "!" 위치
                    int original_product_data_length = pharmcode.Length;              // 전체 길이

                    string original_pharmcode = pharmcode.Substring(0, pharmcode_original_position);  // 실제 약품코드
                    part6_pharmcode = part6_pharmcode + original_pharmcode + separator;

                    string original_pharm_name = pharmcode.Substring(pharmcode_original_position + 1, flag_position - pharmcode_original_position - 1);  // # 와 ! 사이
                    string flag_original_pharm_name = pharmcode.Substring(flag_position + 1, original_product_data_length - flag_position - 1);  // ! 이후

                    part6_pharmcode_pharmname = part6_pharmcode_pharmname + original_pharm_name + separator;    // 약품코드에서 #($pharmname) ! ($flag)
                    part6_flag = part6_flag + flag_original_pharm_name + separator;
                }
                else
                {
                    part6_pharmcode = part6_pharmcode + pharmcode + separator;
                    part6_pharmcode_pharmname = part6_pharmcode_pharmname + separator;
                    part6_flag = part6_flag + separator;
                }

                t_index1 = t_index1 + 1;                                                // 캐럿 이동 (^)
                t_index2 = t.IndexOf('^', t_index1);                                   // ^ 위치
                t_subs_length = t_index2 - t_index1;                                   // ^~^ 길이
                string product_step_position = t.Substring(t_index1, t_subs_length).Trim();
                t_index1 = t_index1 + t_subs_length;
                part6_product_step_position = part6_product_step_position + product_step_position + separator;

                t_index1 = t_index1 + 1;                                                // 캐럿 이동 (^)
                t_index2 = t.IndexOf('^', t_index1);                                   // ^ 위치
                // A missing caret here means the last field, so the read runs to the end of the
                // input.
                if (t_index2 == -1)
                {
                    t_index2 = t.Length;
                }
                t_subs_length = t_index2 - t_index1;                                   // ^~^ 길이
                string sales_year = t.Substring(t_index1, t_subs_length).Trim();
                t_index1 = t_index1 + t_subs_length;
                part6_sales_year = part6_sales_year + sales_year + separator;

                // 판매년도가 끝이면 etc 는 빈 값
                t_index1 = Math.Min(t_index1 + 1, t.Length);                            // 캐럿 이동 (^)
                t_index2 = t.IndexOf('^', t_index1);                                   // ^ 위치
                if (t_index2 == -1)
                {
                    t_index2 = t.Length;
                }
                t_subs_length = t_index2 - t_index1;                                   // ^~^ 길이
                string etc = t.Substring(t_index1, t_subs_length).Trim();
                t_index1 = t_index1 + t_subs_length;
                part6_etc = part6_etc + etc + separator;

                t_index1 = t_index1 + 1;                                                // 캐럿 이동 (^)
                // Counts items read, including items whose name is empty.
                number_of_data++;
            } while (t_index1 < total_length);

            // 약품 종류 십진수 카운트 및 각 항목 연결
            part6_contents = part6_contents + number_of_data.ToString() + separator;
            part6_contents += part6_flag_first;
            part6_contents += part6_flag_second;
            part6_contents += part6_flag_last;
            part6_contents += part6_item_name;
            part6_contents += part6_pharmcode;
            part6_contents += part6_product_step_position;
            part6_contents += part6_sales_year;
            part6_contents += part6_etc;
            part6_contents += part6_pharmcode_pharmname;
            part6_contents += "@";

            // Encoding.Default depends on the system code page, so the bytes differ from one
            // machine to another.
            byte[] byte_part6 = System.Text.Encoding.Default.GetBytes(part6_contents);          // byte 변환

            using (var msInput = new MemoryStream(byte_part6, writable: false))
            using (var msOutput = new MemoryStream())   //- 압축본을 담을 스트림
            {
                using (var deflateStream = new DeflateStream(msOutput, CompressionLevel.Optimal))
                {
                    msInput.CopyTo(deflateStream);        //- 입력스트림을 압축해서 압축본 스트림에 씀
                    // Closing flushes the last deflate block into msOutput; ToArray before this
                    // would return incomplete data. msOutput stays readable after the close.
                    deflateStream.Close();                //- Close를 통해서 압축본 flush가 일어나도록 함.

                    var best_compressed = msOutput.ToArray();

                    byte[] encoded_byte_part6 = BLED_ENCODER.Encode(best_compressed.ToArray(), pw4);   // byte -> byte 코드 변환
                    
                    // 이하 encoded_byte_part6의 길이는 한 바이트에 담겨야 하므로 만약 embed시 size 확인
                    store_temp_byte.Add(System.Convert.ToByte(encoded_byte_part6.Length));   // 255를 넘지 않아야 함.
                    store_temp_byte.AddRange(encoded_byte_part6);
                }
            }

            // 약품명 + flag 처리
            part6_drugname += part6_flag;
            part6_drugname += "@";

            var largestToken4 = Compression_QR2x.Compress_by_ver_drugname(part6_drugname);  //테스트 자료를 인코딩한다
            byte[] byte_part7 = largestToken4.ToArray();
            byte[] encoded_byte_part7 = BLED_ENCODER.Encode(byte_part7.ToArray(), pw4);   // byte -> byte 코드 변환

            // The last section has no length prefix, so a reader takes all remaining bytes as
            // part7.
            store_temp_byte.AddRange(encoded_byte_part7);

            // 압축율 계산
            var t_length = System.Text.Encoding.Default.GetBytes(t).Length.ToString();
            var comp_length = store_temp_byte.Count.ToString();
            ori_size_n = Convert.ToDouble(t_length);                                      //t byte length 받음
            comp_size_n = Convert.ToDouble(comp_length);                                  // encoded t byte  length 받음
            // An empty input is already rejected by the header Substring, so ori_size_n is never
            // zero here.
            ratio = Math.Round(((ori_size_n - comp_size_n) / ori_size_n) * 100, 2);       // 수식 계산

            encoded_QR_byte = store_temp_byte.ToArray();                                  // 최종 압축 코드
            return store_temp_byte;
        }
    }
}
