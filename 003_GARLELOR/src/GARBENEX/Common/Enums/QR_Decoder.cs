/*
 * Two byte-backed enums share the same eight names and values; numbering jumps from 7 to 10.
 */
namespace GARBENEX.Common.Enums
{
    public enum QR_Decoder : byte
    {
        QrError = 1,
        NotCertiPc = 2,
        CertiError = 3,
        ExpireLicense = 4,
        AbnormalNetworkError = 5,
        PharmInfoError = 6,
        NotAgent = 7,
        PharmCodeError = 10,
    }

    /// <summary>
    /// Equal values mean a cast between the two enums lands on the same-named member.
    /// </summary>
    public enum QR_Decoder_Status : byte
    {
        QrError = 1,
        NotCertiPc = 2,
        CertiError = 3,
        ExpireLicense = 4,
        AbnormalNetworkError = 5,
        PharmInfoError = 6,
        NotAgent = 7,
        PharmCodeError = 10,
    }
}
