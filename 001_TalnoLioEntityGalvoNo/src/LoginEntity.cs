/*
 * Holds thirteen settable properties, TestMode and RPTR_SN as ints and the other eleven as
 * strings, plus a copy constructor; nothing here checks or transforms the values it stores.
 */
namespace TalnoLio.Entity.GalvoNo
{
    public class LoginEntity
    {
        public int TestMode { get; set; }
        public int RPTR_SN { get; set; }
        public string EncryptKey { get; set; }
        public string SW_ID { get; set; }
        public string UID { get; set; }
        public string BSSH_CD { get; set; }
        public string RPTR_ENTRPS_NM { get; set; }
        public string RPTR_ENTRPS_NO { get; set; }
        public string RPTR_NM { get; set; }
        public string REGISTER_ID { get; set; }
        public string CHRG_NM { get; set; }
        public string CHRG_TEL_NO { get; set; }
        public string CHRG_MP_NO { get; set; }

        public LoginEntity() { }
        /// <summary>
        /// Assigns each property from the source in turn. Only ints and strings are involved, so
        /// later changes to either object never show up in the other, and a newly added property
        /// must be added to this list to survive a copy.
        /// </summary>
        public LoginEntity(LoginEntity pLoginEntity)
        {
            // Null input yields both ints at 0 and all strings null.
            if (pLoginEntity == null) { return; }

            this.TestMode = pLoginEntity.TestMode;
            this.RPTR_SN = pLoginEntity.RPTR_SN;
            this.EncryptKey = pLoginEntity.EncryptKey;
            this.SW_ID = pLoginEntity.SW_ID;
            this.UID = pLoginEntity.UID;
            this.BSSH_CD = pLoginEntity.BSSH_CD;
            this.RPTR_ENTRPS_NM = pLoginEntity.RPTR_ENTRPS_NM;
            this.RPTR_ENTRPS_NO = pLoginEntity.RPTR_ENTRPS_NO;
            this.RPTR_NM = pLoginEntity.RPTR_NM;
            this.REGISTER_ID = pLoginEntity.REGISTER_ID;
            this.CHRG_NM = pLoginEntity.CHRG_NM;
            this.CHRG_TEL_NO = pLoginEntity.CHRG_TEL_NO;
            this.CHRG_MP_NO = pLoginEntity.CHRG_MP_NO;
        }
    }
}
