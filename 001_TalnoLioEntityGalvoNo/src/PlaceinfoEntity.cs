/*
 * Holds nine settable properties, ROW_NUM as an int and eight strings, with a copy constructor
 * that duplicates an instance field by field.
 */
namespace TalnoLio.Entity.GalvoNo
{
    public class PlaceinfoEntity
    {
        public string BSSH_NM { get; set; }
        public int ROW_NUM { get; set; }
        public string BASS_ADRES { get; set; }
        public string USE_AT { get; set; }
        public string STORGE_SE_NM { get; set; }
        public string STORGE_NO { get; set; }
        public string BASS_DTL_ADRES { get; set; }
        public string BSSH_CD { get; set; }
        public string STORGE_NM { get; set; }

        public PlaceinfoEntity() { }
        /// <summary>
        /// Copies each property explicitly. With only ints and strings, the result is independent
        /// of the source. A new property must be added here or its value is lost in copies.
        /// </summary>
        public PlaceinfoEntity(PlaceinfoEntity pPlaceinfoEntity)
        {
            // A null source gives ROW_NUM 0 and null strings.
            if (pPlaceinfoEntity == null) { return; }

            this.BSSH_NM = pPlaceinfoEntity.BSSH_NM;
            this.ROW_NUM = pPlaceinfoEntity.ROW_NUM;
            this.BASS_ADRES = pPlaceinfoEntity.BASS_ADRES;
            this.USE_AT = pPlaceinfoEntity.USE_AT;
            this.STORGE_SE_NM = pPlaceinfoEntity.STORGE_SE_NM;
            this.STORGE_NO = pPlaceinfoEntity.STORGE_NO;
            this.BASS_DTL_ADRES = pPlaceinfoEntity.BASS_DTL_ADRES;
            this.BSSH_CD = pPlaceinfoEntity.BSSH_CD;
            this.STORGE_NM = pPlaceinfoEntity.STORGE_NM;
        }
    }
}
