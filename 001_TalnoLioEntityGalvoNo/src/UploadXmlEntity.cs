/*
 * Holds two string values, code and result, and can clone them from another instance.
 */
namespace TalnoLio.Entity.GalvoNo
{
    public class UploadXmlEntity
    {
        #region DB에서 가져오는 변수명
        public string code { get; set; }
        public string result { get; set; }
        #endregion

        #region 생성자
        public UploadXmlEntity()
        {

        }

        public UploadXmlEntity(UploadXmlEntity pUploadXmlEntity)
        {
            // A null source leaves both strings null.
            if (pUploadXmlEntity == null) return;
            code = pUploadXmlEntity.code;
            result = pUploadXmlEntity.result;
        }
        #endregion
    }
}
