/*
 * Carries one record as fifteen public settable properties, ROW_NUM as an int and the other
 * fourteen as strings. No member validates, formats or derives a value, and the copy constructor
 * duplicates an existing instance field by field.
 */
namespace TalnoLio.Entity.GalvoNo
{
    public class BsshinfoEntity
    {
        public int ROW_NUM { get; set; }
        public string BSSH_CD { get; set; }
        public string BSSH_NM { get; set; }
        public string INDUTY_CD { get; set; }
        public string INDUTY_NM { get; set; }
        public string HDNT_CD { get; set; }
        public string HDNT_NM { get; set; }
        public string BIZRNO { get; set; }
        public string RPRSNTV_NM { get; set; }
        public string CHRG_NM { get; set; }
        public string HPTL_NO { get; set; }
        public string TEL_NO { get; set; }
        public string JOIN_YN { get; set; }
        public string BSSH_STTUS_NM { get; set; }
        public string PRMISN_NO { get; set; }

        public BsshinfoEntity() { }
        /// <summary>
        /// Copies every property explicitly, so a property added to the class needs its own line
        /// here or copies will keep its default. All members are ints or immutable strings, so the
        /// copy is fully independent of the source.
        /// </summary>
        public BsshinfoEntity(BsshinfoEntity pBsshinfoEntity)
        {
            // A null source returns early, leaving ROW_NUM at 0 and every string null, the same as
            // the parameterless constructor.
            if (pBsshinfoEntity == null) { return; }

            this.ROW_NUM = pBsshinfoEntity.ROW_NUM;
            this.BSSH_CD = pBsshinfoEntity.BSSH_CD;
            this.BSSH_NM = pBsshinfoEntity.BSSH_NM;
            this.INDUTY_CD = pBsshinfoEntity.INDUTY_CD;
            this.INDUTY_NM = pBsshinfoEntity.INDUTY_NM;
            this.HDNT_CD = pBsshinfoEntity.HDNT_CD;
            this.HDNT_NM = pBsshinfoEntity.HDNT_NM;
            this.BIZRNO = pBsshinfoEntity.BIZRNO;
            this.RPRSNTV_NM = pBsshinfoEntity.RPRSNTV_NM;
            this.CHRG_NM = pBsshinfoEntity.CHRG_NM;
            this.HPTL_NO = pBsshinfoEntity.HPTL_NO;
            this.TEL_NO = pBsshinfoEntity.TEL_NO;
            this.JOIN_YN = pBsshinfoEntity.JOIN_YN;
            this.BSSH_STTUS_NM = pBsshinfoEntity.BSSH_STTUS_NM;
            this.PRMISN_NO = pBsshinfoEntity.PRMISN_NO;
        }
    }
}
