/*
 * Turns compressed byte lists back into strings by passing them to a new DALLEVIA_DECODE_MAIN on
 * each call; according to its own summary, that decoder inflates the data first. Each method uses
 * the decoder variant that matches one Compression_QR2x method. One extra variant takes ushort
 * values instead of bytes.
 */
using System.Collections.Generic;

namespace GARLELOR
{
    /// <summary>
    /// Compression_QR2x 의 역. DALLEVIA 복호기가 먼저 Inflate 한다.
    /// </summary>
    public static class Decompression_QR2x
    {
        public static string DeCompress_by_ver_usage(List<byte> input_data)
        {
            return new DALLEVIA_DECODE_MAIN().DALLEVIA_decode_main_usage(input_data);
        }

        public static string DeCompress_by_ver_usage_ushort(List<ushort> input_data)
        {
            return new DALLEVIA_DECODE_MAIN().DALLEVIA_decode_main_usage_ushort(input_data);
        }

        public static string DeCompress_by_ver_drugname(List<byte> input_data)
        {
            return new DALLEVIA_DECODE_MAIN().DALLEVIA_decode_main_drugname(input_data);
        }

        public static string DeCompress_by_ver(List<byte> input_data)
        {
            return new DALLEVIA_DECODE_MAIN().DALLEVIA_decode_main(input_data);
        }
    }
}
