/*
 * Produces report counts from two sources. ListBP builds one counter row per matching record from
 * the local NimsMaster table, and ListNims requests counts from the reportcnt endpoint of a remote
 * HTTP API. ListBP needs the DBManager constructor, because it reads DBManagerType and runs its
 * query through that manager. The parameterless constructor does not assign _pDBManager and fits
 * only ListNims and GetEntity. GetEntity turns a row into a ReportCntEntity with DE_CD, DE and
 * twelve integer counters, each 0 when DBNull.
 */
using System;
using System.Data;
using System.Net;
using System.Data.OleDb;
using YS.Core;
using TalnoLio.Entity.GalvoNo;
using TalnoLio.Core;
using System.Text;

namespace TalnoLio.Data.GalvoNo
{
    public class ReportCntProvider : EntityManager<ReportCntEntity>
    {
        #region 생성자
        public ReportCntProvider()
        { 
            
        }
        public ReportCntProvider(DBManager pDBManager)
        {
            this._pDBManager = pDBManager;
        }
        #endregion

        #region 공개 메소드
        public DataTable ListBP
            (
                int     i날짜구분,
                string  str보고구분,
                string  str시작일자,
                string  str종료일자
            )
        {
            try
            {
                IDataParameter[] parameters = null;

                #region 파라메타 설정
                // MSSQL gets SqlParameters and other managers get OleDbParameters. Both are
                // declared with VarChar lengths 3, 8 and 8 for 보고구분, 시작일자 and 종료일자.
                if (this._pDBManager.DBManagerType == DBManagerType.MSSQL)
                {
                    parameters = new IDataParameter[]
                    {
                        new System.Data.SqlClient.SqlParameter("@보고구분               ", SqlDbType.VarChar, 3),
                        new System.Data.SqlClient.SqlParameter("@시작일자               ", SqlDbType.VarChar, 8),
                        new System.Data.SqlClient.SqlParameter("@종료일자               ", SqlDbType.VarChar, 8)
                    };
                }
                else
                {
                    parameters = new IDataParameter[]
                    {
                        new System.Data.OleDb.OleDbParameter("@보고구분               ", OleDbType.VarChar, 3),
                        new System.Data.OleDb.OleDbParameter("@시작일자               ", OleDbType.VarChar, 8),
                        new System.Data.OleDb.OleDbParameter("@종료일자               ", OleDbType.VarChar, 8)
                    };
                }
                // Values are assigned by position, so this order must match the order of the array
                // above.
                parameters[0].Value = str보고구분;
                parameters[1].Value = str시작일자;
                parameters[2].Value = str종료일자;
                #endregion

                StringBuilder SB = new StringBuilder();
                
                SB.AppendLine("SELECT");
                // When i날짜구분 is 1, DE is HDR_DE and DE_CD is the literal '취급일자'. Any other value
                // uses the first eight characters of FILE_CREAT_DT, with DE_CD set to '보고일자'. The
                // WHERE clause below repeats the same choice, so the filtered column and the
                // returned DE always match.
                if (i날짜구분 == 1)
                { SB.AppendLine("'취급일자' as DE_CD, [HDR_DE] as DE"); }
                else
                { SB.AppendLine("'보고일자' as DE_CD, LEFT([FILE_CREAT_DT], 8) as DE"); }
                // There is no GROUP BY, so the table holds one row per record with BPT_COUNT_T
                // fixed at 1, not one row per date.
                SB.AppendLine(",1 as BPT_COUNT_T");
                // RPT_TY_CD decides which flag is set: 0 sets BPT_COUNT_N, 2 sets BPT_COUNT_M and
                // 1 sets BPT_COUNT_C. For example, a record with RPT_TY_CD 2 gives T=1, N=0, M=1,
                // C=0. A code outside 0 to 2 gives T=1 with all three flags at 0. MSSQL gets CASE
                // expressions, and other managers get the IIF form of the same test.
                if (this._pDBManager.DBManagerType == DBManagerType.MSSQL)
                {
                    SB.AppendLine(",CASE WHEN [RPT_TY_CD] = 0 THEN 1 ELSE 0 END as BPT_COUNT_N");
                    SB.AppendLine(",CASE WHEN [RPT_TY_CD] = 2 THEN 1 ELSE 0 END as BPT_COUNT_M");
                    SB.AppendLine(",CASE WHEN [RPT_TY_CD] = 1 THEN 1 ELSE 0 END as BPT_COUNT_C");
                }
                else
                {
                    SB.AppendLine(",IIF([RPT_TY_CD] = 0,1,0) as BPT_COUNT_N");
                    SB.AppendLine(",IIF([RPT_TY_CD] = 2,1,0) as BPT_COUNT_M");
                    SB.AppendLine(",IIF([RPT_TY_CD] = 1,1,0) as BPT_COUNT_C");
                }
                SB.AppendLine(" FROM [NimsMaster]");
                SB.AppendLine(" WHERE [RPT_SE_CD] = @보고구분");
                // BETWEEN includes both ends and compares text, so both bounds must use the same
                // eight-character form as the column they are compared with.
                if (i날짜구분 == 1)
                { SB.AppendLine(" AND [HDR_DE] BETWEEN @시작일자 AND @종료일자"); }
                else
                { SB.AppendLine(" AND LEFT([FILE_CREAT_DT], 8) BETWEEN @시작일자 AND @종료일자"); }
                SB.AppendLine(" AND 전표상태 = 2");

                return _pDBManager.GetDataTable(CommandType.Text, SB.ToString(), parameters);
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "ListBP(int i날짜구분, string str보고구분, string str시작일자, string str종료일자)", ex);
            }
        }

