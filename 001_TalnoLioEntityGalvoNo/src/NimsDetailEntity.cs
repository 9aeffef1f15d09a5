/*
 * Models one line of detail data as twenty-nine settable properties: nineteen strings, seven
 * double quantities, two int counts and one DateTime. A copy constructor duplicates a whole
 * instance. The type shares the names 전표구분, 전표코드, 전표일련 and USR_RPT_ID_NO with NimsMasterEntity,
 * though no code here links objects of the two types.
 */
using System;

namespace TalnoLio.Entity.GalvoNo
{
    public class NimsDetailEntity
    {
        public string 전표구분 { get; set; }
        public string 전표코드 { get; set; }
        public string 전표일련 { get; set; }
        public string 상세일련 { get; set; }
        public string 상품명 { get; set; }
        public string 보험코드 { get; set; }
        public string 취급단위 { get; set; }
        public string 중점일반 { get; set; }
        public string USR_RPT_ID_NO { get; set; }
        public string USR_RPT_LN_ID_NO { get; set; }
        public string STORGE_NO { get; set; }
        public string MVMN_TY_CD { get; set; }
        public string PRDUCT_CD { get; set; }
        public string MNF_NO { get; set; }
        public string MNF_SEQ { get; set; }
        /// <summary>
        /// Quantities are doubles, so fractional amounts are kept exactly as assigned; this type
        /// applies no rounding, unit conversion or range check to any of them.
        /// </summary>
        public double MIN_DISTB_QY { get; set; }
        public string PRD_MIN_DISTB_UNIT { get; set; }
        public double PCE_QY { get; set; }
        public string PRD_PCE_UNIT { get; set; }
        public string PRDUCT_NM { get; set; }
        public double PRD_MIN_DISTB_QY { get; set; }
        public double PRD_TOT_PCE_QY { get; set; }
        /// <summary>
        /// PRD_VALID_DE is a non-nullable DateTime, so an unset value reads as DateTime.MinValue
        /// rather than null, and a reader cannot tell "never set" from that value.
        /// </summary>
        public DateTime PRD_VALID_DE { get; set; }
        public double MDC_SUM_QY { get; set; }
        public double MDC_ONCE_QY { get; set; }
        /// <summary>
        /// MDC_ADE_CNT and MDC_TOT_DCNT are plain ints that are not checked against each other or
        /// against any quantity.
        /// </summary>
        public int MDC_ADE_CNT { get; set; }
        public int MDC_TOT_DCNT { get; set; }
        public double MDC_AFT_DSUSE_QY { get; set; }
        public string MDC_AFT_DSUSE_UNIT { get; set; }

        public NimsDetailEntity() { }
        /// <summary>
        /// Copies all twenty-nine properties one by one. Every member is a value type or an
        /// immutable string, so the result is independent of the source. A new property needs a
        /// matching line here, or copies carry its default.
        /// </summary>
        public NimsDetailEntity(NimsDetailEntity pNimsDetailEntity)
        {
            // Null input returns early: strings stay null, numbers stay 0 and PRD_VALID_DE stays
            // DateTime.MinValue.
            if (pNimsDetailEntity == null) { return; }

            this.전표구분=pNimsDetailEntity.전표구분;
            this.전표코드=pNimsDetailEntity.전표코드;
            this.전표일련=pNimsDetailEntity.전표일련;
            this.상세일련=pNimsDetailEntity.상세일련;
            this.상품명=pNimsDetailEntity.상품명;
            this.보험코드=pNimsDetailEntity.보험코드;
            this.취급단위=pNimsDetailEntity.취급단위;
            this.중점일반=pNimsDetailEntity.중점일반;
            this.USR_RPT_ID_NO=pNimsDetailEntity.USR_RPT_ID_NO;
            this.USR_RPT_LN_ID_NO=pNimsDetailEntity.USR_RPT_LN_ID_NO;
            this.STORGE_NO=pNimsDetailEntity.STORGE_NO;
            this.MVMN_TY_CD=pNimsDetailEntity.MVMN_TY_CD;
            this.PRDUCT_CD=pNimsDetailEntity.PRDUCT_CD;
            this.MNF_NO=pNimsDetailEntity.MNF_NO;
            this.MNF_SEQ=pNimsDetailEntity.MNF_SEQ;
            this.MIN_DISTB_QY=pNimsDetailEntity.MIN_DISTB_QY;
            this.PRD_MIN_DISTB_UNIT=pNimsDetailEntity.PRD_MIN_DISTB_UNIT;
            this.PCE_QY=pNimsDetailEntity.PCE_QY;
            this.PRD_PCE_UNIT=pNimsDetailEntity.PRD_PCE_UNIT;
            this.PRDUCT_NM=pNimsDetailEntity.PRDUCT_NM;
            this.PRD_MIN_DISTB_QY=pNimsDetailEntity.PRD_MIN_DISTB_QY;
            this.PRD_TOT_PCE_QY=pNimsDetailEntity.PRD_TOT_PCE_QY;
            this.PRD_VALID_DE=pNimsDetailEntity.PRD_VALID_DE;
            this.MDC_SUM_QY=pNimsDetailEntity.MDC_SUM_QY;
            this.MDC_ONCE_QY=pNimsDetailEntity.MDC_ONCE_QY;
            this.MDC_ADE_CNT=pNimsDetailEntity.MDC_ADE_CNT;
            this.MDC_TOT_DCNT=pNimsDetailEntity.MDC_TOT_DCNT;
            this.MDC_AFT_DSUSE_QY=pNimsDetailEntity.MDC_AFT_DSUSE_QY;
            this.MDC_AFT_DSUSE_UNIT=pNimsDetailEntity.MDC_AFT_DSUSE_UNIT;
        }
    }
}
