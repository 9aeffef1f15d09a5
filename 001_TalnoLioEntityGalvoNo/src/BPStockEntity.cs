/*
 * Holds one double stock value and can copy it from another instance.
 */
namespace TalnoLio.Entity.GalvoNo
{
    public class BPStockEntity
    {
        #region DB에서 가져오는 변수명
        public double 현재고 { get; set; }
        #endregion

        #region 생성자
        public BPStockEntity()
        {

        }

        public BPStockEntity(BPStockEntity pBPStockEntity)
        {
            // A null source leaves 현재고 at 0 instead of throwing.
            if(pBPStockEntity == null ) return;
            현재고 = pBPStockEntity.현재고;
        }
        #endregion
    }
}
