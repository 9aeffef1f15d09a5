/*
 * Reads product records through two stored procedures and maps their rows to WebProductEntity.
 * Select looks up by product code and Search by free text, and both run through the DBManager
 * handed to the constructor. The procedure names are built from TypeNameNonProvider: PR_ plus that
 * name plus _S_PK for Select, and plus _S for Search.
 */
using System;
using System.Data;
using YS.Core;
using TalnoLio.Entity.GalvoNo;

namespace TalnoLio.Data.GalvoNo
{
    public class WebProductProvider : EntityManager<WebProductEntity>
    {
        public WebProductProvider (DBManager pDBManager)
        {
            _pDBManager = pDBManager;
        }

        public DataTable Select(string strPdtCd)
        {
            try
            {
                // Unlike the other database providers here, this one always builds a SqlParameter,
                // whatever the DBManagerType. The code parameter is declared VarChar 16.
                IDataParameter[] parameters = new IDataParameter[]
                {
                    new System.Data.SqlClient.SqlParameter("@PdtCd     ", SqlDbType.VarChar, 16)
                };

                parameters[0].Value = strPdtCd;

                // CommandType.StoredProcedure makes the string a procedure name rather than SQL
                // text.
                return _pDBManager.GetDataTable(CommandType.StoredProcedure, $"PR_{TypeNameNonProvider}_S_PK", parameters);
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "Select(strPdtCd)", ex);
            }
        }

        public DataTable Search(string strSearchText)
        {
            try
            {
                // The search text parameter is declared VarChar 100 and is passed to the procedure
                // unchanged.
                IDataParameter[] parameters = new IDataParameter[]
                {
                    new System.Data.SqlClient.SqlParameter("@SearchText", SqlDbType.VarChar, 100)
                };

                parameters[0].Value = strSearchText;

                return _pDBManager.GetDataTable(CommandType.StoredProcedure, $"PR_{TypeNameNonProvider}_S", parameters);
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "Search(strSearchText)", ex);
            }
        }

        public override WebProductEntity GetEntity(DataRow pDataRow)
        {
            try
            {
                if (pDataRow == null)
                { return null; }
                else
                {
                    // TotCn uses a direct (int) cast, so the procedure must return it as an int;
                    // any other type throws InvalidCastException, which the catch below wraps. The
                    // other columns default to empty strings on DBNull.
                    return new WebProductEntity
                    {
                        PdtCd           = pDataRow["PdtCd"]         is DBNull ? string.Empty :  pDataRow["PdtCd"] as String,
                        PdtNm            = pDataRow["PdtNm"]        is DBNull ? string.Empty :  pDataRow["PdtNm"] as String,
                        PharmCmpNm      = pDataRow["PharmCmpNm"]    is DBNull ? string.Empty :  pDataRow["PharmCmpNm"] as String,
                        StdCd           = pDataRow["StdCd"]         is DBNull ? string.Empty :  pDataRow["StdCd"] as String,
                        TotCn           = pDataRow["TotCn"]         is DBNull ? 0 :             (int)pDataRow["TotCn"],
                        ManCd           = pDataRow["ManCd"]         is DBNull ? string.Empty :  pDataRow["ManCd"] as String,
                        NrcSn           = pDataRow["NrcSn"]         is DBNull ? string.Empty :  pDataRow["NrcSn"] as String,
                        PrtSn           = pDataRow["PrtSn"]         is DBNull ? string.Empty :  pDataRow["PrtSn"] as String
                    };
                }
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Any exception other than ExceptionManager is wrapped with the method name.
                throw new ExceptionManager(this, "GetEntity(pDataRow)", ex);
            }
        }
    }
}
