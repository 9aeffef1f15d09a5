/*
 * Reads the latest 현재고 of one product from the 재고변경이력 table and maps a result row to a
 * BPStockEntity. The constructor stores the DBManager that Select later uses, so the provider must
 * be built with a working manager. Select picks the parameter class by DBManagerType and runs the
 * query, and GetEntity turns each returned row into an entity.
 */
using System;
using System.Data;
using System.Data.OleDb;
using YS.Core;
using TalnoLio.Entity.GalvoNo;

namespace TalnoLio.Data.GalvoNo
{
    public class BPStockProvider : EntityManager<BPStockEntity>
    {
        public BPStockProvider (DBManager pDBManager)
        {
            _pDBManager = pDBManager;
        }

        public DataTable Select(string str상품코드)
        {
            try
            {
                IDataParameter[] parameters = null;

                // MSSQL gets a SqlParameter. Any other manager type gets an OleDbParameter with
                // the same name and VarChar length 10.
                if (this._pDBManager.DBManagerType == DBManagerType.MSSQL)
                {
                    parameters = new IDataParameter[]
                    {
                        new System.Data.SqlClient.SqlParameter("@상품코드", SqlDbType.VarChar, 10)
                    };
                }
                else
                {
                    parameters = new IDataParameter[]
                    {
                        new System.Data.OleDb.OleDbParameter("@상품코드", OleDbType.VarChar, 10)
                    };
                }
                parameters[0].Value = str상품코드;

                // The subquery finds the latest 날짜 for the product, and the outer query returns
                // 현재고 from rows on that date. If several rows share that date, all of them come
                // back. A product with no history gives an empty table.
                string SQL = "SELECT 현재고 FROM 재고변경이력 WHERE 상품코드=@상품코드 AND 날짜=(SELECT MAX(날짜) FROM 재고변경이력 WHERE 상품코드=@상품코드)";

                return _pDBManager.GetDataTable(CommandType.Text, SQL, parameters);
            }
            catch (ExceptionManager ex)
            {
                // An ExceptionManager passes up unchanged. Any other exception is wrapped together
                // with this provider and the method name.
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "Select(str상품코드)", ex);
            }
        }

        public override BPStockEntity GetEntity(DataRow pDataRow)
        {
            try
            {
                if (pDataRow == null)
                { return null; }
                else
                {
                    // A DBNull 현재고 becomes 0, so a missing stock value and a real zero look the
                    // same to callers.
                    return new BPStockEntity
                    {
                        현재고         = pDataRow["현재고"]    is DBNull ? 0 : pDataRow["현재고"].YSToDouble()
                    };
                }
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "GetEntity(pDataRow)", ex);
            }
        }
    }
}
