/*
 * Holds one row of five string columns plus ROW_NUM, and a copy constructor that clones them all.
 */
namespace TalnoLio.Entity.GalvoNo
{
    public class SeqinfoEntity
    {
        #region 컬럼 호출 순번
        public int ROW_NUM { get; set; }
        #endregion

        #region DB에서 가져오는 변수명
        public string PRDUCT_CD { get; set; }
        public string PRDUCT_NM { get; set; }
        public string MNF_NO { get; set; }
        public string MNF_SEQ { get; set; }
        /// <summary>
        /// PRD_VALID_DE is a plain string, so this class does no parsing or validation of it.
        /// </summary>
        public string PRD_VALID_DE { get; set; }
        #endregion

        #region 생성자
        public SeqinfoEntity()
        {

        }

        public SeqinfoEntity(SeqinfoEntity pSeqinfoEntity)
        {
            // A null source returns early, leaving every property at its default.
            if (pSeqinfoEntity == null) return;
            ROW_NUM = pSeqinfoEntity.ROW_NUM;
            PRDUCT_CD = pSeqinfoEntity.PRDUCT_CD;
            PRDUCT_NM = pSeqinfoEntity.PRDUCT_NM;
            MNF_NO = pSeqinfoEntity.MNF_NO;
            MNF_SEQ = pSeqinfoEntity.MNF_SEQ;
            PRD_VALID_DE = pSeqinfoEntity.PRD_VALID_DE;
        }
        #endregion
    }
}
