/*
 * Carries three string values for a product row and offers a copy constructor that duplicates
 * them.
 */
namespace TalnoLio.Entity.GalvoNo
{
    public class BPUseProductEntity
    {
        #region DB에서 가져오는 변수명
        public string 상품코드 { get; set; }
        public string 표준코드 { get; set; }
        public string 상품명 { get; set; }
        #endregion

        #region 생성자
        public BPUseProductEntity()
        {

        }

        public BPUseProductEntity(BPUseProductEntity pBPUseProductEntity)
        {
            // With a null source every string property stays null, and no exception is thrown.
            if(pBPUseProductEntity == null ) return;
            상품코드 = pBPUseProductEntity.상품코드;
            표준코드 = pBPUseProductEntity.표준코드;
            상품명 = pBPUseProductEntity.상품명;
        }
        #endregion
    }
}
