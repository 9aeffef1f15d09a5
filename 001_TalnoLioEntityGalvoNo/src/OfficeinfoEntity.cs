/*
 * Holds seven settable properties, ROW_NUM as an int and six strings, and a copy constructor that
 * duplicates an existing instance field by field.
 */
namespace TalnoLio.Entity.GalvoNo
{
    public class OfficeinfoEntity
    {
        public int ROW_NUM { get; set; }
        public string OF_CD { get; set; }
        public string OF_NM { get; set; }
        public string UP_OF_NM { get; set; }
        public string TOP_OF_NM { get; set; }
        public string BASS_ADRES { get; set; }
        public string BASS_DTL_ADRES { get; set; }

        public OfficeinfoEntity() { }
        /// <summary>
        /// Copies each property explicitly. A null source leaves ROW_NUM at 0 and the strings null,
        /// and a property added later must be copied here too.
        /// </summary>
        public OfficeinfoEntity(OfficeinfoEntity pOfficeinfoEntity)
        {
            if (pOfficeinfoEntity == null) { return; }

            this.ROW_NUM = pOfficeinfoEntity.ROW_NUM;
            this.OF_CD = pOfficeinfoEntity.OF_CD;
            this.OF_NM = pOfficeinfoEntity.OF_NM;
            this.UP_OF_NM = pOfficeinfoEntity.UP_OF_NM;
            this.TOP_OF_NM = pOfficeinfoEntity.TOP_OF_NM;
            this.BASS_ADRES = pOfficeinfoEntity.BASS_ADRES;
            this.BASS_DTL_ADRES = pOfficeinfoEntity.BASS_DTL_ADRES;
        }
    }
}
