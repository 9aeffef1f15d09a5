/*
 * Holds two strings and twelve int counters with a copy constructor. The counters are arranged as
 * three prefixes, BPT, RPT and CPT, each with the suffixes T, N, M and C.
 */
namespace TalnoLio.Entity.GalvoNo
{
    public class ReportCntEntity
    {
        public string DE_CD { get; set; }
        public string DE { get; set; }
        /// <summary>
        /// Each counter is an independent int, with no overflow or negative check. Nothing here
        /// keeps a _T value related to the _N, _M and _C values of its prefix.
        /// </summary>
        public int BPT_COUNT_T { get; set; }
        public int BPT_COUNT_N { get; set; }
        public int BPT_COUNT_M { get; set; }
        public int BPT_COUNT_C { get; set; }
        public int RPT_COUNT_T { get; set; }
        public int RPT_COUNT_N { get; set; }
        public int RPT_COUNT_M { get; set; }
        public int RPT_COUNT_C { get; set; }
        public int CPT_COUNT_T { get; set; }
        public int CPT_COUNT_N { get; set; }
        public int CPT_COUNT_M { get; set; }
        public int CPT_COUNT_C { get; set; }


        public ReportCntEntity() { }
        /// <summary>
        /// Copies all fourteen properties, so a copy is independent of its source. A property added
        /// to the class needs a line here as well.
        /// </summary>
        public ReportCntEntity(ReportCntEntity pReportCntEntity)
        {
            // A null source leaves every counter at 0 and both DE_CD and DE null.
            if (pReportCntEntity == null) { return; }

            this.DE_CD=pReportCntEntity.DE_CD;
            this.DE=pReportCntEntity.DE;
            this.BPT_COUNT_T=pReportCntEntity.BPT_COUNT_T;
            this.BPT_COUNT_N=pReportCntEntity.BPT_COUNT_N;
            this.BPT_COUNT_M=pReportCntEntity.BPT_COUNT_M;
            this.BPT_COUNT_C=pReportCntEntity.BPT_COUNT_C;
            this.RPT_COUNT_T=pReportCntEntity.RPT_COUNT_T;
            this.RPT_COUNT_N=pReportCntEntity.RPT_COUNT_N;
            this.RPT_COUNT_M=pReportCntEntity.RPT_COUNT_M;
            this.RPT_COUNT_C=pReportCntEntity.RPT_COUNT_C;
            this.CPT_COUNT_T=pReportCntEntity.CPT_COUNT_T;
            this.CPT_COUNT_N=pReportCntEntity.CPT_COUNT_N;
            this.CPT_COUNT_M=pReportCntEntity.CPT_COUNT_M;
            this.CPT_COUNT_C=pReportCntEntity.CPT_COUNT_C;
       }
    }
}