        public string ListNims
            (
                int     TestMode,
                string  k,
                string  fg,
                string  pg,
                string  fg2,
                string  se,
                string  fg3,
                string  sdt,
                string  edt
            )
        {
            try
            {
                string Uri = string.Empty;
                // TestMode 1 selects the test host. Any other value selects the production host.
                if (TestMode == 1)
                { Uri = "https://test.nims.or.kr/api/reportcnt.do"; }
                else
                { Uri = "https://www.nims.or.kr/api/reportcnt.do"; }
                // sdt and edt bound the period on the service side, and fg3 travels alongside
                // them. All values are URL-encoded.
                string Param = $"k={WebUtility.UrlEncode(k)}&fg={WebUtility.UrlEncode(fg)}&pg={WebUtility.UrlEncode(pg)}&fg2={WebUtility.UrlEncode(fg2)}&se={WebUtility.UrlEncode(se)}&fg3={WebUtility.UrlEncode(fg3)}&sdt={WebUtility.UrlEncode(sdt)}&edt={WebUtility.UrlEncode(edt)}";

                // The response string is returned without being parsed.
                return TalnoLioFunction.NimsApi(Uri, Param);
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "ListNims(TestMode, k, fg, pg, fg2, se, fg3, sdt, edt)", ex);
            }
        }
        #endregion

        #region 메소드 재정의
        public override ReportCntEntity GetEntity(DataRow pDataRow)
        {
            try
            {
                if (pDataRow == null)
                { return null; }
                else
                {
                    // DE_CD and DE are read as strings. Every counter goes through YSToInt32 and
                    // becomes 0 on DBNull. The indexer throws ArgumentException for any of the
                    // fourteen names missing from the row's table, and the catch below wraps that
                    // exception.
                    return new ReportCntEntity
                    {
                        DE_CD           = pDataRow["DE_CD"]             is DBNull ? string.Empty : pDataRow["DE_CD"] as String,
                        DE              = pDataRow["DE"]                is DBNull ? string.Empty : pDataRow["DE"] as String,
                        BPT_COUNT_T     = pDataRow["BPT_COUNT_T"]       is DBNull ? 0 :             pDataRow["BPT_COUNT_T"].YSToInt32(),
                        BPT_COUNT_N     = pDataRow["BPT_COUNT_N"]       is DBNull ? 0 :             pDataRow["BPT_COUNT_N"].YSToInt32(),
                        BPT_COUNT_M     = pDataRow["BPT_COUNT_M"]       is DBNull ? 0 :             pDataRow["BPT_COUNT_M"].YSToInt32(),
                        BPT_COUNT_C     = pDataRow["BPT_COUNT_C"]       is DBNull ? 0 :             pDataRow["BPT_COUNT_C"].YSToInt32(),
                        RPT_COUNT_T     = pDataRow["RPT_COUNT_T"]       is DBNull ? 0 :             pDataRow["RPT_COUNT_T"].YSToInt32(),
                        RPT_COUNT_N     = pDataRow["RPT_COUNT_N"]       is DBNull ? 0 :             pDataRow["RPT_COUNT_N"].YSToInt32(),
                        RPT_COUNT_M     = pDataRow["RPT_COUNT_M"]       is DBNull ? 0 :             pDataRow["RPT_COUNT_M"].YSToInt32(),
                        RPT_COUNT_C     = pDataRow["RPT_COUNT_C"]       is DBNull ? 0 :             pDataRow["RPT_COUNT_C"].YSToInt32(),
                        CPT_COUNT_T     = pDataRow["CPT_COUNT_T"]       is DBNull ? 0 :             pDataRow["CPT_COUNT_T"].YSToInt32(),
                        CPT_COUNT_N     = pDataRow["CPT_COUNT_N"]       is DBNull ? 0 :             pDataRow["CPT_COUNT_N"].YSToInt32(),
                        CPT_COUNT_M     = pDataRow["CPT_COUNT_M"]       is DBNull ? 0 :             pDataRow["CPT_COUNT_M"].YSToInt32(),
                        CPT_COUNT_C     = pDataRow["CPT_COUNT_C"]       is DBNull ? 0 :             pDataRow["CPT_COUNT_C"].YSToInt32()
                    };
                }
            }
            catch (ExceptionManager ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Exceptions other than ExceptionManager are wrapped with the method name.
                throw new ExceptionManager(this, "GetEntity(pDataRow)", ex);
            }
        }
        #endregion
    }
}
