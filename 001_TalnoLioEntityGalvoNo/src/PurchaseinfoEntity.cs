/*
 * Holds one purchase row as flat properties: ROW_NUM plus string and double columns named after
 * the database fields. Nothing here validates, parses or converts the values. Callers fill the
 * properties directly or clone an existing row through the copy constructor, which copies every
 * property one by one.
 */
namespace TalnoLio.Entity.GalvoNo
{
    public class PurchaseinfoEntity
    {
        #region 컬럼 호출 순번
        /// <summary>
        /// ROW_NUM sits apart from the column region but is copied like the others; it stays 0 when
        /// never set.
        /// </summary>
        public int ROW_NUM { get; set; }
        #endregion

        #region DB에서 가져오는 변수명
        /// <summary>
        /// Every column that is not a quantity is kept as a raw string, including any that look
        /// like codes or dates, so format checks belong to the caller.
        /// </summary>
        public string HDR_DE { get; set; }
        public string BSSH_CD { get; set; }
        public string RPTR_ENTRPS_NM { get; set; }
        public string PRDUCT_CD { get; set; }
        public string PRDUCT_NM { get; set; }
        public string MNF_NO { get; set; }
        public string MNF_SEQ { get; set; }
        /// <summary>
        /// MIN_DISTB_QY, PRD_MIN_DISTB_QY, PCE_QY and PRD_TOT_PCE_QY are doubles and may hold
        /// fractions; none is checked for sign or range here.
        /// </summary>
        public double MIN_DISTB_QY { get; set; }
        public string PRD_MIN_DISTB_UNIT { get; set; }
        public double PRD_MIN_DISTB_QY { get; set; }
        public double PCE_QY { get; set; }
        public double PRD_TOT_PCE_QY { get; set; }
        public string PRD_PCE_UNIT { get; set; }
        public string STORGE_NO { get; set; }
        public string STORGE_NM { get; set; }
        public string BIZRNO { get; set; }
        public string PRD_SGTIN { get; set; }
        public string PRD_VALID_DE { get; set; }
        public string PCM_RPT_AT { get; set; }
        public string USR_RPT_ID_NO { get; set; }
        public string CHRG_NM { get; set; }
        public string CHRG_TEL_NO { get; set; }
        public string REF_USR_RPT_ID_NO { get; set; }
        public string PRTM_SE_NM { get; set; }
        public string RPT_DE { get; set; }
        public string RPT_TY_NM { get; set; }
        public string INDUTY_CD_NM { get; set; }
        #endregion

        #region 생성자
        public PurchaseinfoEntity()
        {

        }

        /// <summary>
        /// Builds an independent clone: every property is a value type or an immutable string, so
        /// later changes to the copy never reach the source.
        /// </summary>
        public PurchaseinfoEntity(PurchaseinfoEntity pPurchaseinfoEntity)
        {
            // A null source yields an entity with nulls and zeros rather than an exception.
            if (pPurchaseinfoEntity == null) return;
            ROW_NUM = pPurchaseinfoEntity.ROW_NUM;
            HDR_DE = pPurchaseinfoEntity.HDR_DE;
            BSSH_CD = pPurchaseinfoEntity.BSSH_CD;
            RPTR_ENTRPS_NM = pPurchaseinfoEntity.RPTR_ENTRPS_NM;
            PRDUCT_CD = pPurchaseinfoEntity.PRDUCT_CD;
            PRDUCT_NM = pPurchaseinfoEntity.PRDUCT_NM;
            MNF_NO = pPurchaseinfoEntity.MNF_NO;
            MNF_SEQ = pPurchaseinfoEntity.MNF_SEQ;
            MIN_DISTB_QY = pPurchaseinfoEntity.MIN_DISTB_QY;
            PRD_MIN_DISTB_UNIT = pPurchaseinfoEntity.PRD_MIN_DISTB_UNIT;
            PRD_MIN_DISTB_QY = pPurchaseinfoEntity.PRD_MIN_DISTB_QY;
            PCE_QY = pPurchaseinfoEntity.PCE_QY;
            PRD_TOT_PCE_QY = pPurchaseinfoEntity.PRD_TOT_PCE_QY;
            PRD_PCE_UNIT = pPurchaseinfoEntity.PRD_PCE_UNIT;
            STORGE_NO = pPurchaseinfoEntity.STORGE_NO;
            STORGE_NM = pPurchaseinfoEntity.STORGE_NM;
            BIZRNO = pPurchaseinfoEntity.BIZRNO;
            PRD_SGTIN = pPurchaseinfoEntity.PRD_SGTIN;
            PRD_VALID_DE = pPurchaseinfoEntity.PRD_VALID_DE;
            PCM_RPT_AT = pPurchaseinfoEntity.PCM_RPT_AT;
            USR_RPT_ID_NO = pPurchaseinfoEntity.USR_RPT_ID_NO;
            CHRG_NM = pPurchaseinfoEntity.CHRG_NM;
            CHRG_TEL_NO = pPurchaseinfoEntity.CHRG_TEL_NO;
            REF_USR_RPT_ID_NO = pPurchaseinfoEntity.REF_USR_RPT_ID_NO;
            PRTM_SE_NM = pPurchaseinfoEntity.PRTM_SE_NM;
            RPT_DE = pPurchaseinfoEntity.RPT_DE;
            RPT_TY_NM = pPurchaseinfoEntity.RPT_TY_NM;
            INDUTY_CD_NM = pPurchaseinfoEntity.INDUTY_CD_NM;
        }
        #endregion
    }
}
