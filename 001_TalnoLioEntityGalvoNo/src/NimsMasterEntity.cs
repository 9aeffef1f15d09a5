/*
 * Holds the header of a record as forty-three settable properties, forty strings and three ints,
 * with a copy constructor that duplicates an instance. No member parses, checks or derives
 * anything, so every value is exactly what the caller assigned. The type holds no collection of
 * NimsDetailEntity objects, even though the two types share several property names.
 */
namespace TalnoLio.Entity.GalvoNo
{
    public class NimsMasterEntity
    {
        public string 전표구분 { get; set; }
        public string 전표코드 { get; set; }
        public string 전표일련 { get; set; }
        /// <summary>
        /// 전표상태 and 전표연동 are ints with no range check. Any value, including a negative one, is
        /// accepted, and a fresh instance starts both at 0.
        /// </summary>
        public int 전표상태 { get; set; }
        public int 전표연동 { get; set; }
        public string 생성파일명 { get; set; }
        public string 상대사업자번호 { get; set; }
        /// <summary>
        /// HDR_DE is a plain string rather than a DateTime, as are DSUSE_DE and FILE_CREAT_DT
        /// below. Because of this, no format is enforced, and an empty or malformed value is stored
        /// without complaint.
        /// </summary>
        public string HDR_DE { get; set; }
        public string RPT_SE_CD { get; set; }
        public string USR_RPT_ID_NO { get; set; }
        public string REF_USR_RPT_ID_NO { get; set; }
        public string RPT_TY_CD { get; set; }
        public string RMK { get; set; }
        public string RPTR_NM { get; set; }
        public string RPTR_ENTRPS_NM { get; set; }
        public string CHRG_NM { get; set; }
        public string CHRG_TEL_NO { get; set; }
        public string CHRG_MP_NO { get; set; }
        /// <summary>
        /// RND_DTL_RPT_CNT is a standalone int. Nothing in this type keeps it in step with any
        /// count of detail records, so whoever fills it is responsible for its value.
        /// </summary>
        public int RND_DTL_RPT_CNT { get; set; }
        public string OPP_BSSH_NM { get; set; }
        public string OPP_BSSH_CD { get; set; }
        public string OPP_STORGE_NO { get; set; }
        public string MDC_PAT_SE_CD { get; set; }
        public string MDC_PAT_ID_NO_TY_CD { get; set; }
        public string MDC_PAT_ID_NO { get; set; }
        public string MDC_PAT_NM { get; set; }
        public string MDC_HPTL_NO { get; set; }
        public string MDC_INSTT_NM { get; set; }
        public string MDC_LCNS_ASORT_CD { get; set; }
        public string MDC_LCNS_NO { get; set; }
        public string MDC_PRSC_DOC_NM { get; set; }
        public string MDC_PRSC_ORD_NO { get; set; }
        public string MDC_DISS_CODE { get; set; }
        public string TRNSFR_SE_CD { get; set; }
        public string DSUSE_SE_CD { get; set; }
        public string DSUSE_PRV_CD { get; set; }
        public string DSUSE_MTH_CD { get; set; }
        public string DSUSE_LOC { get; set; }
        public string DSUSE_DE { get; set; }
        public string DSUSE_INSTT_CD { get; set; }
        public string DSUSE_INSTT_NM { get; set; }
        public string REGISTER_ID { get; set; }
        public string FILE_CREAT_DT { get; set; }

