/*
 * Holds fifteen settable properties, nine strings, four ints and two DateTime values, with a copy
 * constructor. Nothing here transforms or checks any value, so each property holds exactly what
 * the caller assigns.
 */
using System;

namespace TalnoLio.Entity.GalvoNo
{
    public class PharmacistEntity
    {
        public string 약사코드 { get; set; }
        public string 암호화약사주민번호 { get; set; }
        public string 약사명 { get; set; }
        public string 비고 { get; set; }
        /// <summary>
        /// UP_Date and DEL_Date are non-nullable, so an unset date reads as DateTime.MinValue.
        /// Del_Chk is a separate int, and no code here ties its value to DEL_Date.
        /// </summary>
        public DateTime UP_Date { get; set; }
        public DateTime DEL_Date { get; set; }
        public int Del_Chk { get; set; }
        public int 로그인권한 { get; set; }
        public string 약사면허번호 { get; set; }
        public string 아이디 { get; set; }
        /// <summary>
        /// 오류횟수 is a plain int that nothing here increments, resets or bounds.
        /// </summary>
        public int 오류횟수 { get; set; }
        public string 전화번호 { get; set; }
        public string 핸드폰번호 { get; set; }
        public string 마약류아이디 { get; set; }
        public int 암호화여부 { get; set; }

        public PharmacistEntity() { }
        /// <summary>
        /// Copies every property one by one. All members are value types or strings, so the copy is
        /// independent, and a new property needs its own line here.
        /// </summary>
        public PharmacistEntity(PharmacistEntity pPharmacistEntity)
        {
            // A null source returns early with the ints at 0, both dates at DateTime.MinValue and
            // the strings null.
            if (pPharmacistEntity == null) { return; }

            this.약사코드 = pPharmacistEntity.약사코드;
            this.암호화약사주민번호 = pPharmacistEntity.암호화약사주민번호;
            this.약사명 = pPharmacistEntity.약사명;
            this.비고 = pPharmacistEntity.비고;
            this.UP_Date = pPharmacistEntity.UP_Date;
            this.DEL_Date = pPharmacistEntity.DEL_Date;
            this.Del_Chk = pPharmacistEntity.Del_Chk;
            this.로그인권한 = pPharmacistEntity.로그인권한;
            this.약사면허번호 = pPharmacistEntity.약사면허번호;
            this.아이디 = pPharmacistEntity.아이디;
            this.오류횟수 = pPharmacistEntity.오류횟수;
            this.전화번호 = pPharmacistEntity.전화번호;
            this.핸드폰번호 = pPharmacistEntity.핸드폰번호;
            this.마약류아이디 = pPharmacistEntity.마약류아이디;
            this.암호화여부 = pPharmacistEntity.암호화여부;
        }
    }
}
