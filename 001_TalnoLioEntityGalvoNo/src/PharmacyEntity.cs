/*
 * Holds twenty-seven settable properties, twenty-six strings and one int, plus a copy constructor.
 * No member formats, validates or derives a value, so every string keeps whatever text is
 * assigned, including null or empty.
 */
namespace TalnoLio.Entity.GalvoNo
{
    public class PharmacyEntity
    {
        public string 약국명 { get; set; }
        public string 약사명 { get; set; }
        public string 요양기관번호 { get; set; }
        public string 암호화약사주민번호 { get; set; }
        public string 사업자번호 { get; set; }
        public string 업태 { get; set; }
        public string 종목 { get; set; }
        public string 전화번호 { get; set; }
        public string 팩스번호 { get; set; }
        public string 우편번호 { get; set; }
        public string 사업주소1 { get; set; }
        public string 사업주소2 { get; set; }
        public string 연합회지부 { get; set; }
        public string EDiid { get; set; }
        public string 암호화Edipass { get; set; }
        public string 산재요양기관번호 { get; set; }
        public string 보훈병원등록번호 { get; set; }
        public string 작성자 { get; set; }
        public string 암호화작성자주민번호 { get; set; }
        public string 수진자ID { get; set; }
        public string 암호화수진자Pws { get; set; }
        public string 은행명 { get; set; }
        public string 계좌번호 { get; set; }
        public string 면허번호 { get; set; }
        public string 마약류키 { get; set; }
        public string 마약류식별 { get; set; }
        /// <summary>
        /// 암호화여부 is the only non-string property. A fresh instance, or one copied from null, has it
        /// at 0 while every other property is null.
        /// </summary>
        public int 암호화여부 { get; set; }

        public PharmacyEntity() { }
        /// <summary>
        /// Copies the properties in declaration order. Because all are strings or an int, the copy
        /// is independent of the source, and later edits to one never reach the other. Any property
        /// added to the class needs a line here, or copies silently lose its value.
        /// </summary>
        public PharmacyEntity(PharmacyEntity pPharmacyEntity)
        {
            // Null input is not an error; the constructor returns early and leaves all defaults in
            // place.
            if (pPharmacyEntity == null) { return; }

            this.약국명 = pPharmacyEntity.약국명;
            this.약사명 = pPharmacyEntity.약사명;
            this.요양기관번호 = pPharmacyEntity.요양기관번호;
            this.암호화약사주민번호 = pPharmacyEntity.암호화약사주민번호;
            this.사업자번호 = pPharmacyEntity.사업자번호;
            this.업태 = pPharmacyEntity.업태;
            this.종목 = pPharmacyEntity.종목;
            this.전화번호 = pPharmacyEntity.전화번호;
            this.팩스번호 = pPharmacyEntity.팩스번호;
            this.우편번호 = pPharmacyEntity.우편번호;
            this.사업주소1 = pPharmacyEntity.사업주소1;
            this.사업주소2 = pPharmacyEntity.사업주소2;
            this.연합회지부 = pPharmacyEntity.연합회지부;
            this.EDiid = pPharmacyEntity.EDiid;
            this.암호화Edipass = pPharmacyEntity.암호화Edipass;
            this.산재요양기관번호 = pPharmacyEntity.산재요양기관번호;
            this.보훈병원등록번호 = pPharmacyEntity.보훈병원등록번호;
            this.작성자 = pPharmacyEntity.작성자;
            this.암호화작성자주민번호 = pPharmacyEntity.암호화작성자주민번호;
            this.수진자ID = pPharmacyEntity.수진자ID;
            this.암호화수진자Pws = pPharmacyEntity.암호화수진자Pws;
            this.은행명 = pPharmacyEntity.은행명;
            this.계좌번호 = pPharmacyEntity.계좌번호;
            this.면허번호 = pPharmacyEntity.면허번호;
            this.마약류키 = pPharmacyEntity.마약류키;
            this.마약류식별 = pPharmacyEntity.마약류식별;
            this.암호화여부 = pPharmacyEntity.암호화여부;
        }
    }
}