        public NimsMasterEntity() { }
        /// <summary>
        /// Copies forty-three properties in declaration order. Since all are strings or ints, the
        /// copy shares no mutable state with the source. This list alone defines what a copy
        /// contains, so it must grow whenever the class gains a property.
        /// </summary>
        public NimsMasterEntity(NimsMasterEntity pNimsMasterEntity)
        {
            // A null source returns early, leaving the three ints at 0 and all forty strings null.
            if (pNimsMasterEntity == null) { return; }

            this.전표구분=pNimsMasterEntity.전표구분;
            this.전표코드=pNimsMasterEntity.전표코드;
            this.전표일련=pNimsMasterEntity.전표일련;
            this.전표상태=pNimsMasterEntity.전표상태;
            this.전표연동=pNimsMasterEntity.전표연동;
            this.생성파일명=pNimsMasterEntity.생성파일명;
            this.상대사업자번호=pNimsMasterEntity.상대사업자번호;
            this.HDR_DE=pNimsMasterEntity.HDR_DE;
            this.RPT_SE_CD=pNimsMasterEntity.RPT_SE_CD;
            this.USR_RPT_ID_NO=pNimsMasterEntity.USR_RPT_ID_NO;
            this.REF_USR_RPT_ID_NO=pNimsMasterEntity.REF_USR_RPT_ID_NO;
            this.RPT_TY_CD=pNimsMasterEntity.RPT_TY_CD;
            this.RMK=pNimsMasterEntity.RMK;
            this.RPTR_NM=pNimsMasterEntity.RPTR_NM;
            this.RPTR_ENTRPS_NM=pNimsMasterEntity.RPTR_ENTRPS_NM;
            this.CHRG_NM=pNimsMasterEntity.CHRG_NM;
            this.CHRG_TEL_NO=pNimsMasterEntity.CHRG_TEL_NO;
            this.CHRG_MP_NO=pNimsMasterEntity.CHRG_MP_NO;
            this.RND_DTL_RPT_CNT=pNimsMasterEntity.RND_DTL_RPT_CNT;
            this.OPP_BSSH_NM=pNimsMasterEntity.OPP_BSSH_NM;
            this.OPP_BSSH_CD=pNimsMasterEntity.OPP_BSSH_CD;
            this.OPP_STORGE_NO=pNimsMasterEntity.OPP_STORGE_NO;
            this.MDC_PAT_SE_CD=pNimsMasterEntity.MDC_PAT_SE_CD;
            this.MDC_PAT_ID_NO_TY_CD=pNimsMasterEntity.MDC_PAT_ID_NO_TY_CD;
            this.MDC_PAT_ID_NO=pNimsMasterEntity.MDC_PAT_ID_NO;
            this.MDC_PAT_NM=pNimsMasterEntity.MDC_PAT_NM;
            this.MDC_HPTL_NO=pNimsMasterEntity.MDC_HPTL_NO;
            this.MDC_INSTT_NM=pNimsMasterEntity.MDC_INSTT_NM;
            this.MDC_LCNS_ASORT_CD=pNimsMasterEntity.MDC_LCNS_ASORT_CD;
            this.MDC_LCNS_NO=pNimsMasterEntity.MDC_LCNS_NO;
            this.MDC_PRSC_DOC_NM=pNimsMasterEntity.MDC_PRSC_DOC_NM;
            this.MDC_PRSC_ORD_NO=pNimsMasterEntity.MDC_PRSC_ORD_NO;
            this.MDC_DISS_CODE=pNimsMasterEntity.MDC_DISS_CODE;
            this.TRNSFR_SE_CD=pNimsMasterEntity.TRNSFR_SE_CD;
            this.DSUSE_SE_CD=pNimsMasterEntity.DSUSE_SE_CD;
            this.DSUSE_PRV_CD=pNimsMasterEntity.DSUSE_PRV_CD;
            this.DSUSE_MTH_CD=pNimsMasterEntity.DSUSE_MTH_CD;
            this.DSUSE_LOC=pNimsMasterEntity.DSUSE_LOC;
            this.DSUSE_DE=pNimsMasterEntity.DSUSE_DE;
            this.DSUSE_INSTT_CD=pNimsMasterEntity.DSUSE_INSTT_CD;
            this.DSUSE_INSTT_NM=pNimsMasterEntity.DSUSE_INSTT_NM;
            this.REGISTER_ID=pNimsMasterEntity.REGISTER_ID;
            this.FILE_CREAT_DT=pNimsMasterEntity.FILE_CREAT_DT;
        }
    }
}
