/*
 * Lists the rows of 사용약품 whose 마약류 column equals 1 and maps each row to a BPUseProductEntity
 * holding 상품코드, 표준코드 and 상품명. Select runs only through the DBManager given to the constructor.
 */
using System;
using System.Data;
using YS.Core;
using TalnoLio.Entity.GalvoNo;

namespace TalnoLio.Data.GalvoNo
{
    public class BPUseProductProvider : EntityManager<BPUseProductEntity>
    {
        public BPUseProductProvider (DBManager pDBManager)
        {
            _pDBManager = pDBManager;
        }

        public DataTable Select()
        {
            try
            {
                // The query takes no parameters and has no ORDER BY, so rows come back in whatever
                // order the database returns them.
                string SQL = "SELECT 상품코드, 표준코드, 상품명 FROM 사용약품 WHERE 마약류=1";

                return _pDBManager.GetDataTable(CommandType.Text, SQL);
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "Select()", ex);
            }
        }

        public override BPUseProductEntity GetEntity(DataRow pDataRow)
        {
            try
            {
                if (pDataRow == null)
                { return null; }
                else
                {
                    // DBNull becomes an empty string. A non-null value that is not a string
                    // becomes null through the as cast, not an empty string.
                    return new BPUseProductEntity
                    {
                        상품코드        = pDataRow["상품코드"]    is DBNull ? string.Empty : pDataRow["상품코드"] as String,
                        표준코드        = pDataRow["표준코드"]    is DBNull ? string.Empty : pDataRow["표준코드"] as String,
                        상품명          = pDataRow["상품명"]      is DBNull ? string.Empty : pDataRow["상품명"] as String
                    };
                }
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Any exception other than ExceptionManager is wrapped with the method name, so
                // callers only ever catch one exception type.
                throw new ExceptionManager(this, "GetEntity(pDataRow)", ex);
            }
        }
    }
}
