/*
 * Holds one row with ROW_NUM and two string columns, USR_RPT_ID_NO and RPT_AT, plus a copy
 * constructor.
 */
namespace TalnoLio.Entity.GalvoNo
{
    public class ReportinfoEntity
    {
        #region 컬럼 호출 순번
        public int ROW_NUM { get; set; }
        #endregion

        #region DB에서 가져오는 변수명
        public string USR_RPT_ID_NO { get; set; }
        public string RPT_AT { get; set; }
        #endregion

        #region 생성자
        public ReportinfoEntity()
        {

        }

        public ReportinfoEntity(ReportinfoEntity pReportinfoEntity)
        {
            // A null source leaves ROW_NUM at 0 and both strings null.
            if (pReportinfoEntity == null) return;
            ROW_NUM = pReportinfoEntity.ROW_NUM;
            USR_RPT_ID_NO = pReportinfoEntity.USR_RPT_ID_NO;
            RPT_AT = pReportinfoEntity.RPT_AT;
        }
        #endregion
    }
}
