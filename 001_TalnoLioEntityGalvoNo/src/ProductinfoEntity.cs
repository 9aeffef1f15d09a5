/*
 * Holds sixteen settable properties, thirteen strings, two doubles and ROW_NUM as an int, with a
 * copy constructor. PRD_MIN_DISTB_QY, PRD_TOT_PCE_QY and PRDUCT_CD share names and types with
 * properties of NimsDetailEntity, but nothing here copies values between the two types.
 */
namespace TalnoLio.Entity.GalvoNo
{
    public class ProductinfoEntity
    {
        public int ROW_NUM { get; set; }
        public string PRDUCT_CD { get; set; }
        public string PRDUCT_NM { get; set; }
        public string PRDLST_MST_CD { get; set; }
        public string NRCD_SE_NM { get; set; }
        public string PRTM_SE_NM { get; set; }
        /// <summary>
        /// Both quantities are doubles that are stored as assigned, with no rounding or check for
        /// zero or negative values.
        /// </summary>
        public double PRD_MIN_DISTB_QY { get; set; }
        public string STD_PACKNG_STLE_NM { get; set; }
        public double PRD_TOT_PCE_QY { get; set; }
        public string PCE_CO_UNIT_NM { get; set; }
        /// <summary>
        /// RGS_DT and UPD_DT are strings, so no date format is parsed or enforced, and their order
        /// is not checked.
        /// </summary>
        public string RGS_DT { get; set; }
        public string UPD_DT { get; set; }
        public string 마약향정 { get; set; }
        public string 중점일반 { get; set; }
        public string 제품유통단위 { get; set; }
        public string 제품낱개단위 { get; set; }

        public ProductinfoEntity() { }
        /// <summary>
        /// Copies every property one by one. A new property needs a line here, or copies keep its
        /// default.
        /// </summary>
        public ProductinfoEntity(ProductinfoEntity pProductinfoEntity)
        {
            // A null source returns early with ROW_NUM and both doubles at 0 and all strings null.
            if (pProductinfoEntity == null) { return; }

            this.ROW_NUM = pProductinfoEntity.ROW_NUM;
            this.PRDUCT_CD = pProductinfoEntity.PRDUCT_CD;
            this.PRDUCT_NM = pProductinfoEntity.PRDUCT_NM;
            this.PRDLST_MST_CD = pProductinfoEntity.PRDLST_MST_CD;
            this.NRCD_SE_NM = pProductinfoEntity.NRCD_SE_NM;
            this.PRTM_SE_NM = pProductinfoEntity.PRTM_SE_NM;
            this.PRD_MIN_DISTB_QY = pProductinfoEntity.PRD_MIN_DISTB_QY;
            this.STD_PACKNG_STLE_NM = pProductinfoEntity.STD_PACKNG_STLE_NM;
            this.PRD_TOT_PCE_QY = pProductinfoEntity.PRD_TOT_PCE_QY;
            this.PCE_CO_UNIT_NM = pProductinfoEntity.PCE_CO_UNIT_NM;
            this.RGS_DT = pProductinfoEntity.RGS_DT;
            this.UPD_DT = pProductinfoEntity.UPD_DT;
            this.마약향정 = pProductinfoEntity.마약향정;
            this.중점일반 = pProductinfoEntity.중점일반;
            this.제품유통단위 = pProductinfoEntity.제품유통단위;
            this.제품낱개단위 = pProductinfoEntity.제품낱개단위;
        }
    }
}
