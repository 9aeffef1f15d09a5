/*
 * Holds one product entry with string columns and an int count, plus a copy constructor covering
 * all eight properties.
 */
namespace TalnoLio.Entity.GalvoNo
{
    public class WebProductEntity
    {
        #region DB에서 가져오는 변수명

        public string PdtCd { get; set; } //상품코드
        public string PdtNm { get; set; } //상품명
        public string PharmCmpNm { get; set; } //업체명
        public string StdCd { get; set; } //표준코드
        /// <summary>
        /// TotCn is an int, unlike the double quantities in the other entities, so it cannot store
        /// fractional counts.
        /// </summary>
        public int TotCn { get; set; } //수량
        #endregion

        /// <summary>
        /// ManCd, NrcSn and PrtSn sit outside the column region but are still copied by the copy
        /// constructor.
        /// </summary>
        public string ManCd { get; set; }
        public string NrcSn { get; set; }
        public string PrtSn { get; set; }

        #region 생성자
        public WebProductEntity()
        {

        }

        public WebProductEntity(WebProductEntity pWebProductEntity)
        {
            if (pWebProductEntity == null) return;
            PdtCd = pWebProductEntity.PdtCd;
            PdtNm = pWebProductEntity.PdtNm;
            PharmCmpNm = pWebProductEntity.PharmCmpNm;
            StdCd = pWebProductEntity.StdCd;
            TotCn = pWebProductEntity.TotCn;
            ManCd = pWebProductEntity.ManCd;
            NrcSn = pWebProductEntity.NrcSn;
            PrtSn = pWebProductEntity.PrtSn;
        }
        #endregion
    }
}
