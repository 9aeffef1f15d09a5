/*
 * Runs SQL text or stored procedures against SQL Server or an OleDb source and returns a
 * DataTable, an affected-row count or a single value. The constructor picks a DbProviderFactory
 * once. Each public method passes Run a delegate that does the actual read. Run opens a new
 * connection on every call and disposes it before returning, so no connection or transaction is
 * shared between calls.
 */
using System;
using System.Data;
using System.Data.Common;

namespace YS.Core
{
    /// <summary>
    ///  DBManager
    ///  -------
    ///  SQL Server(System.Data.SqlClient) 또는 Access(System.Data.OleDb) 에 연결해 SQL 을 실행한다.
    ///  연결과 명령은 DbProviderFactories 에서 얻고, Provider 의 파라메타는 그대로 명령에 붙인다.
    /// </summary>
    public class DBManager
    {
        private readonly DbProviderFactory _pFactory;
        private readonly string _strConnectionString;

        #region public DBManager(pDBManagerType, pConnectionString)
        /// <param name="pDBManagerType">DB 종류</param>
        /// <param name="pConnectionString">연결 문자열</param>
        public DBManager(DBManagerType pDBManagerType, string pConnectionString)
        {
            this.DBManagerType = pDBManagerType;
            this._strConnectionString = pConnectionString;
            // Every type other than MSSQL (which SQLClient shares) selects OleDb. GetFactory
            // throws if that provider is not registered on the machine.
            this._pFactory = DbProviderFactories.GetFactory(pDBManagerType == DBManagerType.MSSQL ? "System.Data.SqlClient" : "System.Data.OleDb");
        }
        #endregion

        public DBManagerType DBManagerType { get; private set; }

        #region public DataTable GetDataTable(pCommandType, pCommandText[, pParams])
        public DataTable GetDataTable(CommandType pCommandType, string pCommandText)
        {
            // A null parameter array means the command runs with no parameters.
            return GetDataTable(pCommandType, pCommandText, null);
        }

        public DataTable GetDataTable(CommandType pCommandType, string pCommandText, IDataParameter[] pParams)
        {
            return Run(pCommandType, pCommandText, pParams, oCommand =>
            {
                DataTable oDataTable = new DataTable();
                using (DbDataReader oReader = oCommand.ExecuteReader())
                {
                    // Load reads every row while the connection is still open, so the table is
                    // complete before Run disposes the connection.
                    oDataTable.Load(oReader);
                }
                return oDataTable;
            });
        }
        #endregion

        #region public int Execute(pCommandType, pCommandText, pParams)
        public int Execute(CommandType pCommandType, string pCommandText, IDataParameter[] pParams)
        {
            // Returns the count of affected rows from ExecuteNonQuery, which ADO.NET reports as -1
            // for statements such as SELECT.
            return Run(pCommandType, pCommandText, pParams, oCommand => oCommand.ExecuteNonQuery());
        }
        #endregion

        #region public object GetScalar(pCommandType, pCommandText[, pParams])
        public object GetScalar(CommandType pCommandType, string pCommandText)
        {
            return GetScalar(pCommandType, pCommandText, null);
        }

        public object GetScalar(CommandType pCommandType, string pCommandText, IDataParameter[] pParams)
        {
            // ExecuteScalar gives the first column of the first row, or null when there are no
            // rows; a NULL value comes back as DBNull.
            return Run(pCommandType, pCommandText, pParams, oCommand => oCommand.ExecuteScalar());
        }
        #endregion

        /// <summary>
        ///  연결을 열어 명령을 실행한다. 오류는 그대로 호출한 Provider 로 올라가 그 이름으로 감싸진다.
        /// </summary>
        private T Run<T>(CommandType pCommandType, string pCommandText, IDataParameter[] pParams, Func<DbCommand, T> pAction)
        {
            using (DbConnection oConnection = _pFactory.CreateConnection())
            using (DbCommand oCommand = _pFactory.CreateCommand())
            {
                oConnection.ConnectionString = _strConnectionString;
                oConnection.Open();

                oCommand.Connection = oConnection;
                oCommand.CommandType = pCommandType;
                oCommand.CommandText = pCommandText;
                if (pParams != null)
                {
                    foreach (IDataParameter oParam in pParams)
                    {
                        // The caller's own parameter objects are attached, so they must be of the
                        // provider's type, for example SqlParameter with SqlClient.
                        oCommand.Parameters.Add(oParam);
                    }
                }
                // The delegate must finish all reading here, because the command and connection
                // are disposed as soon as it returns. Exceptions pass through unwrapped.
                return pAction(oCommand);
            }
        }
    }
}
