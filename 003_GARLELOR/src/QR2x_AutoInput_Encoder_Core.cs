/*
 * Turns one separator-delimited text record into a compact packed form. Fields are picked out by
 * position, and in the first encoder also by literal marker words. They are sorted into three
 * ';'-terminated group strings, fac_type, img_type and others_type, and a trailing run of repeated
 * blocks is parsed in a loop that appends to the same groups. Each group is then compressed and
 * written after a length prefix, behind a leading block count, giving [count][fac length][fac
 * data][img length][img data][others length][others data]. The fac and img groups are raw-deflated
 * in every encoder, while the others group goes through Compression_QR2x.Compress_by_ver_usage
 * when mode is 0 and through deflate otherwise. The encoders differ in input layout, separator
 * substitution, element type and length-prefix width, and each keeps its working state in locals,
 * so they can be called independently and in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Compression;
using System.IO;

namespace GARLELOR
{
    /// <summary>
    /// Groups four encoders that share one output shape, a count followed by three length-prefixed
    /// groups, but expect different input layouts. In each method the order of the appends and the
    /// width of each length prefix define that method's output format, so any reordering changes
    /// what a reader of the output must expect.
    /// </summary>
    public class QR2x_AutoInput_Encoder_Core
    {
        public byte[] encoded_QR_byte {set; get;}

        public double ori_size_n { get; set; }
        public double comp_size_n { get; set; }
        public double ratio { get; set;}

        /// <summary>
        /// Parses the marker-tagged layout. After mapping "¿" to ";", fields are read between
        /// consecutive separators, and the literal words FAC, PRD, PID, ORC, DG1, IN1, RXD and SHD
        /// act as anchors that end some fields and are then skipped. The result is [block
        /// count][fac length][fac data][img length][img data][others length][others data], with
        /// every length a single byte. A missing separator or marker makes IndexOf return -1, and
        /// the next Substring call then throws ArgumentOutOfRangeException.
        /// </summary>
        public List<byte> QR2x_AutoInput_Encoder_NORLADOR(string input_data, int mode)
        {
            string full_input_data = input_data;
            String fulldata_tmp = full_input_data;
            // Every "¿" becomes ";", so it counts as a separator in every later search. A field
            // value that itself contains "¿" is split in two and shifts every later positional
            // field by one. A null input already fails here with NullReferenceException.
            fulldata_tmp = fulldata_tmp.Replace("¿", ";");

            // Each accumulator collects values in a fixed order, each value terminated by ';'.
            // That order is the content of the compressed group, so moving a field to another
            // group or reordering the appends changes the encoded format.
            string fac_type = "";
            string img_type = "";
            string others_type = "";
            int data_loc_cur_ptr = 0;
            // The search starts at index 1, so a ';' at index 0 is not seen. The leading segment
            // up to the first separator found is never stored. An empty input throws here, because
            // a start index of 1 is beyond the end of an empty string.
            int data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);

            // tableid
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            // A positional field is the text strictly between two consecutive separators. With
            // data_loc_cur_ptr 4 and data_loc_next 9, Substring(5, 4) takes indexes 5 through 8.
            // Adjacent separators give an empty field that is still written as "" followed by ";".
            string tableid = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            // fac_type receives, in order: tableid, userid, pac_bar, faccount, facsub, facspec,
            // prd_last, pid_last, orc1, orc2, orc3, orc5, in1_1 to in1_4 and in1_6. After that
            // come the per-block values from the loop and finally the collected first and last
            // characters.
            fac_type = fac_type + tableid + ";";

            // userid
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string userid = fulldata_tmp.Substring(data_loc_cur_ptr + 1 , data_loc_next - data_loc_cur_ptr - 1);
            fac_type = fac_type + userid + ";";

            // ord_num
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string ord_num = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            // img_type receives ord_num first, then fac_last, orc4, dg1_1 and dg1_last, and after
            // those one hname9 value per block.
            img_type = img_type + ord_num + ";";

            //pac_bar
            data_loc_cur_ptr = data_loc_next;
            // pac_bar runs from the separator up to the literal "FAC", not up to the next ';'. Any
            // separators in front of the marker therefore stay inside the value. For "…;ab;FAC;…"
            // pac_bar is "ab;", and if several fields precede the marker they all end up in this
            // one value.
            data_loc_next = fulldata_tmp.IndexOf("FAC", data_loc_cur_ptr + 1);
            string pac_bar = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            // With the example above, fac_type gains "ab;;". A reader that splits this group on
            // ';' sees an extra empty entry whenever a separator precedes the marker.
            fac_type = fac_type + pac_bar + ";";

            // FAC
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            // faccount
            data_loc_cur_ptr = data_loc_next;
            // The cursor now sits on the first ';' after the FAC marker. The marker and any text
            // between it and that separator are dropped, and faccount is the field that follows.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string faccount = fulldata_tmp.Substring(data_loc_cur_ptr + 1 , data_loc_next - data_loc_cur_ptr - 1);
            fac_type = fac_type + faccount + ";";

            //facno
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string facno = fulldata_tmp.Substring(data_loc_cur_ptr + 1 , data_loc_next - data_loc_cur_ptr - 1);
            // others_type receives, in order: facno, facmajor, prd1, prd2, pid1, orc6, orc_last
            // and in1_5. It then gets hname5 and entire_dog_count from each block.
            others_type = others_type + facno + ";";

            //facmajor
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string facmajor = fulldata_tmp.Substring(data_loc_cur_ptr + 1 , data_loc_next - data_loc_cur_ptr - 1);
            others_type = others_type + facmajor + ";";

            //facsub
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string facsub = fulldata_tmp.Substring(data_loc_cur_ptr + 1 , data_loc_next - data_loc_cur_ptr - 1);
            fac_type = fac_type + facsub + ";";

            //facspec
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string facspec = fulldata_tmp.Substring(data_loc_cur_ptr + 1 , data_loc_next - data_loc_cur_ptr - 1);
            fac_type = fac_type + facspec + ";";

            //fac_last
            data_loc_cur_ptr = data_loc_next;
            // fac_last ends at the literal "PRD" rather than at a separator. Like pac_bar, it
            // keeps every separator and field lying before the marker.
            data_loc_next = fulldata_tmp.IndexOf("PRD", data_loc_cur_ptr + 1);
            string fac_last = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            img_type = img_type + fac_last + ";";

            // PRD
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            //prd1
            data_loc_cur_ptr = data_loc_next;
            // The cursor was moved past the PRD marker to the next ';'. prd1 and prd2 are ordinary
            // separator-bounded fields after it.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string prd1 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            others_type = others_type + prd1 + ";";

            //prd2
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string prd2 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            others_type = others_type + prd2 + ";";

            //prd_last
            data_loc_cur_ptr = data_loc_next;
            // prd_last spans from the separator after prd2 up to "PID". Searching for the marker
            // from data_loc_cur_ptr + 1 means the first "PID" after prd2 is used, even one
            // embedded in a value.
            data_loc_next = fulldata_tmp.IndexOf("PID", data_loc_cur_ptr + 1);
            string prd_last = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            fac_type = fac_type + prd_last + ";";

            // PID
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            //pid1
            data_loc_cur_ptr = data_loc_next;
            // pid1 is the first separator-bounded field after the ';' that follows the PID marker.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string pid1 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            others_type = others_type + pid1 + ";";

            //pid_last
            data_loc_cur_ptr = data_loc_next;
            // pid_last ends at "ORC" and then feeds fac_type.
            data_loc_next = fulldata_tmp.IndexOf("ORC", data_loc_cur_ptr + 1);
            string pid_last = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            fac_type = fac_type + pid_last + ";";

            // ORC
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            //orc1
            data_loc_cur_ptr = data_loc_next;
            // The seven ORC fields are split across all three groups: orc1, orc2, orc3 and orc5 go
            // to fac_type, orc4 to img_type, and orc6 and orc_last to others_type.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string orc1 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            fac_type = fac_type + orc1 + ";";

            //orc2
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string orc2 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            fac_type = fac_type + orc2 + ";";

            //orc3
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string orc3 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            fac_type = fac_type + orc3 + ";";

            //orc4
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string orc4 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            img_type = img_type + orc4 + ";";

            //orc5
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string orc5 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            fac_type = fac_type + orc5 + ";";

            //orc6
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string orc6 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            others_type = others_type + orc6 + ";";

            //orc_last
            data_loc_cur_ptr = data_loc_next;
            // orc_last reaches up to the literal "DG1". As with the other marker-bounded values, a
            // separator directly before the marker stays in it.
            data_loc_next = fulldata_tmp.IndexOf("DG1", data_loc_cur_ptr + 1);
            string orc_last = fulldata_tmp.Substring(data_loc_cur_ptr + 1 , data_loc_next - data_loc_cur_ptr - 1);
            others_type = others_type + orc_last + ";";

            // DG1
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            //dg1_1
            data_loc_cur_ptr = data_loc_next;
            // dg1_1 is read after the ';' that follows the DG1 marker. Both DG1 values go to
            // img_type.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string dg1_1 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            img_type = img_type + dg1_1 + ";";

            //dg1_last
            data_loc_cur_ptr = data_loc_next;
            // dg1_last is bounded by "IN1", and the next anchor skip then moves past that marker's
            // separator.
            data_loc_next = fulldata_tmp.IndexOf("IN1", data_loc_cur_ptr + 1);
            string dg1_last = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            img_type = img_type + dg1_last + ";";

            // IN1
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            //in1_1
            data_loc_cur_ptr = data_loc_next;
            // Six IN1 fields follow. Only in1_5 goes to others_type, and the rest go to fac_type.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string in1_1 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            fac_type = fac_type + in1_1 + ";";

            //in1_2
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string in1_2 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            fac_type = fac_type + in1_2 + ";";

            //in1_3
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string in1_3 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            fac_type = fac_type + in1_3 + ";";

            //in1_4
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string in1_4 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            fac_type = fac_type + in1_4 + ";";

            //in1_5
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string in1_5 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            others_type = others_type + in1_5 + ";";

            //in1_6
            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string in1_6 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);
            fac_type = fac_type + in1_6 + ";";

            // Five further separators after in1_6 are stepped over without reading. The five
            // segments after in1_6 are not encoded, and data_loc_next ends on the fifth of these
            // separators.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            data_loc_cur_ptr = data_loc_next;

            // h1d_index is the first "RXD" after the skipped segments, rxd_index is the ';' after
            // that marker, and shd_index is the first "SHD" after it. Text between the skipped
            // segments and this first RXD is ignored.
            int h1d_index = fulldata_tmp.IndexOf("RXD", data_loc_cur_ptr + 1);
            int rxd_index = fulldata_tmp.IndexOf(";", h1d_index + 1);
            int shd_index = fulldata_tmp.IndexOf("SHD", rxd_index   + 1);

            // hospital_tag holds every repeated block. Later "RXD" markers stay inside it and
            // serve as block boundaries in the loop. If "SHD" is missing, shd_index is -1 and this
            // Substring throws.
            string hospital_tag = fulldata_tmp.Substring(rxd_index + 1, shd_index - rxd_index - 1);

            // Counts parsed blocks and becomes the first output byte. Being a byte, it can only
            // represent 0 to 255 blocks.
            byte h1d_count = 0;
            // These collect the first and the last character of hname4 from every block, to be
            // appended to fac_type after all blocks.
            string fac_start = "";
            string fac_end = "";

            // i marks the start of the current block. Each pass reads nine ';'-terminated fields
            // and a tail up to the next "RXD", then sets i to that marker's separator so the
            // for-loop's i++ lands on the next block's first character. An empty hospital_tag
            // skips the loop, leaving the count at 0.
            for (int i = 0; i < hospital_tag.Length; i++)
            {
                int tmp_ptr = hospital_tag.IndexOf(";", i);
                // The loop stops when no ';' remains from i. Trailing text without separators is
                // ignored and is not counted as a block.
                if (tmp_ptr < 0)
                    break;
                string hname = hospital_tag.Substring(i, tmp_ptr - i);
                // Within a block, hname, hname2, hname3, the trimmed hname4 and hname6 to hname8
                // go to fac_type. hname5 and the tail go to others_type, and hname9 goes to
                // img_type.
                fac_type = fac_type + hname + ";";

                int tmp_ptr2 = hospital_tag.IndexOf(";", tmp_ptr + 1);
                // Each field is located from the previous separator. A block with fewer than nine
                // separators makes IndexOf return -1, and the Substring call that follows throws.
                string hname2 = hospital_tag.Substring(tmp_ptr + 1, tmp_ptr2 - tmp_ptr - 1);
                fac_type = fac_type + hname2 + ";";

                int tmp_ptr3 = hospital_tag.IndexOf(";", tmp_ptr2 + 1);
                string hname3 = hospital_tag.Substring(tmp_ptr2 + 1, tmp_ptr3 - tmp_ptr2 - 1);
                fac_type = fac_type + hname3 + ";";

                int tmp_ptr4 = hospital_tag.IndexOf(";", tmp_ptr3 + 1);
                string hname4 = hospital_tag.Substring(tmp_ptr3 + 1, tmp_ptr4 - tmp_ptr3 - 1);
                // hname4 is split three ways: its first character joins fac_start, its last joins
                // fac_end, and only the inner characters reach fac_type. For "A123Z", fac_start
                // gains "A", fac_end gains "Z" and fac_type gets "123;". A value shorter than two
                // characters makes one of these Substring calls throw.
                fac_start += hname4.Substring(0, 1);
                fac_end += hname4.Substring(hname4.Length - 1, 1);
                hname4 = hname4.Substring(1, hname4.Length - 2);
                fac_type = fac_type + hname4 + ";";

                int tmp_ptr5 = hospital_tag.IndexOf(";", tmp_ptr4 + 1);
                string hname5 = hospital_tag.Substring(tmp_ptr4 + 1, tmp_ptr5 - tmp_ptr4 - 1);
                others_type = others_type + hname5 + ";";

                int tmp_ptr6 = hospital_tag.IndexOf(";", tmp_ptr5 + 1);
                string hname6 = hospital_tag.Substring(tmp_ptr5 + 1, tmp_ptr6 - tmp_ptr5 - 1);
                fac_type = fac_type + hname6 + ";";

                int tmp_ptr7 = hospital_tag.IndexOf(";", tmp_ptr6 + 1);
                string hname7 = hospital_tag.Substring(tmp_ptr6 + 1, tmp_ptr7 - tmp_ptr6 - 1);
                fac_type = fac_type + hname7 + ";";

                int tmp_ptr8 = hospital_tag.IndexOf(";", tmp_ptr7 + 1);
                string hname8 = hospital_tag.Substring(tmp_ptr7 + 1, tmp_ptr8 - tmp_ptr7 - 1);
                fac_type = fac_type + hname8 + ";";

                int tmp_ptr9 = hospital_tag.IndexOf(";", tmp_ptr8 + 1);
                string hname9 = hospital_tag.Substring(tmp_ptr8 + 1, tmp_ptr9 - tmp_ptr8 - 1);
                img_type = img_type + hname9 + ";";

                // The tail runs to the next "RXD". The last block has none, so the end of
                // hospital_tag is used instead.
                int tmp_ptr_tmp = hospital_tag.IndexOf("RXD", tmp_ptr9 + 1);
                if(tmp_ptr_tmp<0)
                {
                    tmp_ptr_tmp = hospital_tag.Length;
                }
                // entire_dog_count keeps any separators inside its span, so everything between the
                // ninth field and the next marker is stored as one value. For "…;7;RXD;…" it is
                // "7;", and others_type then gains "7;;".
                string entire_dog_count = hospital_tag.Substring(tmp_ptr9 + 1, tmp_ptr_tmp - tmp_ptr9 - 1);
                others_type = others_type + entire_dog_count + ";";
                // The block is counted only after all ten values were read, so a block that throws
                // part-way never reaches the count.
                h1d_count++;

                // The search starts at the marker position itself, which finds the ';' that
                // follows "RXD". When the tail reached the end, tmp_ptr_tmp equals the length,
                // IndexOf returns -1 and the loop ends.
                int tmp_hospital_tag = hospital_tag.IndexOf(";", tmp_ptr_tmp);
                if (tmp_hospital_tag < 0)
                {
                    break;
                }
                // Putting i on the separator lets the loop's own i++ move to the first character
                // of the next block.
                i = tmp_hospital_tag;
            }

            // The first characters and then the last characters are appended with no separator.
            // For two blocks with hname4 "A12Z" and "B34Y", fac_type ends in "ABZY", so this
            // suffix is twice the block count long.
            fac_type = fac_type + fac_start + fac_end;

            List<byte> return_val = new List<byte>();
            // The block count is the first element, ahead of all three groups.
            return_val.Add(h1d_count);

            // Encoding.Default depends on the runtime: the system ANSI code page on .NET
            // Framework, and UTF-8 on .NET Core and later. Non-ASCII text can therefore produce
            // different bytes, and different compressed lengths, on different runtimes.
            byte[] fac_str_out = Encoding.Default.GetBytes(fac_type);
            MemoryStream fac_str_in = new MemoryStream(fac_str_out, true);
            MemoryStream fac_tmp_str = new MemoryStream();

            // DeflateStream writes raw deflate data, with no zlib or gzip header, into
            // fac_tmp_str. Whatever reads this group must inflate raw deflate.
            using (DeflateStream ff = new DeflateStream(fac_tmp_str, System.IO.Compression.CompressionLevel.Optimal))
            {
                fac_str_in.CopyTo(ff);
                // Close must come before ToArray because it flushes the final compressed block,
                // and without it the array would be incomplete. Closing also closes fac_tmp_str,
                // but ToArray still works on a closed MemoryStream. The later Dispose and Close
                // calls have no further effect.
                ff.Close();
                byte[] fac_str_zip = fac_tmp_str.ToArray();
                // The length prefix is one byte, so Convert.ToByte throws OverflowException if the
                // compressed fac group exceeds 255 bytes.
                return_val.Add(System.Convert.ToByte(fac_str_zip.Length));
                return_val.AddRange(fac_str_zip);
            }
            fac_str_in.Close();
            fac_tmp_str.Close();

            // The img group goes through the same encode, deflate, close and prefix steps, giving
            // [length][bytes] with the same 255-byte limit.
            byte[] img_str_out = Encoding.Default.GetBytes(img_type);
            MemoryStream img_str_in = new MemoryStream(img_str_out, true);
            MemoryStream img_tmp_str = new MemoryStream();

            using (DeflateStream ff = new DeflateStream(img_tmp_str, System.IO.Compression.CompressionLevel.Optimal))
            {
                img_str_in.CopyTo(ff);
                ff.Close();
                byte[] img_str_zip = img_tmp_str.ToArray();
                return_val.Add(System.Convert.ToByte(img_str_zip.Length));
                return_val.AddRange(img_str_zip);
            }
            img_str_in.Close();
            img_tmp_str.Close();

            // These bytes feed only the deflate branch. Mode 0 passes the string itself to
            // Compression_QR2x.Compress_by_ver_usage.
            byte[] others_type_out = Encoding.Default.GetBytes(others_type);

            // mode selects the encoder for the others group only: 0 uses
            // Compression_QR2x.Compress_by_ver_usage and any other value uses raw deflate. No flag
            // in the output records the choice, so the reader must know the mode.
            if (mode == 0)
            {
                var result = Compression_QR2x.Compress_by_ver_usage(others_type);
                // In this encoder the mode-0 prefix is one byte as well, so a result with more
                // than 255 elements throws OverflowException. The static encoders write two bytes
                // here instead.
                return_val.Add(System.Convert.ToByte(result.ToArray().Length));
                return_val.AddRange(result.ToArray());
            }
            else
            {
                // This is the same deflate-then-close sequence as the first two groups, writing a
                // one-byte length before the compressed bytes.
                MemoryStream others_type_out_in = new MemoryStream(others_type_out, true);
                MemoryStream others_type_out_tmp = new MemoryStream();

                using (DeflateStream ff = new DeflateStream(others_type_out_tmp, System.IO.Compression.CompressionLevel.Optimal))
                {
                    others_type_out_in.CopyTo(ff);
                    ff.Close();
                    byte[] others_type_out_zip = others_type_out_tmp.ToArray();
                    return_val.Add(System.Convert.ToByte(others_type_out_zip.Length));
                    return_val.AddRange(others_type_out_zip);
                }
                others_type_out_in.Close();
                others_type_out_tmp.Close();
            }
            // A new list is built per call, laid out as count, then three length-prefixed groups.
            return return_val;
        }

        /// <summary>
        /// Parses the marker-free positional layout. After mapping "♪" to ";", segments 0 to 2 are
        /// skipped and segments 3 to 36 are read into fieldN locals named by segment index, except
        /// segments 6, 16 and 24, which are skipped. Segment 37 is also skipped, and everything
        /// after it is read as blocks of 13 fields. The result is a ushort list with one element
        /// per value, each byte of data widened to a ushort.
        /// </summary>
        public static List<ushort> QR2x_AutoInput_Encoder_Ushort(string input_data, int mode)
        {
            string full_input_data = input_data;
            String fulldata_tmp = full_input_data;
            // "♪" becomes a separator, so a value containing it splits and shifts every later
            // segment number.
            fulldata_tmp = fulldata_tmp.Replace("♪", ";");

            string fac_type = "";
            string img_type = "";
            string others_type = "";
            int data_loc_cur_ptr = 0;
            // These three searches leave data_loc_next on the third separator, skipping segments
            // 0, 1 and 2. As in the other encoders, an empty input throws, because the search
            // starts at index 1.
            int data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);
            // A fixed string that becomes the first fac_type entry, whatever the input holds.
            string version = "1.0.2";

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            // field3 is segment 3, the text between the third and fourth separators. With
            // separators at 10 and 15, Substring(11, 4) takes indexes 11 to 14.
            string field3 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field4 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field5 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            // Segment 6 is passed over without being stored, so the next read yields segment 7.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field7 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field8 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field9 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field10 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field11 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field12 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field13 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field14 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field15 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            // Segment 16 is skipped the same way, and field17 follows.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field17 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field18 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field19 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field20 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field21 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field22 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field23 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            // Segment 24 is skipped, and field25 through field36 follow.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field25 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field26 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field27 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field28 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field29 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field30 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field31 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field32 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field33 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field34 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field35 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field36 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            // This skips segment 37 and leaves data_loc_next on the separator that starts the
            // block region.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            // fac_type order is version, then segments 3, 4, 7, 9, 10, 14, 18, 19, 20, 22, 25, 27,
            // 28, 30, 31, 32 and 33. Blocks and the compressed output follow this order.
            fac_type = fac_type + version + ";";
            fac_type = fac_type + field3 + ";";
            fac_type = fac_type + field4 + ";";
            fac_type = fac_type + field7 + ";";
            fac_type = fac_type + field9 + ";";
            fac_type = fac_type + field10 + ";";
            fac_type = fac_type + field14 + ";";
            fac_type = fac_type + field18 + ";";
            fac_type = fac_type + field19 + ";";
            fac_type = fac_type + field20 + ";";
            fac_type = fac_type + field22 + ";";
            fac_type = fac_type + field25 + ";";
            fac_type = fac_type + field27 + ";";
            fac_type = fac_type + field28 + ";";
            fac_type = fac_type + field30 + ";";
            fac_type = fac_type + field31 + ";";
            fac_type = fac_type + field32 + ";";
            fac_type = fac_type + field33 + ";";
            // others_type is not in segment order: it takes segments 13, 8, 12, 17, 21, 5, 15, 23,
            // 35 and 36, and then per-block values.
            others_type = others_type + field13 + ";";
            others_type = others_type + field8 + ";";
            others_type = others_type + field12 + ";";
            others_type = others_type + field17 + ";";
            others_type = others_type + field21 + ";";
            others_type = others_type + field5 + ";";
            others_type = others_type + field15 + ";";
            others_type = others_type + field23 + ";";
            others_type = others_type + field35 + ";";
            others_type = others_type + field36 + ";";
            // img_type takes segments 11, 26, 29 and 34, then hname9 of every block.
            img_type = img_type + field11 + ";";
            img_type = img_type + field26 + ";";
            img_type = img_type + field29 + ";";
            img_type = img_type + field34 + ";";

            // The block region runs from after that separator to the end of the input. If the
            // separator was not found, data_loc_next is -1 and the whole input is taken as the
            // block region.
            string hospital_tag = fulldata_tmp.Substring(data_loc_next + 1, fulldata_tmp.Length - data_loc_next - 1);

            // The block count is a byte but is stored as one ushort element at the front of the
            // list.
            byte hospital_tag_count = 0;

            // A block is 13 ';'-terminated fields. i is set to the thirteenth separator, so i++
            // starts the next block. A fragment with some but fewer than 13 separators makes a
            // Substring call throw.
            for (int i = 0; i < hospital_tag.Length; i++)
            {
                data_loc_cur_ptr = hospital_tag.IndexOf(";", i);
                // Trailing text with no ';' ends the loop and is not counted.
                if (data_loc_cur_ptr<0)
                    break;
                string hname = hospital_tag.Substring(i, data_loc_cur_ptr - i);
                // Per block, fields 1 to 3 and 5 to 8 go to fac_type, field 9 goes to img_type,
                // and fields 4 and 10 to 13 go to others_type, each group keeping that order.
                fac_type = fac_type + hname + ";";

                int data_loc_cur_ptr2 = hospital_tag.IndexOf(";", data_loc_cur_ptr + 1);
                // Each search starts one past the previous separator. An empty field such as ";;"
                // yields "" and still advances by one position.
                string hname2 = hospital_tag.Substring(data_loc_cur_ptr + 1, data_loc_cur_ptr2 - data_loc_cur_ptr - 1);
                fac_type = fac_type + hname2 + ";";

                int data_loc_cur_ptr3 = hospital_tag.IndexOf(";", data_loc_cur_ptr2 + 1);
                string hname3 = hospital_tag.Substring(data_loc_cur_ptr2 + 1, data_loc_cur_ptr3 - data_loc_cur_ptr2 - 1);
                fac_type = fac_type + hname3 + ";";

                int data_loc_cur_ptr4 = hospital_tag.IndexOf(";", data_loc_cur_ptr3 + 1);
                string hname4 = hospital_tag.Substring(data_loc_cur_ptr3 + 1, data_loc_cur_ptr4 - data_loc_cur_ptr3 - 1);
                others_type = others_type + hname4 + ";";

                int data_loc_cur_ptr5 = hospital_tag.IndexOf(";", data_loc_cur_ptr4 + 1);
                string hname5 = hospital_tag.Substring(data_loc_cur_ptr4 + 1, data_loc_cur_ptr5 - data_loc_cur_ptr4 - 1);
                fac_type = fac_type + hname5 + ";";

                int data_loc_cur_ptr6 = hospital_tag.IndexOf(";", data_loc_cur_ptr5 + 1);
                string hname6 = hospital_tag.Substring(data_loc_cur_ptr5 + 1, data_loc_cur_ptr6 - data_loc_cur_ptr5 - 1);
                fac_type = fac_type + hname6 + ";";

                int data_loc_cur_ptr7 = hospital_tag.IndexOf(";", data_loc_cur_ptr6 + 1);
                string hname7 = hospital_tag.Substring(data_loc_cur_ptr6 + 1, data_loc_cur_ptr7 - data_loc_cur_ptr6 - 1);
                fac_type = fac_type + hname7 + ";";

                int data_loc_cur_ptr8 = hospital_tag.IndexOf(";", data_loc_cur_ptr7 + 1);
                string hname8 = hospital_tag.Substring(data_loc_cur_ptr7 + 1, data_loc_cur_ptr8 - data_loc_cur_ptr7 - 1);
                fac_type = fac_type + hname8 + ";";

                int data_loc_cur_ptr9 = hospital_tag.IndexOf(";", data_loc_cur_ptr8 + 1);
                string hname9 = hospital_tag.Substring(data_loc_cur_ptr8 + 1, data_loc_cur_ptr9 - data_loc_cur_ptr8 - 1);
                img_type = img_type + hname9 + ";";

                int data_loc_cur_ptr10 = hospital_tag.IndexOf(";", data_loc_cur_ptr9 + 1);
                string hname10 = hospital_tag.Substring(data_loc_cur_ptr9 + 1, data_loc_cur_ptr10 - data_loc_cur_ptr9 - 1);
                others_type = others_type + hname10 + ";";

                int data_loc_cur_ptr11 = hospital_tag.IndexOf(";", data_loc_cur_ptr10 + 1);
                string hname11 = hospital_tag.Substring(data_loc_cur_ptr10 + 1, data_loc_cur_ptr11 - data_loc_cur_ptr10 - 1);
                others_type = others_type + hname11 + ";";

                int data_loc_cur_ptr12 = hospital_tag.IndexOf(";", data_loc_cur_ptr11 + 1);
                string hname12 = hospital_tag.Substring(data_loc_cur_ptr11 + 1, data_loc_cur_ptr12 - data_loc_cur_ptr11 - 1);

                int data_loc_cur_ptr13 = hospital_tag.IndexOf(";", data_loc_cur_ptr12 + 1);
                // Fields 12 and 13 are read before the count is raised but appended after it.
                // Their order in others_type is still 12 then 13.
                string hname13 = hospital_tag.Substring(data_loc_cur_ptr12 + 1, data_loc_cur_ptr13 - data_loc_cur_ptr12 - 1);

                hospital_tag_count++;
                others_type = others_type + hname12 + ";" + hname13 + ";";

                // Putting i on the thirteenth separator lets the loop increment reach the next
                // block's first character.
                i = data_loc_cur_ptr13;
            }

            List<ushort> return_val = new List<ushort>();
            // This list has no byte packing: every count, length and data byte is one ushort
            // element.
            return_val.Add(hospital_tag_count);

            // The bytes come from Encoding.Default, so their values, and the compressed output,
            // depend on the runtime's default encoding.
            var fac_str_out = Encoding.Default.GetBytes(fac_type);
            MemoryStream fac_str_in = new MemoryStream(fac_str_out, true);
            MemoryStream fac_tmp_str = new MemoryStream();

            // Raw deflate goes into fac_tmp_str. Closing the DeflateStream also closes that
            // MemoryStream, which ToArray still accepts.
            using (DeflateStream facfac_str_out = new DeflateStream(fac_tmp_str, System.IO.Compression.CompressionLevel.Optimal))
            {
                fac_str_in.CopyTo(facfac_str_out);
                // Closing flushes the last deflate block; reading the MemoryStream before this
                // gives truncated data.
                facfac_str_out.Close();
                var facfac_str_out_zip = fac_tmp_str.ToArray();

                // Convert.ToUInt16 accepts lengths up to 65535, so this prefix is one element and
                // does not hit the 255 limit of the byte encoders.
                return_val.Add(System.Convert.ToUInt16(facfac_str_out_zip.Length));

                // Each compressed byte becomes a ushort with the same value, 0 to 255, giving one
                // element per byte.
                return_val.AddRange(Array.ConvertAll(facfac_str_out_zip.ToArray(), b => (ushort)b));
            }
            fac_str_in.Close();
            fac_tmp_str.Close();

            var img_str_out = Encoding.Default.GetBytes(img_type);
            MemoryStream img_str_in = new MemoryStream(img_str_out, true);
            MemoryStream img_tmp_str = new MemoryStream();

            using (DeflateStream imgimg_str_out = new DeflateStream(img_tmp_str, System.IO.Compression.CompressionLevel.Optimal))
            {
                img_str_in.CopyTo(imgimg_str_out);
                imgimg_str_out.Close();
                var imgimg_str_out_zip = img_tmp_str.ToArray();

                // The img group is prefixed and widened exactly like the fac group.
                return_val.Add(System.Convert.ToUInt16(imgimg_str_out_zip.Length));
                return_val.AddRange(Array.ConvertAll(imgimg_str_out_zip, b => (ushort)b));
            }
            img_str_in.Close();
            img_tmp_str.Close();

            var others_type_out = Encoding.Default.GetBytes(others_type);

            // Mode 0 routes others_type to Compression_QR2x.Compress_by_ver_usage; any other value
            // deflates it.
            if (mode == 0)
            {
                var result = Compression_QR2x.Compress_by_ver_usage(others_type);
                // Convert.ToInt16 throws OverflowException above 32767 elements, which bounds the
                // two-part length that follows.
                Int16 result_len = System.Convert.ToInt16(result.ToArray().Length);

                // The length is split big-endian through its binary text. The bits are padded to
                // 16 digits, and the first eight form the high byte and the last eight the low
                // byte. For 300 elements, "100101100" pads to "0000000100101100", giving high 1
                // and low 44, and 1×256+44 = 300.
                string bin_result_len = System.Convert.ToString(result_len, 2).PadLeft(16, '0');
                string result_len_high = bin_result_len.Substring(0, 8);
                string result_len_low = bin_result_len.Substring(8, 8);

                byte high_byte = System.Convert.ToByte(result_len_high, 2);
                byte low_byte = System.Convert.ToByte(result_len_low, 2);


                // Here the length takes two list elements, while the deflate branch writes its
                // length as one element. A reader must pick the prefix width according to mode.
                return_val.Add(high_byte);
                return_val.Add(low_byte);

                // Each element of the result is widened to a ushort, matching how the other
                // groups' bytes are stored.
                return_val.AddRange(Array.ConvertAll(result.ToArray(), b => (ushort)b));
            }
            else
            {
                MemoryStream others_type_out_in = new MemoryStream(others_type_out, true);
                MemoryStream others_type_out_tmp = new MemoryStream();

                using (DeflateStream othersothers_type_out = new DeflateStream(others_type_out_tmp, System.IO.Compression.CompressionLevel.Optimal))
                {
                    others_type_out_in.CopyTo(othersothers_type_out);
                    othersothers_type_out.Close();
                    var othersothers_type_outout_zip = others_type_out_tmp.ToArray();

                    // The deflate branch's length is a single ushort element, followed by one
                    // element per compressed byte.
                    return_val.Add(System.Convert.ToUInt16(othersothers_type_outout_zip.Length));
                    return_val.AddRange(Array.ConvertAll(othersothers_type_outout_zip, b => (ushort)b));
                }
                others_type_out_in.Close();
                others_type_out_tmp.Close();
            }
            // The returned list holds the count, the fac and img groups and the others group, in
            // that order.
            return return_val;
        }

        /// <summary>
        /// Reads the same positional layout as QR2x_AutoInput_Encoder_Ushort, shifted by one: only
        /// segments 0 and 1 are skipped up front, so fieldN is segment N, and field2 here matches
        /// field3 there. It returns bytes: the count, one-byte lengths for the fac and img groups,
        /// and for the others group either a two-byte big-endian length in mode 0 or a one-byte
        /// length otherwise.
        /// </summary>
        public static List<byte> QR2x_AutoInput_Encoder_Byte(string input_data, int mode)
        {
            string full_input_data = input_data;
            String fulldata_tmp = full_input_data;
            // As in the other static encoders, "♪" is turned into the separator before any search.
            fulldata_tmp = fulldata_tmp.Replace("♪", ";");

            string fac_type = "";
            string img_type = "";
            string others_type = "";
            int data_loc_cur_ptr = 0;
            int data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            // Two searches leave data_loc_next on the second separator, skipping segments 0 and 1.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);
            // A fixed string that always opens fac_type.
            string version = "1.0.2";

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            // field2 is the text between the second and third separators. "x;y;abc;…" gives "abc".
            string field2 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field3 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field4 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            // Segment 5 is skipped here, as are segments 15, 23 and 36 further down.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field6 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field7 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field8 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field9 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field10 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field11 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field12 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field13 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field14 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            // Segment 15 is passed over, and reading resumes with segment 16.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field16 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field17 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field18 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field19 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field20 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field21 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field22 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            // Segment 23 is skipped, and field24 through field35 follow.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field24 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field25 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field26 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field27 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field28 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field29 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field30 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field31 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field32 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field33 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field34 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field35 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            // Skipping segment 36 leaves data_loc_next on the separator before the block region.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            // fac_type order is version, then segments 2, 3, 6, 8, 9, 13, 17, 18, 19, 21, 24, 26,
            // 27, 29, 30, 31 and 32.
            fac_type = fac_type + version + ";";
            fac_type = fac_type + field2 + ";";
            fac_type = fac_type + field3 + ";";
            fac_type = fac_type + field6 + ";";
            fac_type = fac_type + field8 + ";";
            fac_type = fac_type + field9 + ";";
            fac_type = fac_type + field13 + ";";
            fac_type = fac_type + field17 + ";";
            fac_type = fac_type + field18 + ";";
            fac_type = fac_type + field19 + ";";
            fac_type = fac_type + field21 + ";";
            fac_type = fac_type + field24 + ";";
            fac_type = fac_type + field26 + ";";
            fac_type = fac_type + field27 + ";";
            fac_type = fac_type + field29 + ";";
            fac_type = fac_type + field30 + ";";
            fac_type = fac_type + field31 + ";";
            fac_type = fac_type + field32 + ";";
            // others_type takes segments 12, 7, 11, 16, 20, 4, 14, 22, 34 and 35 in that order.
            others_type = others_type + field12 + ";";
            others_type = others_type + field7 + ";";
            others_type = others_type + field11 + ";";
            others_type = others_type + field16 + ";";
            others_type = others_type + field20 + ";";
            others_type = others_type + field4 + ";";
            others_type = others_type + field14 + ";";
            others_type = others_type + field22 + ";";
            others_type = others_type + field34 + ";";
            others_type = others_type + field35 + ";";
            // img_type takes segments 10, 25, 28 and 33 before any block values.
            img_type = img_type + field10 + ";";
            img_type = img_type + field25 + ";";
            img_type = img_type + field28 + ";";
            img_type = img_type + field33 + ";";

            // hospitalname, chartnumber, dog, dept
            string hospital_tag = fulldata_tmp.Substring(data_loc_next + 1, fulldata_tmp.Length - data_loc_next - 1);

            // The block count is written as a byte, so it can represent at most 255 blocks.
            byte hospital_tag_count = 0;

            // The blocks are 13 fields each, parsed exactly as in the ushort encoder. A partial
            // trailing block with at least one separator throws.
            for (int i = 0; i < hospital_tag.Length; i++)
            {
                data_loc_cur_ptr = hospital_tag.IndexOf(";", i);
                if (data_loc_cur_ptr<0)
                    break;
                // The first field runs from i to the first separator at or after i. An empty block
                // start, ";…", gives "".
                string hname = hospital_tag.Substring(i, data_loc_cur_ptr - i);
                fac_type = fac_type + hname + ";";

                int data_loc_cur_ptr2 = hospital_tag.IndexOf(";", data_loc_cur_ptr + 1);
                string hname2 = hospital_tag.Substring(data_loc_cur_ptr + 1, data_loc_cur_ptr2 - data_loc_cur_ptr - 1);
                fac_type = fac_type + hname2 + ";";

                int data_loc_cur_ptr3 = hospital_tag.IndexOf(";", data_loc_cur_ptr2 + 1);
                string hname3 = hospital_tag.Substring(data_loc_cur_ptr2 + 1, data_loc_cur_ptr3 - data_loc_cur_ptr2 - 1);
                fac_type = fac_type + hname3 + ";";

                int data_loc_cur_ptr4 = hospital_tag.IndexOf(";", data_loc_cur_ptr3 + 1);
                string hname4 = hospital_tag.Substring(data_loc_cur_ptr3 + 1, data_loc_cur_ptr4 - data_loc_cur_ptr3 - 1);
                // The fourth field goes to others_type, between the fac_type fields before and
                // after it.
                others_type = others_type + hname4 + ";";

                int data_loc_cur_ptr5 = hospital_tag.IndexOf(";", data_loc_cur_ptr4 + 1);
                string hname5 = hospital_tag.Substring(data_loc_cur_ptr4 + 1, data_loc_cur_ptr5 - data_loc_cur_ptr4 - 1);
                fac_type = fac_type + hname5 + ";";

                int data_loc_cur_ptr6 = hospital_tag.IndexOf(";", data_loc_cur_ptr5 + 1);
                string hname6 = hospital_tag.Substring(data_loc_cur_ptr5 + 1, data_loc_cur_ptr6 - data_loc_cur_ptr5 - 1);
                fac_type = fac_type + hname6 + ";";

                int data_loc_cur_ptr7 = hospital_tag.IndexOf(";", data_loc_cur_ptr6 + 1);
                string hname7 = hospital_tag.Substring(data_loc_cur_ptr6 + 1, data_loc_cur_ptr7 - data_loc_cur_ptr6 - 1);
                fac_type = fac_type + hname7 + ";";

                int data_loc_cur_ptr8 = hospital_tag.IndexOf(";", data_loc_cur_ptr7 + 1);
                string hname8 = hospital_tag.Substring(data_loc_cur_ptr7 + 1, data_loc_cur_ptr8 - data_loc_cur_ptr7 - 1);
                fac_type = fac_type + hname8 + ";";

                int data_loc_cur_ptr9 = hospital_tag.IndexOf(";", data_loc_cur_ptr8 + 1);
                string hname9 = hospital_tag.Substring(data_loc_cur_ptr8 + 1, data_loc_cur_ptr9 - data_loc_cur_ptr8 - 1);
                // The ninth field is the only per-block value placed in img_type.
                img_type = img_type + hname9 + ";";

                int data_loc_cur_ptr10 = hospital_tag.IndexOf(";", data_loc_cur_ptr9 + 1);
                string hname10 = hospital_tag.Substring(data_loc_cur_ptr9 + 1, data_loc_cur_ptr10 - data_loc_cur_ptr9 - 1);
                others_type = others_type + hname10 + ";";

                int data_loc_cur_ptr11 = hospital_tag.IndexOf(";", data_loc_cur_ptr10 + 1);
                string hname11 = hospital_tag.Substring(data_loc_cur_ptr10 + 1, data_loc_cur_ptr11 - data_loc_cur_ptr10 - 1);
                others_type = others_type + hname11 + ";";

                int data_loc_cur_ptr12 = hospital_tag.IndexOf(";", data_loc_cur_ptr11 + 1);
                string hname12 = hospital_tag.Substring(data_loc_cur_ptr11 + 1, data_loc_cur_ptr12 - data_loc_cur_ptr11 - 1);

                int data_loc_cur_ptr13 = hospital_tag.IndexOf(";", data_loc_cur_ptr12 + 1);
                string hname13 = hospital_tag.Substring(data_loc_cur_ptr12 + 1, data_loc_cur_ptr13 - data_loc_cur_ptr12 - 1);

                // The count rises only after all 13 fields were read without error.
                hospital_tag_count++;
                others_type = others_type + hname12 + ";" + hname13 + ";";

                // i jumps to the block's last separator, and the loop increment moves past it.
                i = data_loc_cur_ptr13;
            }

            List<byte> return_val = new List<byte>();
            // The count byte is the first element of the output.
            return_val.Add(hospital_tag_count);

            // Encoding.Default decides the bytes, so non-ASCII text can give different group sizes
            // across runtimes.
            var fac_str_out = Encoding.Default.GetBytes(fac_type);
            MemoryStream fac_str_in = new MemoryStream(fac_str_out, true);
            MemoryStream fac_tmp_str = new MemoryStream();

            using (DeflateStream ff = new DeflateStream(fac_tmp_str, System.IO.Compression.CompressionLevel.Optimal))
            {
                fac_str_in.CopyTo(ff);
                // Closing the DeflateStream writes the final block, which ToArray needs to see.
                ff.Close();
                var fac_str_zip = fac_tmp_str.ToArray();
                // A one-byte prefix means Convert.ToByte throws OverflowException when the
                // compressed fac group is longer than 255 bytes.
                return_val.Add(System.Convert.ToByte(fac_str_zip.Length));
                return_val.AddRange(fac_str_zip);
            }
            fac_str_in.Close();
            fac_tmp_str.Close();

            var img_str_out = Encoding.Default.GetBytes(img_type);
            MemoryStream img_str_in = new MemoryStream(img_str_out, true);
            MemoryStream img_tmp_str = new MemoryStream();

            using (DeflateStream ff = new DeflateStream(img_tmp_str, System.IO.Compression.CompressionLevel.Optimal))
            {
                img_str_in.CopyTo(ff);
                ff.Close();
                var img_str_zip = img_tmp_str.ToArray();
                // The img group has the same one-byte length limit of 255.
                return_val.Add(System.Convert.ToByte(img_str_zip.Length));
                return_val.AddRange(img_str_zip);
            }
            img_str_in.Close();
            img_tmp_str.Close();

            var others_type_out = Encoding.Default.GetBytes(others_type);

            // Only mode 0 uses the two-byte length; the deflate branch keeps a one-byte length.
            if (mode == 0)
            {
                var result = Compression_QR2x.Compress_by_ver_usage(others_type);
                // Convert.ToInt16 throws OverflowException above 32767.
                Int16 result_len = System.Convert.ToInt16(result.ToArray().Length);

                // The length is split into high and low bytes through a 16-digit binary string.
                // For 20, the padded string is "0000000000010100", giving high 0 and low 20.
                string bin_result_len = System.Convert.ToString(result_len, 2).PadLeft(16, '0');
                string result_len_high = bin_result_len.Substring(0, 8);
                string result_len_low = bin_result_len.Substring(8, 8);

                byte high_byte = System.Convert.ToByte(result_len_high, 2);
                byte low_byte = System.Convert.ToByte(result_len_low, 2);


                // The high byte is written first, big-endian, so the value is high×256+low.
                return_val.Add(high_byte);
                return_val.Add(low_byte);

                // The result's bytes follow the two length bytes directly.
                return_val.AddRange(result.ToArray());
            }
            else
            {
                MemoryStream others_type_out_in = new MemoryStream(others_type_out, true);
                MemoryStream others_type_out_tmp = new MemoryStream();

                using (DeflateStream ff = new DeflateStream(others_type_out_tmp, System.IO.Compression.CompressionLevel.Optimal))
                {
                    others_type_out_in.CopyTo(ff);
                    ff.Close();
                    var others_type_out_zip = others_type_out_tmp.ToArray();
                    // This length is one byte, so a compressed others group over 255 bytes throws
                    // OverflowException.
                    return_val.Add(System.Convert.ToByte(others_type_out_zip.Length));
                    return_val.AddRange(others_type_out_zip);
                }
                others_type_out_in.Close();
                others_type_out_tmp.Close();
            }
            // Each call returns a new list laid out as count, fac, img and others.
            return return_val;

        }

        /// <summary>
        /// Produces the same output as QR2x_AutoInput_Encoder_Byte through the same steps: the same
        /// separator substitution, segment positions, group order, 13-field blocks and
        /// length-prefix widths. A change to one layout has to be repeated in the other for their
        /// outputs to stay equal.
        /// </summary>
        public static List<byte> QR2x_AutoInput_Encoder(string input_data, int mode)
        {
            string full_input_data = input_data;
            String fulldata_tmp = full_input_data;
            // "♪" counts as a separator from here on, so segment positions are measured after this
            // substitution.
            fulldata_tmp = fulldata_tmp.Replace("♪", ";");

            string fac_type = "";
            string img_type = "";
            string others_type = "";
            int data_loc_cur_ptr = 0;
            int data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            // data_loc_next ends on the second separator. Segments 0 and 1 are not encoded, and an
            // empty input throws because the search starts at index 1.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);
            // This constant heads fac_type in every output.
            string version = "1.0.2";

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field2 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field3 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field4 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            // Segment 5 is not stored. The skips at segments 15, 23 and 36 below keep the fieldN
            // numbering equal to segment numbers.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field6 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field7 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field8 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field9 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field10 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field11 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field12 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field13 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field14 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            // Segment 15 is stepped over, and field16 is segment 16.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field16 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field17 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field18 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field19 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field20 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field21 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field22 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            // Segment 23 is stepped over before field24 to field35 are read.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field24 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field25 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field26 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field27 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field28 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field29 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field30 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field31 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field32 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field33 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field34 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            data_loc_cur_ptr = data_loc_next;
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_cur_ptr + 1);
            string field35 = fulldata_tmp.Substring(data_loc_cur_ptr + 1, data_loc_next - data_loc_cur_ptr - 1);

            // After this skip the block region starts just past data_loc_next. If no separator was
            // found, data_loc_next is -1 and the block region is the entire input.
            data_loc_next = fulldata_tmp.IndexOf(";", data_loc_next + 1);

            // The fac_type appends follow the same segment order as the byte encoder, so outputs
            // of both encoders match for the same input.
            fac_type = fac_type + version + ";";
            fac_type = fac_type + field2 + ";";
            fac_type = fac_type + field3 + ";";
            fac_type = fac_type + field6 + ";";
            fac_type = fac_type + field8 + ";";
            fac_type = fac_type + field9 + ";";
            fac_type = fac_type + field13 + ";";
            fac_type = fac_type + field17 + ";";
            fac_type = fac_type + field18 + ";";
            fac_type = fac_type + field19 + ";";
            fac_type = fac_type + field21 + ";";
            fac_type = fac_type + field24 + ";";
            fac_type = fac_type + field26 + ";";
            fac_type = fac_type + field27 + ";";
            fac_type = fac_type + field29 + ";";
            fac_type = fac_type + field30 + ";";
            fac_type = fac_type + field31 + ";";
            fac_type = fac_type + field32 + ";";
            // The others_type order mirrors the byte encoder: 12, 7, 11, 16, 20, 4, 14, 22, 34 and
            // 35.
            others_type = others_type + field12 + ";";
            others_type = others_type + field7 + ";";
            others_type = others_type + field11 + ";";
            others_type = others_type + field16 + ";";
            others_type = others_type + field20 + ";";
            others_type = others_type + field4 + ";";
            others_type = others_type + field14 + ";";
            others_type = others_type + field22 + ";";
            others_type = others_type + field34 + ";";
            others_type = others_type + field35 + ";";
            // The img_type order is 10, 25, 28 and 33, followed by each block's ninth field.
            img_type = img_type + field10 + ";";
            img_type = img_type + field25 + ";";
            img_type = img_type + field28 + ";";
            img_type = img_type + field33 + ";";

            // hospitalname, chartnumber, dog, dept
            string hospital_tag = fulldata_tmp.Substring(data_loc_next + 1, fulldata_tmp.Length - data_loc_next - 1);

            // The block count is written as the first output byte, so it can represent at most 255
            // blocks.
            byte hospital_tag_count = 0;

            // Each pass consumes 13 separators, and the loop ends when no separator remains from
            // i.
            for (int i = 0; i < hospital_tag.Length; i++)
            {
                // data_loc_cur_ptr is reused here as the block's first separator. Its value from
                // the positional parse is no longer needed.
                data_loc_cur_ptr = hospital_tag.IndexOf(";", i);
                if (data_loc_cur_ptr<0)
                    break;
                string hname = hospital_tag.Substring(i, data_loc_cur_ptr - i);
                fac_type = fac_type + hname + ";";

                int data_loc_cur_ptr2 = hospital_tag.IndexOf(";", data_loc_cur_ptr + 1);
                // A missing separator inside a block makes IndexOf return -1, and this Substring
                // then throws.
                string hname2 = hospital_tag.Substring(data_loc_cur_ptr + 1, data_loc_cur_ptr2 - data_loc_cur_ptr - 1);
                fac_type = fac_type + hname2 + ";";

                int data_loc_cur_ptr3 = hospital_tag.IndexOf(";", data_loc_cur_ptr2 + 1);
                string hname3 = hospital_tag.Substring(data_loc_cur_ptr2 + 1, data_loc_cur_ptr3 - data_loc_cur_ptr2 - 1);
                fac_type = fac_type + hname3 + ";";

                int data_loc_cur_ptr4 = hospital_tag.IndexOf(";", data_loc_cur_ptr3 + 1);
                string hname4 = hospital_tag.Substring(data_loc_cur_ptr3 + 1, data_loc_cur_ptr4 - data_loc_cur_ptr3 - 1);
                // The fourth block field joins others_type, which interleaves with the block
                // values that fac_type receives.
                others_type = others_type + hname4 + ";";

                int data_loc_cur_ptr5 = hospital_tag.IndexOf(";", data_loc_cur_ptr4 + 1);
                string hname5 = hospital_tag.Substring(data_loc_cur_ptr4 + 1, data_loc_cur_ptr5 - data_loc_cur_ptr4 - 1);
                fac_type = fac_type + hname5 + ";";

                int data_loc_cur_ptr6 = hospital_tag.IndexOf(";", data_loc_cur_ptr5 + 1);
                string hname6 = hospital_tag.Substring(data_loc_cur_ptr5 + 1, data_loc_cur_ptr6 - data_loc_cur_ptr5 - 1);
                fac_type = fac_type + hname6 + ";";

                int data_loc_cur_ptr7 = hospital_tag.IndexOf(";", data_loc_cur_ptr6 + 1);
                string hname7 = hospital_tag.Substring(data_loc_cur_ptr6 + 1, data_loc_cur_ptr7 - data_loc_cur_ptr6 - 1);
                fac_type = fac_type + hname7 + ";";

                int data_loc_cur_ptr8 = hospital_tag.IndexOf(";", data_loc_cur_ptr7 + 1);
                string hname8 = hospital_tag.Substring(data_loc_cur_ptr7 + 1, data_loc_cur_ptr8 - data_loc_cur_ptr7 - 1);
                fac_type = fac_type + hname8 + ";";

                int data_loc_cur_ptr9 = hospital_tag.IndexOf(";", data_loc_cur_ptr8 + 1);
                string hname9 = hospital_tag.Substring(data_loc_cur_ptr8 + 1, data_loc_cur_ptr9 - data_loc_cur_ptr8 - 1);
                // The ninth block field joins img_type after the fixed segments.
                img_type = img_type + hname9 + ";";

                int data_loc_cur_ptr10 = hospital_tag.IndexOf(";", data_loc_cur_ptr9 + 1);
                string hname10 = hospital_tag.Substring(data_loc_cur_ptr9 + 1, data_loc_cur_ptr10 - data_loc_cur_ptr9 - 1);
                others_type = others_type + hname10 + ";";

                int data_loc_cur_ptr11 = hospital_tag.IndexOf(";", data_loc_cur_ptr10 + 1);
                string hname11 = hospital_tag.Substring(data_loc_cur_ptr10 + 1, data_loc_cur_ptr11 - data_loc_cur_ptr10 - 1);
                others_type = others_type + hname11 + ";";

                int data_loc_cur_ptr12 = hospital_tag.IndexOf(";", data_loc_cur_ptr11 + 1);
                string hname12 = hospital_tag.Substring(data_loc_cur_ptr11 + 1, data_loc_cur_ptr12 - data_loc_cur_ptr11 - 1);

                int data_loc_cur_ptr13 = hospital_tag.IndexOf(";", data_loc_cur_ptr12 + 1);
                string hname13 = hospital_tag.Substring(data_loc_cur_ptr12 + 1, data_loc_cur_ptr13 - data_loc_cur_ptr12 - 1);

                hospital_tag_count++;
                // Fields 12 and 13 are appended together, after field 11, in others_type.
                others_type = others_type + hname12 + ";" + hname13 + ";";

                // i is set to the thirteenth separator, so the next pass begins right after it.
                i = data_loc_cur_ptr13;
            }

            List<byte> return_val = new List<byte>();
            // The count is added first, before any group.
            return_val.Add(hospital_tag_count);

            // The group bytes depend on Encoding.Default, which is UTF-8 on .NET Core and later
            // and the ANSI code page on .NET Framework.
            var fac_str_out = Encoding.Default.GetBytes(fac_type);
            MemoryStream fac_str_in = new MemoryStream(fac_str_out, true);
            MemoryStream fac_tmp_str = new MemoryStream();

            // Raw deflate output, with no header, is collected in fac_tmp_str.
            using (DeflateStream ff = new DeflateStream(fac_tmp_str, System.IO.Compression.CompressionLevel.Optimal))
            {
                fac_str_in.CopyTo(ff);
                // Closing flushes the compressor before the bytes are read; the MemoryStream
                // closes with it but still allows ToArray.
                ff.Close();
                var fac_str_zip = fac_tmp_str.ToArray();
                // A one-byte length caps this compressed group at 255 bytes; Convert.ToByte throws
                // above that.
                return_val.Add(System.Convert.ToByte(fac_str_zip.Length));
                return_val.AddRange(fac_str_zip);
            }
            fac_str_in.Close();
            fac_tmp_str.Close();

            var img_str_out = Encoding.Default.GetBytes(img_type);
            MemoryStream img_str_in = new MemoryStream(img_str_out, true);
            MemoryStream img_tmp_str = new MemoryStream();

            using (DeflateStream ff = new DeflateStream(img_tmp_str, System.IO.Compression.CompressionLevel.Optimal))
            {
                img_str_in.CopyTo(ff);
                ff.Close();
                var img_str_zip = img_tmp_str.ToArray();
                // The img group is written as a one-byte length and its bytes, with the same
                // 255-byte limit.
                return_val.Add(System.Convert.ToByte(img_str_zip.Length));
                return_val.AddRange(img_str_zip);
            }
            img_str_in.Close();
            img_tmp_str.Close();

            var others_type_out = Encoding.Default.GetBytes(others_type);

            // Mode 0 alone uses Compression_QR2x.Compress_by_ver_usage and a two-byte length;
            // every other mode deflates with a one-byte length.
            if (mode == 0)
            {
                var result = Compression_QR2x.Compress_by_ver_usage(others_type);
                // The Int16 conversion throws above 32767 elements.
                Int16 result_len = System.Convert.ToInt16(result.ToArray().Length);

                // This is the same big-endian split through binary text. For 256, "100000000" pads
                // to "0000000100000000", giving high 1 and low 0.
                string bin_result_len = System.Convert.ToString(result_len, 2).PadLeft(16, '0');
                string result_len_high = bin_result_len.Substring(0, 8);
                string result_len_low = bin_result_len.Substring(8, 8);

                byte high_byte = System.Convert.ToByte(result_len_high, 2);
                byte low_byte = System.Convert.ToByte(result_len_low, 2);


                // High byte first, then low: a reader rebuilds the length as high×256+low.
                return_val.Add(high_byte);
                return_val.Add(low_byte);

                return_val.AddRange(result.ToArray());
            }
            else
            {
                MemoryStream others_type_out_in = new MemoryStream(others_type_out, true);
                MemoryStream others_type_out_tmp = new MemoryStream();

                using (DeflateStream ff = new DeflateStream(others_type_out_tmp, System.IO.Compression.CompressionLevel.Optimal))
                {
                    others_type_out_in.CopyTo(ff);
                    ff.Close();
                    var others_type_out_zip = others_type_out_tmp.ToArray();
                    // Convert.ToByte throws OverflowException when the deflated others group
                    // exceeds 255 bytes.
                    return_val.Add(System.Convert.ToByte(others_type_out_zip.Length));
                    return_val.AddRange(others_type_out_zip);
                }
                others_type_out_in.Close();
                others_type_out_tmp.Close();
            }
            // The list holds the count and three length-prefixed groups, in the same layout as
            // QR2x_AutoInput_Encoder_Byte.
            return return_val;

        }
    }
}
