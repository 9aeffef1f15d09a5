/*
 * Unpacks a list of byte or ushort values into three compressed text blocks and rewrites their
 * semicolon-separated fields into one delimited message string. Every method reads a drug count at
 * index 0, then a length-prefixed template block, then a length-prefixed receipt block, then a
 * drug block whose length field differs between methods. Mode 0 hands the drug block to
 * Decompression_QR2x. Any other mode inflates it with DeflateStream, like the first two blocks.
 * Fields are picked by fixed offsets plus per-drug strides driven by the count, then joined in a
 * fixed order behind segment tags. QR2x_AutoInput_Decoder_NORLADOR emits '¿'-separated segments,
 * the other three '♪'-separated values under '♬' tags, and the ushort variant may rewrite index 1
 * of the caller's list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace GARLELOR
{
    /// <summary>
    /// Holds the decoders. Each method walks its input list from index 0 with its own local cursor
    /// cn, and none of them shares state with another.
    /// </summary>
    public class QR2x_AutoInput_Decoder_Core
    {
        public string ori_msg { get; set; }

        public string match_flag { get; set; }

        /// <summary>
        /// Decodes a layout where each block length is a single byte and the template has 17 fixed
        /// fields. Each dose is rebuilt from characters of the last template field. The result is
        /// '¿'-separated segments with one RXD entry per drug and a closing SHD tag. numFlag must
        /// agree with the field counts in all three texts, or an index past the end of a split
        /// array throws.
        /// </summary>
        public string QR2x_AutoInput_Decoder_NORLADOR(List<byte> FinalResult, int mode)
        {
            // -------- 独自部分 --------

            // テンプレート用データを復元
            int cn = 0;
            // Element 0 is the drug count that bounds every per-drug loop below. Element 1 is the
            // template length, so the compressed template can be at most 255 bytes here.
            int numFlag = FinalResult[cn]; cn++;
            int len1 = FinalResult[cn]; cn++;
            // GetRange throws if fewer than len1 elements follow the cursor. cn then jumps past
            // the block, so the next length sits at the new cn. Example: a header of 2, 40 puts
            // the template at indices 2 to 41 and the receipt length at index 42.
            byte[] data1 = FinalResult.GetRange(cn, len1).ToArray();
            cn = cn + len1;

            string sp = "";
            // The block is read as raw DEFLATE data by DeflateStream, with no zlib or gzip header
            // in front. The writable flag has no effect because the stream is only read.
            var input1 = new MemoryStream(data1, true);
            var output1 = new MemoryStream();

            using (var f = new DeflateStream(input1, CompressionMode.Decompress)) //DeflateStreamの解凍とMamoryStreamの配列化の応用
            {
                f.CopyTo(output1);
                var result1 = output1.ToArray();
                // Encoding.Default turns the inflated bytes into text, so the result depends on
                // the platform default encoding and must match the encoding used when the text was
                // compressed.
                sp = Encoding.Default.GetString(result1);
            }

            // レセプトデータを復元
            int len2 = FinalResult[cn]; cn++;
            // The receipt length is the element right after the template block. Anything after the
            // third block is never read.
            byte[] data2 = FinalResult.GetRange(cn, len2).ToArray();
            cn = cn + len2;

            string msg_receipt = "";
            var input2 = new MemoryStream(data2, true);
            var output2 = new MemoryStream();

            // The receipt is inflated exactly like the template, and corrupt data makes CopyTo
            // throw to the caller.
            using (var f = new DeflateStream(input2, CompressionMode.Decompress))
            {
                f.CopyTo(output2);
                var result2 = output2.ToArray();
                msg_receipt = Encoding.Default.GetString(result2);
            }

            // 薬剤情報から使用量を除いたもの
            int len3 = FinalResult[cn]; cn++;
            // In this method the drug block length is always one element, whatever the mode. The
            // other decoders add a high part in mode 0.
            byte[] data3 = FinalResult.GetRange(cn, len3).ToArray();
            cn = cn + len3;

            string msg_drug_without_nation = "";
            // Mode 0 copies the block into a new list and passes it to
            // Decompression_QR2x.DeCompress_by_ver_usage. Any other mode inflates it with
            // DeflateStream.
            if (mode == 0)
            {
                List<byte> FinalResult2 = new List<byte>();
                foreach (byte b in data3)
                {
                    FinalResult2.Add(b);
                }
                msg_drug_without_nation = Decompression_QR2x.DeCompress_by_ver_usage(FinalResult2);
            }
            else
            {
                var input3 = new MemoryStream(data3, true);
                var output3 = new MemoryStream();
                using (var f = new DeflateStream(input3, CompressionMode.Decompress))
                {
                    f.CopyTo(output3);
                    var result3 = output3.ToArray();
                    msg_drug_without_nation = Encoding.Default.GetString(result3);
                }
            }

            // テンプレート用データを分割
            string[] words = sp.Split(';');                             //「；」の区切りによって各文字列をword配列に格納する

            // Fields 0 to 16 are fixed. With numFlag drugs the template must hold at least 17 + 7
            // × numFlag fields.
            string s_hospital_code = words[0];                          // 機関コード
            string s_hospital_tel = words[1];                           // 機関_TEL
            string h_department_code = words[2];                       // 診療科コード
            string h_department_name = words[3];                        // 診療科名称
            string h_bms = words[4];                                    // 保険制度
            string pr_medical_nothing = words[5];                       // 氏名_英字
            string pr_patient_nothing = words[6];                       // 患者ID
            string pr_sex = words[7];                                   // 性別
            string pr_year = words[8];                                  // 生年月日(年）
            string pr_month = words[9];                                 // 生年月日(月）
            string pr_day = words[10];                                  // 生年月日(日）
            string last_date = words[11];                               // 最終来院日
            string pr_patient_number = words[12];                       // 受付番号
            string pr_s_set = words[13];                                // 入外区分
            string pr_finish = words[14];                               // 状態
            string pr_judge = words[15];                                // 処方箋発行可能フラグ
            string pr_elen = words[16];                                 // 年齢

            List<string> drug = new List<string>();                     // 薬剤コード
            List<string> drug_ip = new List<string>();                  // 薬剤IP
            List<string> drug_daicom = new List<string>();              // 薬剤DAICOM
            List<string> drug_doseamount = new List<string>();          // 投与量
            List<string> drug_unit = new List<string>();                // 単位
            List<string> drug_use = new List<string>();                 // 用法
            List<string> drug_bmsf = new List<string>();                // 保険適応判定
            List<string> drug_atc1 = new List<string>();                // ATCコード
            List<string> drug_atc2 = new List<string>();                // ATCコード
            // Each drug takes seven consecutive fields starting at 17. For drug i = 1 these are
            // indices 24 to 30.
            for (int i = 0; i < numFlag; i++)
            {
                drug.Add(words[17 + i * 7]);
                drug_ip.Add(words[18 + i * 7]);
                drug_daicom.Add(words[19 + i * 7]);
                drug_doseamount.Add(words[20 + i * 7]);
                drug_unit.Add(words[21 + i * 7]);
                drug_use.Add(words[22 + i * 7]);
                drug_bmsf.Add(words[23 + i * 7]);
            }

            // The last template field supplies one prefix character and one suffix character per
            // dose, consumed in order by the cursor s. It needs at least 2 × numFlag characters,
            // or indexing throws.
            int lastNumer = words.Length;
            string lastWord = words[lastNumer - 1];
            int s = 0;

            // The first numFlag characters are prefixed to the doses in drug order. Example:
            // numFlag 2, last field "abcd", doses "5" and "10" become "a5" and "b10".
            for (int i = 0; i < numFlag; i++)
            {
                string s6 = drug_doseamount[i];
                s6 = (Convert.ToString(lastWord[s])) + s6;
                drug_doseamount[i] = s6;
                s += 1;
            }

            // s carries on from numFlag, so the next numFlag characters are appended. The example
            // becomes "a5c" and "b10d".
            for (int i = 0; i < numFlag; i++)
            {
                string s6 = drug_doseamount[i];
                s6 += (Convert.ToString(lastWord[s]));
                drug_doseamount[i] = s6;
                s += 1;
            }


            // ----- 独自部分おわり ------
            // ここから↓本来のコード


            List<string> s3_drug_doseamount3 = new List<string>();
            //file3の文字列情報を処理

            string[] words3_3 = msg_receipt.Split(';');                 //file3の「；」の区切りによって各文字列をword3_3配列に格納する
            // Receipt text has five fixed fields followed by one value per drug at 5 + i, so it
            // needs at least 5 + numFlag fields.
            string s3_kk_diagnosis_date = words3_3[0];                  // 疾病開始年月日
            string s3_kk_st_date = words3_3[1];                         // 疾病開始年月日（ワ）
            string s3_kk_st_naiyou= words3_3[2];                        // 疾病開始年月日（内容)
            string s3_kk_st_dangan = words3_3[3];                       // 疾病開始年月日（男女）
            string s3_kk_st_nenrei = words3_3[4];                       // 疾病開始年月日（年齢）
            for (int i = 0; i < numFlag; i++)
            {
                s3_drug_doseamount3.Add(words3_3[5 + i]);
            }

            // 薬剤情報から使用量を除いたものを分割
            string[] words3 = msg_drug_without_nation.Split(';');
            // Drug text has eight fixed fields, then two per drug at 8 + 2i and 9 + 2i. With two
            // drugs it must hold at least 12 fields.
            string s3_drug_code = words3[0];                          // 医薬品コード
            string s3_drug_name = words3[1];                          // 品名             
            string s3_maker_code = words3[2];                         // 製剤メーカーコード 
            string s3_maker_name = words3[3];                         // 製剤メーカー名 
            string s3_drug_yakka = words3[4];                         // 薬価
            string s3_drug_unit = words3[5];                          // 単位
            string s3_drug_type = words3[6];                          // 医薬品の種類
            string s3_drug_type_name = words3[7];                     // 医薬品の種類(名称)

            List<string> s3_pno = new List<string>();                 // 医薬品通番
            List<string> s3_drug_tno = new List<string>();            // 医薬品通番（換算後）
            for (int i = 0; i < numFlag; i++)
            {
                s3_pno.Add(words3[8 + i * 2]);
                s3_drug_tno.Add(words3[9 + i * 2]);
            }

            // dv separates values in the output. Field text is not escaped, so a '¿' inside a
            // value reads the same as a separator.
            string dv = "¿";

            // Each segment ends with a value and no separator, and the next tag is written
            // directly after it. A department code "01" is therefore followed by "FAC¿" as
            // "01FAC¿".
            string rx_out = "MSH" + dv;
            rx_out += s_hospital_code + dv;
            rx_out += s_hospital_tel + dv;
            // MSH mixes sources: receipt field 0 sits between the template telephone and the
            // department code.
            rx_out += s3_kk_diagnosis_date + dv;
            rx_out += h_department_code;

            rx_out += "FAC" + dv;
            rx_out += h_department_name + dv;
            rx_out += s3_drug_code + dv;
            rx_out += s3_drug_name + dv;
            rx_out += h_bms + dv;
            rx_out += pr_medical_nothing + dv;
            rx_out += s3_kk_st_date;

            rx_out += "PRD" + dv;
            rx_out += s3_maker_code + dv;
            rx_out += s3_maker_name + dv;
            rx_out += pr_patient_nothing;

            rx_out += "PID" + dv;
            rx_out += s3_drug_yakka + dv;
            rx_out += pr_sex;

            rx_out += "ORC" + dv;
            rx_out += pr_year + dv;
            rx_out += pr_month + dv;
            rx_out += pr_day + dv;
            rx_out += s3_kk_st_naiyou + dv;
            rx_out += last_date + dv;
            rx_out += s3_drug_unit + dv;
            rx_out += s3_drug_type;

            rx_out += "DG1" + dv;
            rx_out += s3_kk_st_dangan + dv;
            rx_out += s3_kk_st_nenrei;

            rx_out += "IN1" + dv;
            rx_out += pr_patient_number + dv;
            rx_out += pr_s_set + dv;
            rx_out += pr_finish + dv;
            rx_out += pr_judge + dv;
            rx_out += s3_drug_type_name + dv;
            rx_out += pr_elen + dv;

            // Six more separators follow the last IN1 value, giving empty trailing fields before
            // the line break.
            rx_out += dv;
            rx_out += dv;
            rx_out += dv;
            rx_out += dv;
            rx_out += dv;
            rx_out += dv;

            // A CRLF divides the header segments from the drug entries, and the first RXD tag is
            // written before the loop.
            rx_out += "\r\n";
            rx_out += "RXD" + dv;

            // Each drug writes ten values and then opens the next RXD tag. The string therefore
            // always ends with a spare "RXD¿", even when numFlag is 0.
            for (int i = 0; i < numFlag; i++)
            {
                // The dose written here is the rebuilt string from the two character loops above.
                rx_out += drug[i] + dv;
                rx_out += drug_ip[i] + dv;
                rx_out += drug_daicom[i] + dv;
                rx_out += drug_doseamount[i] + dv;
                rx_out += s3_pno[i] + dv;
                rx_out += drug_unit[i] + dv;
                rx_out += drug_use[i] + dv;
                rx_out += drug_bmsf[i] + dv;
                // Receipt dose i and drug-text pair i are matched to template drug i by position
                // only.
                rx_out += s3_drug_doseamount3[i] + dv;
                rx_out += s3_drug_tno[i];
                rx_out += "RXD" + dv;
            }
            // Dropping the last four characters removes that spare "RXD¿", three letters plus the
            // one-character separator. Example with one drug: "...tnoRXD¿" becomes "...tno".
            rx_out = rx_out.Substring(0, rx_out.Length - 4);
            // The SHD tag and a trailing separator end the message.
            rx_out += "SHD" + dv;

            return rx_out;
        }

        /// <summary>
        /// Decodes a list of ushort values, each narrowed to its low 8 bits before inflating. If
        /// the first template inflation yields nothing, it retries with larger lengths. It then
        /// uses the 18-field template layout and the '♬'/'♪' output shared with
        /// QR2x_AutoInput_Decoder_Byte and QR2x_AutoInput_Decoder.
        /// </summary>
        public static string QR2x_AutoInput_Decoder_Ushort(List<ushort> FinalResult, int mode)
        {

            // -------- 独自部分 --------

            // テンプレート用データを復元
            int cn = 0;
            // As ushort values the count and template length can exceed 255, which the byte
            // decoders cannot represent.
            int numFlag = FinalResult[cn]; cn++;
            int len1 = FinalResult[cn]; cn++;
            ushort[] data1 = FinalResult.GetRange(cn, len1).ToArray();
            cn = cn + len1;

            string sp = "";
            // The (byte) cast in Array.ConvertAll keeps only the low 8 bits of each element, so
            // 300 becomes 44.
            var input1 = new MemoryStream((Array.ConvertAll(data1, b => (byte)b)), true);
            var output1 = new MemoryStream();
            using (var f = new DeflateStream(input1, CompressionMode.Decompress)) //DeflateStreamの解凍とMamoryStreamの配列化の応用
            {
                f.CopyTo(output1);

                //ここから 前バイトのbyteの値から置き換えていく方法
                if (output1.Length == 0)
                {
                    // An empty result is taken as a length that is too short. 256 is added to the
                    // stored length and the block is re-read from index 2. Example: if 44 elements
                    // inflate to nothing, 300 is tried next. Only an empty result triggers this;
                    // an exception from CopyTo leaves the method. The write goes into the caller's
                    // list, so the adjusted length remains there after return.
                    FinalResult[1] += 256;//変更した数値を
                    cn = 0;
                    numFlag = FinalResult[cn]; cn++;
                    len1 = FinalResult[cn]; cn++;
                    data1 = FinalResult.GetRange(cn, len1).ToArray();
                    cn = cn + len1;

                    sp = "";
                    input1 = new MemoryStream((Array.ConvertAll(data1, b => (byte)b)), true);
                    // Output goes into the same output1, which is still empty at this point, so
                    // the retried bytes start at position 0.
                    using (var f2 = new DeflateStream(input1, CompressionMode.Decompress)) //DeflateStreamの解凍とMamoryStreamの配列化の応用
                    {
                        f2.CopyTo(output1);

                        if (output1.Length == 0)
                        {
                            // A third and last attempt adds another 256, giving the original
                            // length plus 512. If that attempt is also empty, sp ends as an empty
                            // string.
                            FinalResult[1] += 256;//変更した数値を
                            cn = 0;
                            numFlag = FinalResult[cn]; cn++;
                            len1 = FinalResult[cn]; cn++;
                            data1 = FinalResult.GetRange(cn, len1).ToArray();
                            cn = cn + len1;

                            sp = "";
                            input1 = new MemoryStream((Array.ConvertAll(data1, b => (byte)b)), true);
                            using (var f3 = new DeflateStream(input1, CompressionMode.Decompress))
                            {
                                f3.CopyTo(output1);
                            }
                        }

                    }
                }
                //ここまで

                var result1 = Array.ConvertAll(output1.ToArray(), b => (ushort)b);
                // Widening to ushort and narrowing back leaves the inflated bytes unchanged. cn
                // now points past whichever template length was used last.
                sp = Encoding.Default.GetString(Array.ConvertAll(result1, b => (byte)b));
            }

            // レセプトデータを復元
            int len2 = FinalResult[cn]; cn++;
            ushort[] data2 = FinalResult.GetRange(cn, len2).ToArray();
            cn = cn + len2;

            string msg_receipt = "";
            // The receipt is inflated once, with no retry.
            var input2 = new MemoryStream((Array.ConvertAll(data2, b => (byte)b)), true);
            var output2 = new MemoryStream();

            using (var f = new DeflateStream(input2, CompressionMode.Decompress))
            {
                f.CopyTo(output2);
                var result2 = Array.ConvertAll(output2.ToArray(), b => (ushort)b);
                msg_receipt = Encoding.Default.GetString(Array.ConvertAll(result2, b => (byte)b));
            }
            // 薬剤情報から使用量を除いたもの
            int len3 = mode == 0 ? FinalResult[cn++] : 0;   // mode 0 만 두 단위 길이
            // In mode 0 the drug block length spans two elements, with len3 as the high part and
            // tmpBit as the low part. In other modes len3 is 0 and only tmpBit counts.
            int tmpBit = FinalResult[cn]; cn++;

            string tmpBit_BL = Convert.ToString(len3, 2).PadLeft(8, '0');
            string tmpBit_BR = Convert.ToString(tmpBit, 2).PadLeft(8, '0');

            string tmpAdd_bit = tmpBit_BL + tmpBit_BR;

            // The two parts are joined as 8-digit binary strings and parsed as 16 bits. Example: 1
            // and 44 give "00000001" + "00101100" = 300. Convert.ToInt16 reads a leading 1 as
            // negative, so 128 and 0 give −32768, which GetRange rejects. A part above 255
            // lengthens the string past 16 digits, which Convert.ToInt16 also rejects.
            int tmpAdd_bit_int = Convert.ToInt16(tmpAdd_bit, 2);

            ushort[] data3 = FinalResult.GetRange(cn, tmpAdd_bit_int).ToArray();
            // cn moves past the drug block; nothing after it is read.
            cn = cn + tmpAdd_bit_int;

            string msg_drug_without_nation = "";
            if (mode == 0)
            {

                List<ushort> FinalResult2 = new List<ushort>();
                foreach (ushort b in data3)
                {
                    // Each element is cast to byte and stored back as a ushort, so values above
                    // 255 lose their high bits before DeCompress_by_ver_usage_ushort receives
                    // them.
                    byte tb = (byte)b;
                    FinalResult2.Add(tb);
                }
                msg_drug_without_nation = Decompression_QR2x.DeCompress_by_ver_usage_ushort(FinalResult2);
            }
            else
            {
                // Modes other than 0 inflate the block directly, again narrowing each element to a
                // byte.
                var input3 = new MemoryStream((Array.ConvertAll(data3, b => (byte)b)), true);
                var output3 = new MemoryStream();
                using (var f = new DeflateStream(input3, CompressionMode.Decompress))
                {
                    f.CopyTo(output3);
                    var result3 = Array.ConvertAll(output3.ToArray(), b => (ushort)b);
                    msg_drug_without_nation = Encoding.Default.GetString(Array.ConvertAll(result3, b => (byte)b));
                }
            }
            // テンプレート用データを分割
            string[] words3 = sp.Split(';');
            // The template has 18 fixed fields here. Index 17, pr_other, goes into the PRES
            // segment.
            string s_hospital_code = words3[0];                          // 機関コード
            string s_hospital_tel = words3[1];                          // 機関_TEL
            string h_department_code = words3[2];                       // 診療科コード
            string h_department_name = words3[3];                       // 診療科名称
            string h_bms = words3[4];                       // 保険制度
            string pr_medical_nothing = words3[5];                       // 氏名_英字
            string pr_patient_nothing = words3[6];                       // 患者ID
            string pr_sex = words3[7];                       // 性別
            string pr_year = words3[8];                       // 生年月日(年）
            string pr_month = words3[9];                       // 生年月日(月）
            string pr_day = words3[10];                      // 生年月日(日）
            string last_date = words3[11];                      // 最終来院日
            string pr_patient_number = words3[12];                      // 受付番号
            string pr_s_set = words3[13];                      // 入外区分
            string pr_finish = words3[14];                      // 状態
            string pr_judge = words3[15];                      // 処方箋発行可能フラグ
            string pr_elen = words3[16];                      // 年齢
            string pr_other = words3[17];

            List<string> drug = new List<string>();                     // 薬剤コード
            List<string> drug_ip = new List<string>();                  // 薬剤IP
            List<string> drug_daicom = new List<string>();              // 薬剤DAICOM
            List<string> drug_doseamount = new List<string>();          // 投与量
            List<string> drug_unit = new List<string>();                // 単位
            List<string> drug_use = new List<string>();                 // 用法
            List<string> drug_bmsf = new List<string>();                // 保険適応判定
            List<string> drug_atc1 = new List<string>();                // ATCコード
            // Seven fields per drug start at index 18, so drug i uses 18 + 7i through 24 + 7i.
            // Unlike QR2x_AutoInput_Decoder_NORLADOR, no dose is read from this block; the seventh
            // slot fills drug_atc1.
            for (int i = 0; i < numFlag; i++)
            {
                drug.Add(words3[18 + i * 7]);
                drug_ip.Add(words3[19 + i * 7]);
                drug_daicom.Add(words3[20 + i * 7]);
                drug_unit.Add(words3[21 + i * 7]);
                drug_use.Add(words3[22 + i * 7]);
                drug_bmsf.Add(words3[23 + i * 7]);
                drug_atc1.Add(words3[24 + i * 7]);                       // ATCコード
            }
            List<string> s3_drug_doseamount3 = new List<string>();

            string[] words3_3 = msg_receipt.Split(';');                 //file3の「；」の区切りによって各文字列をword3_3配列に格納する
            string s3_kk_diagnosis_date   = words3_3[0];                // 疾病開始年月日
            string s3_kk_st_date          = words3_3[1];                // 疾病開始年月日（ワ）
            string s3_kk_st_naiyou        = words3_3[2];                // 疾病開始年月日（内容)
            string s3_kk_st_dangan        = words3_3[3];                // 疾病開始年月日（男女）
            // Receipt text has four fixed fields, then one dose per drug at 4 + i.
            for (int i = 0; i < numFlag; i++)
            {
                s3_drug_doseamount3.Add(words3_3[4 + i]);
            }
            List<string> s3_pno = new List<string>();                // 医薬品通番
            List<string> s3_drug_tno = new List<string>();           // 医薬品通番（換算後）
            List<string> s3_drug_unit_conversion = new List<string>();// 換算単位
            List<string> s3_drug_doseamount = new List<string>();    // 投与量
            List<string> s3_drug_unit2 = new List<string>();         // 投与量単位

            string[] words3_1 = msg_drug_without_nation.Split(';');
            string s3_drug_code      = words3_1[0];                  // 医薬品コード
            string s3_drug_name      = words3_1[1];                  // 品名             
            string s3_maker_code     = words3_1[2];                  // 製剤メーカーコード 
            string s3_maker_name     = words3_1[3];                  // 製剤メーカー名 
            string s3_drug_yakka = words3_1[4];                      // 薬価
            string s3_drug_unit = words3_1[5];                       // 単位
            string s3_drug_type = words3_1[6];                       // 医薬品の種類
            string s3_drug_type_name = words3_1[7];                  // 医薬品の種類(名称)
            string s3_drug_comp = words3_1[8];                       // 医薬品人数
            string s3_drug_comp_name = words3_1[9];                  // 医薬品人数(名称)

            // Drug text has ten fixed fields and five per drug at 10 + 5i, so two drugs need at
            // least 20 fields.
            for (int i = 0; i < numFlag; i++)
            {
                s3_pno.Add(words3_1[10 + i * 5]);
                s3_drug_tno.Add(words3_1[11 + i * 5]);
                s3_drug_unit_conversion.Add(words3_1[12 + i * 5]);
                s3_drug_doseamount.Add(words3_1[13 + i * 5]);
                s3_drug_unit2.Add(words3_1[14 + i * 5]);
            }

            //  送信データ作成


            string dv = "♪";

            // Values from the three texts are interleaved in a fixed order. Positions carry the
            // meaning, so moving or adding a line shifts every later field.
            string rx_out = "♬BASE" + dv;
            rx_out += s_hospital_code + dv;
            rx_out += s_hospital_tel + dv;
            rx_out += h_department_code + dv;
            // BASE already ends with a value from the drug text, so even the first segment depends
            // on all three decoded blocks.
            rx_out += s3_drug_unit + dv;
            rx_out += "♬HOSP" + dv;
            rx_out += h_department_name + dv;
            rx_out += s3_drug_name + dv;
            rx_out += h_bms + dv;
            rx_out += pr_medical_nothing + dv;
            rx_out += s3_kk_diagnosis_date + dv;
            rx_out += s3_maker_code + dv;
            rx_out += s3_drug_code + dv;
            rx_out += pr_patient_nothing + dv;
            rx_out += s3_drug_type + dv;
            rx_out += "♬CUST" + dv;
            rx_out += s3_maker_name + dv;
            rx_out += pr_sex + dv;
            rx_out += pr_year + dv;
            rx_out += pr_month + dv;
            rx_out += s3_drug_yakka + dv;
            rx_out += pr_day + dv;
            rx_out += s3_drug_type_name + dv;
            rx_out += "♬PRES" + dv;
            rx_out += last_date + dv;
            rx_out += s3_kk_st_date + dv;
            rx_out += pr_patient_number + dv;
            rx_out += pr_s_set + dv;
            rx_out += s3_kk_st_naiyou + dv;
            rx_out += pr_finish + dv;
            rx_out += pr_judge + dv;
            rx_out += pr_elen + dv;
            rx_out += pr_other + dv;
            rx_out += s3_kk_st_dangan + dv;
            rx_out += s3_drug_comp + dv;
            rx_out += s3_drug_comp_name + dv;
            rx_out += "♬DOSE" + dv;
        // Each drug adds thirteen values after the DOSE tag. Nothing marks where one drug ends, so
        // the count of thirteen is the only boundary.
        for (int i = 0; i < numFlag; i++)
            {
                rx_out += drug[i] + dv;
                rx_out += drug_ip[i] + dv;
                rx_out += drug_daicom[i] + dv;
                rx_out += s3_pno[i] + dv;
                rx_out += drug_unit[i] + dv;
                rx_out += drug_use[i] + dv;
                rx_out += drug_bmsf[i] + dv;
                rx_out += drug_atc1[i] + dv;
                rx_out += s3_drug_doseamount3[i] + dv;
                rx_out += s3_drug_tno[i] + dv;
                rx_out += s3_drug_unit_conversion[i] + dv;
                rx_out += s3_drug_doseamount[i] + dv;
                rx_out += s3_drug_unit2[i] + dv;
            }
            // There is no closing tag or trimming. The string ends with the last value's
            // separator, or with "♬DOSE♪" when numFlag is 0.
            return rx_out;
        }

        /// <summary>
        /// Byte-list variant with the same layout and output as the ushort decoder but no length
        /// retry. It ignores an exception while inflating the template instead.
        /// </summary>
        public static string QR2x_AutoInput_Decoder_Byte(List<byte> FinalResult, int mode)
        {
            // -------- 独自部分 --------

            // テンプレート用データを復元
            int cn = 0;
            int numFlag = FinalResult[cn]; cn++;
            int len1 = FinalResult[cn]; cn++;
            byte[] data1 = FinalResult.GetRange(cn, len1).ToArray();
            cn = cn + len1;

            string sp = "";            
            var input1 = new MemoryStream(data1, true);
            var output1 = new MemoryStream();

            using (var f = new DeflateStream(input1, CompressionMode.Decompress)) //DeflateStreamの解凍とMamoryStreamの配列化の応用
            {
                //データが見つかりません。ゼロバイトが渡された場合に発生する?
                //try catch文でエラーが出ても続行するように

                try
                {
                    // An exception while inflating the template is caught and discarded. sp then
                    // holds whatever bytes reached output1 before the failure, possibly none, and
                    // the template indexing below decides whether the call succeeds.
                    f.CopyTo(output1);
                }
                catch(Exception e)
                {

                }

                var result1 = output1.ToArray();
                sp = Encoding.Default.GetString(result1);
            }

            // レセプトデータを復元
            int len2 = FinalResult[cn]; cn++;
            byte[] data2 = FinalResult.GetRange(cn, len2).ToArray();
            cn = cn + len2;

            string msg_receipt = "";
            var input2 = new MemoryStream(data2, true);
            var output2 = new MemoryStream();

            using (var f = new DeflateStream(input2, CompressionMode.Decompress))
            {
                f.CopyTo(output2);
                var result2 = output2.ToArray();
                msg_receipt = Encoding.Default.GetString(result2);
            }

            // 薬剤情報から使用量を除いたもの
            int len3 = mode == 0 ? FinalResult[cn++] : 0;   // mode 0 만 두 단위 길이
            // Bytes cannot exceed 255, so the joined length reaches up to 65535 in mode 0 and 255
            // otherwise. Values from 32768 upward parse as negative.
            int tmpBit = FinalResult[cn]; cn++;
            string tmpBit_BL = Convert.ToString(len3, 2).PadLeft(8, '0');
            string tmpBit_BR = Convert.ToString(tmpBit, 2).PadLeft(8, '0');
            string tmpAdd_bit = tmpBit_BL + tmpBit_BR;
            int tmpAdd_bit_int = Convert.ToInt16(tmpAdd_bit, 2);

            byte[] data3 = FinalResult.GetRange(cn, tmpAdd_bit_int).ToArray();
            cn = cn + tmpAdd_bit_int;

            string msg_drug_without_nation = "";            

            if (mode == 0)
            {
                List<byte> FinalResult2 = new List<byte>();

                foreach (byte b in data3)
                {
                    FinalResult2.Add(b);
                }

                // Mode 0 hands a copied list to DeCompress_by_ver_usage, the same helper
                // QR2x_AutoInput_Decoder_NORLADOR uses.
                msg_drug_without_nation = Decompression_QR2x.DeCompress_by_ver_usage(FinalResult2);
            }
            else
            {
                var input3 = new MemoryStream(data3, true);
                var output3 = new MemoryStream();
                using (var f = new DeflateStream(input3, CompressionMode.Decompress))
                {
                    f.CopyTo(output3);
                    var result3 = output3.ToArray();
                    msg_drug_without_nation = Encoding.Default.GetString(result3);
                }
            }

            // テンプレート用データを分割
            string[] words3 = sp.Split(';');
            string s_hospital_code   = words3[0];                          // 機関コード
            string s_hospital_tel    = words3[1];                          // 機関_TEL
            string h_department_code = words3[2];                       // 診療科コード
            string h_department_name = words3[3];                       // 診療科名称
            string h_bms             = words3[4];                       // 保険制度
            string pr_medical_nothing = words3[5];                       // 氏名_英字
            string pr_patient_nothing = words3[6];                       // 患者ID
            string pr_sex = words3[7];                       // 性別
            string pr_year = words3[8];                       // 生年月日(年）
            string pr_month = words3[9];                       // 生年月日(月）
            string pr_day = words3[10];                       // 生年月日(日）
            string last_date = words3[11];                       // 最終来院日
            string pr_patient_number = words3[12];                       // 受付番号
            string pr_s_set = words3[13];                       // 入外区分
            string pr_finish = words3[14];                       // 状態
            string pr_judge = words3[15];                       // 処方箋発行可能フラグ
            string pr_elen = words3[16];                       // 年齢
            string pr_other = words3[17];

            List<string> drug = new List<string>();                     // 薬剤コード
            List<string> drug_ip = new List<string>();                  // 薬剤IP
            List<string> drug_daicom = new List<string>();              // 薬剤DAICOM
            List<string> drug_doseamount = new List<string>();          // 投与量
            List<string> drug_unit = new List<string>();                // 単位
            List<string> drug_use = new List<string>();                 // 用法
            List<string> drug_bmsf = new List<string>();                // 保険適応判定
            List<string> drug_atc1 = new List<string>();                // ATCコード
            // The template split follows the ushort decoder: 18 fixed fields, then seven per drug
            // from index 18.
            for (int i = 0; i < numFlag; i++)
            {
                drug.Add        (words3[18 + i * 7]);
                drug_ip.Add     (words3[19 + i * 7]);
                drug_daicom.Add (words3[20 + i * 7]);
                drug_unit.Add   (words3[21 + i * 7]);
                drug_use.Add    (words3[22 + i * 7]);
                drug_bmsf.Add   (words3[23 + i * 7]);
                drug_atc1.Add   (words3[24 + i * 7]);                       // ATCコード
            }
            List<string> s3_drug_doseamount3 = new List<string>();
            string[] words3_3 = msg_receipt.Split(';');                 //file3の「；」の区切りによって各文字列をword3_3配列に格納する
            string s3_kk_diagnosis_date = words3_3[0];                // 疾病開始年月日
            string s3_kk_st_date = words3_3[1];                // 疾病開始年月日（ワ）
            string s3_kk_st_naiyou = words3_3[2];                // 疾病開始年月日（内容)
            string s3_kk_st_dangan = words3_3[3];                // 疾病開始年月日（男女）
            for (int i = 0; i < numFlag; i++)
            {
                s3_drug_doseamount3.Add(words3_3[4 + i]);
            }
            List<string> s3_pno = new List<string>();                // 医薬品通番
            List<string> s3_drug_tno = new List<string>();           // 医薬品通番（換算後）
            List<string> s3_drug_unit_conversion = new List<string>();// 換算単位
            List<string> s3_drug_doseamount = new List<string>();    // 投与量
            List<string> s3_drug_unit2 = new List<string>();         // 投与量単位

            string[] words3_1 = msg_drug_without_nation.Split(';');
            string s3_drug_code = words3_1[0];                        // 医薬品コード
            string s3_drug_name = words3_1[1];                        // 品名             
            string s3_maker_code = words3_1[2];                        // 製剤メーカーコード 
            string s3_maker_name = words3_1[3];                        // 製剤メーカー名 
            string s3_drug_yakka = words3_1[4];                        // 薬価
            string s3_drug_unit = words3_1[5];                        // 単位
            string s3_drug_type = words3_1[6];                        // 医薬品の種類
            string s3_drug_type_name = words3_1[7];                        // 医薬品の種類(名称)
            string s3_drug_comp = words3_1[8];                        // 医薬品人数
            string s3_drug_comp_name = words3_1[9];                        // 医薬品人数(名称)
            for (int i = 0; i < numFlag; i++)
            {
                s3_pno.Add(words3_1[10 + i * 5]);
                s3_drug_tno.Add(words3_1[11 + i * 5]);
                s3_drug_unit_conversion.Add(words3_1[12 + i * 5]);
                s3_drug_doseamount.Add(words3_1[13 + i * 5]);
                s3_drug_unit2.Add(words3_1[14 + i * 5]);
            }

            string dv = "♪";

            string rx_out = "♬BASE" + dv;
            rx_out += s_hospital_code + dv;
            rx_out += s_hospital_tel + dv;
            rx_out += h_department_code + dv;
            rx_out += s3_drug_unit + dv;
            rx_out += "♬HOSP" + dv;
            rx_out += h_department_name + dv;
            rx_out += s3_drug_name + dv;
            rx_out += h_bms + dv;
            rx_out += pr_medical_nothing + dv;
            rx_out += s3_kk_diagnosis_date + dv;
            rx_out += s3_maker_code + dv;
            rx_out += s3_drug_code + dv;
            rx_out += pr_patient_nothing + dv;
            rx_out += s3_drug_type + dv;
            rx_out += "♬CUST" + dv;
            rx_out += s3_maker_name + dv;
            rx_out += pr_sex + dv;
            rx_out += pr_year + dv;
            rx_out += pr_month + dv;
            rx_out += s3_drug_yakka + dv;
            rx_out += pr_day + dv;
            rx_out += s3_drug_type_name + dv;
            rx_out += "♬PRES" + dv;
            rx_out += last_date + dv;
            rx_out += s3_kk_st_date + dv;
            rx_out += pr_patient_number + dv;
            rx_out += pr_s_set + dv;
            rx_out += s3_kk_st_naiyou + dv;
            rx_out += pr_finish + dv;
            rx_out += pr_judge + dv;
            rx_out += pr_elen + dv;
            rx_out += pr_other + dv;
            rx_out += s3_kk_st_dangan + dv;
            rx_out += s3_drug_comp + dv;
            rx_out += s3_drug_comp_name + dv;
            rx_out += "♬DOSE" + dv;
        // Drug entries carry the same thirteen values per drug as the ushort decoder, so both
        // produce identical text from the same decoded fields.
        for (int i = 0; i < numFlag; i++)
            {
                rx_out += drug[i] + dv;
                rx_out += drug_ip[i] + dv;
                rx_out += drug_daicom[i] + dv;
                rx_out += s3_pno[i] + dv;
                rx_out += drug_unit[i] + dv;
                rx_out += drug_use[i] + dv;
                rx_out += drug_bmsf[i] + dv;
                rx_out += drug_atc1[i] + dv;
                rx_out += s3_drug_doseamount3[i] + dv;
                rx_out += s3_drug_tno[i] + dv;
                rx_out += s3_drug_unit_conversion[i] + dv;
                rx_out += s3_drug_doseamount[i] + dv;
                rx_out += s3_drug_unit2[i] + dv;
            }
            // Like the ushort decoder, the result ends with a separator and has no closing tag.
            return rx_out;
        }

	/// <summary>
	/// Byte-list decoder with the same layout and output as QR2x_AutoInput_Decoder_Byte. Here a
	/// failure while inflating any of the three blocks is not caught and leaves the method.
	/// </summary>
	public static string QR2x_AutoInput_Decoder(List<byte> FinalResult, int mode)
        {
            // -------- 独自部分 --------

            // テンプレート用データを復元
            int cn = 0;
            int numFlag = FinalResult[cn]; cn++;
            int len1 = FinalResult[cn]; cn++;
            byte[] data1 = FinalResult.GetRange(cn, len1).ToArray();
            cn = cn + len1;

            string sp = "";
            var input1 = new MemoryStream(data1, true);
            var output1 = new MemoryStream();

            using (var f = new DeflateStream(input1, CompressionMode.Decompress)) //DeflateStreamの解凍とMamoryStreamの配列化の応用
            {
                // With no try block here, corrupt template data makes CopyTo throw to the caller
                // instead of leaving sp partly filled.
                f.CopyTo(output1);
                var result1 = output1.ToArray();
                sp = Encoding.Default.GetString(result1);
            }

            // レセプトデータを復元
            int len2 = FinalResult[cn]; cn++;
            byte[] data2 = FinalResult.GetRange(cn, len2).ToArray();
            cn = cn + len2;

            string msg_receipt = "";
            var input2 = new MemoryStream(data2, true);
            var output2 = new MemoryStream();

            using (var f = new DeflateStream(input2, CompressionMode.Decompress))
            {
                f.CopyTo(output2);
                var result2 = output2.ToArray();
                msg_receipt = Encoding.Default.GetString(result2);
            }

            // 薬剤情報から使用量を除いたもの
            int len3 = mode == 0 ? FinalResult[cn++] : 0;   // mode 0 만 두 단위 길이
            int tmpBit = FinalResult[cn]; cn++;
            string tmpBit_BL = Convert.ToString(len3, 2).PadLeft(8, '0');
            string tmpBit_BR = Convert.ToString(tmpBit, 2).PadLeft(8, '0');
            string tmpAdd_bit = tmpBit_BL + tmpBit_BR;
            // Same two-part length as the other decoders: mode 0 reads a high and a low element,
            // other modes only the low one.
            int tmpAdd_bit_int = Convert.ToInt16(tmpAdd_bit, 2);

            byte[] data3 = FinalResult.GetRange(cn, tmpAdd_bit_int).ToArray();
            cn = cn + tmpAdd_bit_int;

            string msg_drug_without_nation = "";

            if (mode == 0)
            {
                List<byte> FinalResult2 = new List<byte>();

                foreach (byte b in data3)
                {
                    FinalResult2.Add(b);
                }

                // Mode 0 decodes the drug block through
                // Decompression_QR2x.DeCompress_by_ver_usage, as in the byte decoders above.
                msg_drug_without_nation = Decompression_QR2x.DeCompress_by_ver_usage(FinalResult2);
            }
            else
            {
                var input3 = new MemoryStream(data3, true);
                var output3 = new MemoryStream();
                using (var f = new DeflateStream(input3, CompressionMode.Decompress))
                {
                    f.CopyTo(output3);
                    var result3 = output3.ToArray();
                    msg_drug_without_nation = Encoding.Default.GetString(result3);
                }
            }
            // テンプレート用データを分割
            string[] words3 = sp.Split(';');
            string s_hospital_code = words3[0];                          // 機関コード
            string s_hospital_tel = words3[1];                          // 機関_TEL
            string h_department_code = words3[2];                       // 診療科コード
            string h_department_name = words3[3];                       // 診療科名称
            string h_bms = words3[4];                       // 保険制度
            string pr_medical_nothing = words3[5];                       // 氏名_英字
            string pr_patient_nothing = words3[6];                       // 患者ID
            string pr_sex = words3[7];                       // 性別
            string pr_year = words3[8];                       // 生年月日(年）
            string pr_month = words3[9];                       // 生年月日(月）
            string pr_day = words3[10];                       // 生年月日(日）
            string last_date = words3[11];                       // 最終来院日
            string pr_patient_number = words3[12];                       // 受付番号
            string pr_s_set = words3[13];                       // 入外区分
            string pr_finish = words3[14];                       // 状態
            string pr_judge = words3[15];                       // 処方箋発行可能フラグ
            string pr_elen = words3[16];                       // 年齢
            string pr_other = words3[17];

            List<string> drug = new List<string>();                     // 薬剤コード
            List<string> drug_ip = new List<string>();                  // 薬剤IP
            List<string> drug_daicom = new List<string>();              // 薬剤DAICOM
            List<string> drug_doseamount = new List<string>();          // 投与量
            List<string> drug_unit = new List<string>();                // 単位
            List<string> drug_use = new List<string>();                 // 用法
            List<string> drug_bmsf = new List<string>();                // 保険適応判定
            List<string> drug_atc1 = new List<string>();                // ATCコード
            for (int i = 0; i < numFlag; i++)
            {
                drug.Add(words3[18 + i * 7]);
                drug_ip.Add(words3[19 + i * 7]);
                drug_daicom.Add(words3[20 + i * 7]);
                drug_unit.Add(words3[21 + i * 7]);
                drug_use.Add(words3[22 + i * 7]);
                drug_bmsf.Add(words3[23 + i * 7]);
                drug_atc1.Add(words3[24 + i * 7]);                       // ATCコード
            }
            List<string> s3_drug_doseamount3 = new List<string>();
            string[] words3_3 = msg_receipt.Split(';');                 //file3の「；」の区切りによって各文字列をword3_3配列に格納する
            string s3_kk_diagnosis_date = words3_3[0];                // 疾病開始年月日
            string s3_kk_st_date = words3_3[1];                // 疾病開始年月日（ワ）
            string s3_kk_st_naiyou = words3_3[2];                // 疾病開始年月日（内容)
            string s3_kk_st_dangan = words3_3[3];                // 疾病開始年月日（男女）
            for (int i = 0; i < numFlag; i++)
            {
                s3_drug_doseamount3.Add(words3_3[4 + i]);
            }
            List<string> s3_pno = new List<string>();                // 医薬品通番
            List<string> s3_drug_tno = new List<string>();           // 医薬品通番（換算後）
            List<string> s3_drug_unit_conversion = new List<string>();// 換算単位
            List<string> s3_drug_doseamount = new List<string>();    // 投与量
            List<string> s3_drug_unit2 = new List<string>();         // 投与量単位

            string[] words3_1 = msg_drug_without_nation.Split(';');
            string s3_drug_code = words3_1[0];                        // 医薬品コード
            string s3_drug_name = words3_1[1];                        // 品名             
            string s3_maker_code = words3_1[2];                        // 製剤メーカーコード 
            string s3_maker_name = words3_1[3];                        // 製剤メーカー名 
            string s3_drug_yakka = words3_1[4];                        // 薬価
            string s3_drug_unit = words3_1[5];                        // 単位
            string s3_drug_type = words3_1[6];                        // 医薬品の種類
            string s3_drug_type_name = words3_1[7];                        // 医薬品の種類(名称)
            string s3_drug_comp = words3_1[8];                        // 医薬品人数
            string s3_drug_comp_name = words3_1[9];                        // 医薬品人数(名称)
            for (int i = 0; i < numFlag; i++)
            {
                s3_pno.Add(words3_1[10 + i * 5]);
                s3_drug_tno.Add(words3_1[11 + i * 5]);
                s3_drug_unit_conversion.Add(words3_1[12 + i * 5]);
                s3_drug_doseamount.Add(words3_1[13 + i * 5]);
                s3_drug_unit2.Add(words3_1[14 + i * 5]);
            }

            string dv = "♪";

            string rx_out = "♬BASE" + dv;
            rx_out += s_hospital_code + dv;
            rx_out += s_hospital_tel + dv;
            rx_out += h_department_code + dv;
            rx_out += s3_drug_unit + dv;
            rx_out += "♬HOSP" + dv;
            rx_out += h_department_name + dv;
            rx_out += s3_drug_name + dv;
            rx_out += h_bms + dv;
            rx_out += pr_medical_nothing + dv;
            rx_out += s3_kk_diagnosis_date + dv;
            rx_out += s3_maker_code + dv;
            rx_out += s3_drug_code + dv;
            rx_out += pr_patient_nothing + dv;
            rx_out += s3_drug_type + dv;
            rx_out += "♬CUST" + dv;
            rx_out += s3_maker_name + dv;
            rx_out += pr_sex + dv;
            rx_out += pr_year + dv;
            rx_out += pr_month + dv;
            rx_out += s3_drug_yakka + dv;
            rx_out += pr_day + dv;
            rx_out += s3_drug_type_name + dv;
            rx_out += "♬PRES" + dv;
            rx_out += last_date + dv;
            rx_out += s3_kk_st_date + dv;
            rx_out += pr_patient_number + dv;
            rx_out += pr_s_set + dv;
            rx_out += s3_kk_st_naiyou + dv;
            rx_out += pr_finish + dv;
            rx_out += pr_judge + dv;
            rx_out += pr_elen + dv;
            rx_out += pr_other + dv;
            rx_out += s3_kk_st_dangan + dv;
            rx_out += s3_drug_comp + dv;
            rx_out += s3_drug_comp_name + dv;
            rx_out += "♬DOSE" + dv;
        // Writes the same thirteen values per drug as the other '♪' decoders, in the same order.
        for (int i = 0; i < numFlag; i++)
            {
                rx_out += drug[i] + dv;
                rx_out += drug_ip[i] + dv;
                rx_out += drug_daicom[i] + dv;
                rx_out += s3_pno[i] + dv;
                rx_out += drug_unit[i] + dv;
                rx_out += drug_use[i] + dv;
                rx_out += drug_bmsf[i] + dv;
                rx_out += drug_atc1[i] + dv;
                rx_out += s3_drug_doseamount3[i] + dv;
                rx_out += s3_drug_tno[i] + dv;
                rx_out += s3_drug_unit_conversion[i] + dv;
                rx_out += s3_drug_doseamount[i] + dv;
                rx_out += s3_drug_unit2[i] + dv;
        }
        // The string ends with a separator; no checksum or terminator is added.
        return rx_out;
        }
    }
}
