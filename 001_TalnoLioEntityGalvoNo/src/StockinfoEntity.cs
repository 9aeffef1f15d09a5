/*
 * Holds one stock row: ROW_NUM, string columns and three double quantities. Values are set by
 * callers or cloned through the copy constructor, which copies each of the seventeen properties;
 * the class itself computes nothing and checks no range.
 */
namespace TalnoLio.Entity.GalvoNo
{
    public class StockinfoEntity
    {
        #region 컬럼 호출 순번
        public int ROW_NUM { get; set; }
        #endregion

        #region DB에서 가져오는 변수명
        /// <summary>
        /// Identifying columns such as STORGE_NO, PRDUCT_CD, MNF_NO and MNF_SEQ are strings, so
        /// leading zeros and non-numeric text are kept exactly as given.
        /// </summary>
        public string STORGE_NO { get; set; }
        public string STORGE_NM { get; set; }
        public string PRDUCT_CD { get; set; }
        public string PRDUCT_NM { get; set; }
        public string MNF_NO { get; set; }
        public string MNF_SEQ { get; set; }
        public string PRD_VALID_DE { get; set; }
        /// <summary>
        /// Stock quantities are double; their units are held in PRD_MIN_DISTB_UNIT and
        /// PRD_PCE_UNIT.
        /// </summary>
        public double MIN_DISTB_INVT_QY { get; set; }
        public string PRTM_SE_CD { get; set; }
        public string STORGE_SE_NM { get; set; }
        public string PRD_MIN_DISTB_UNIT { get; set; }
        /// <summary>
        /// PRD_TOT_PCE_QY and PCE_INVT_QY are doubles like MIN_DISTB_INVT_QY, and nothing here ties
        /// them to one another, so any relation between them must be kept by the code that fills
        /// them.
        /// </summary>
        public double PRD_TOT_PCE_QY { get; set; }
        public double PCE_INVT_QY { get; set; }
        public string PRD_PCE_UNIT { get; set; }
        public string DDLN_YM { get; set; }
        public string HDR_DE { get; set; }
        #endregion

        #region 생성자
        public StockinfoEntity()
        {

        }

        public StockinfoEntity(StockinfoEntity pStockinfoEntity)
        {
            // With a null source the new entity keeps nulls and zeros.
            if (pStockinfoEntity == null) return;
            ROW_NUM = pStockinfoEntity.ROW_NUM;
            STORGE_NO = pStockinfoEntity.STORGE_NO;
            STORGE_NM = pStockinfoEntity.STORGE_NM;
            PRDUCT_CD = pStockinfoEntity.PRDUCT_CD;
            PRDUCT_NM = pStockinfoEntity.PRDUCT_NM;
            MNF_NO = pStockinfoEntity.MNF_NO;
            MNF_SEQ = pStockinfoEntity.MNF_SEQ;
            PRD_VALID_DE = pStockinfoEntity.PRD_VALID_DE;
            MIN_DISTB_INVT_QY = pStockinfoEntity.MIN_DISTB_INVT_QY;
            PRTM_SE_CD = pStockinfoEntity.PRTM_SE_CD;
            STORGE_SE_NM = pStockinfoEntity.STORGE_SE_NM;
            PRD_MIN_DISTB_UNIT = pStockinfoEntity.PRD_MIN_DISTB_UNIT;
            PRD_TOT_PCE_QY = pStockinfoEntity.PRD_TOT_PCE_QY;
            PCE_INVT_QY = pStockinfoEntity.PCE_INVT_QY;
            PRD_PCE_UNIT = pStockinfoEntity.PRD_PCE_UNIT;
            DDLN_YM = pStockinfoEntity.DDLN_YM;
            HDR_DE = pStockinfoEntity.HDR_DE;
        }
        #endregion
    }
}
