/*
 * Reads and writes rows of the NimsMaster table through the DBManager given to the constructor.
 * Every statement is built as text and bound to parameters, which are created as SqlClient or
 * OleDb objects depending on DBManager.DBManagerType. Rows are keyed by 전표구분, 전표코드 and 전표일련:
 * Select, Update, Update_전표상태 and Delete address one such key, while Select_DeleteTarget and List
 * return filtered sets and Select_TodaySn and Select_ModifySn return the highest stored suffix of
 * 전표코드 or 전표일련. Insert and Update encrypt MDC_PAT_ID_NO with ConfigManager.SecurityKey before
 * writing, and GetEntity decrypts it with TryDecrypt when it turns a DataRow into a
 * NimsMasterEntity. Apart from the constructor, each method passes an ExceptionManager through
 * unchanged and wraps any other exception in a new one.
 */
#region

using System;
using System.Data;
using System.Data.OleDb;
using TalnoLio.Core;
using TalnoLio.Entity.GalvoNo;
using YS.Core;
using System.Text;

#endregion

namespace TalnoLio.Data.GalvoNo
{
	/// <summary>
	///  테이블[NimsMaster]에 대한 데이터처리를 담당하는 클래스
	/// 이 클래스에서는 [NimsMaster] 테이블에 CRUD 하는 데이터 메소드들이 제공됩니다.
	/// </summary>
    public class NimsMasterProvider : EntityManager<NimsMasterEntity>
	{
		/// <summary>
		/// 생성자(시스템 DB 연결시)
		/// </summary>
		public NimsMasterProvider(DBManager pDBManager)
		{
			// Stores the manager that every method below uses twice: to pick the parameter class
			// and to run the statement. The argument is not checked for null, so a null manager
			// first fails at the DBManagerType read inside a query method's try block, and that
			// NullReferenceException comes out wrapped in ExceptionManager.
			this._pDBManager = pDBManager;
		}

        /// <summary>
        /// 테이블[NimsMaster]을 특정 조건으로 조회합니다.
        /// </summary>
        public DataTable Select(string str전표구분, string str전표코드, string str전표일련)
        {
            // Returns every column of the rows whose three key columns equal the arguments, as the
            // DataTable produced by GetDataTable. Because all columns are selected, each returned
            // row can be passed to GetEntity.
            try
            {
                // Filled by exactly one of the two branches below. The Value assignments further
                // down address it by index, so both branches must build their entries in the same
                // order.
                IDataParameter[] plstrParams = null;

                // Only SQLClient gets SqlParameter objects. Every other DBManagerType value falls
                // to the OleDb branch, including any value added to that enum later.
                if (this._pDBManager.DBManagerType == DBManagerType.SQLClient)
                {
                    // Lengths 1, 13 and 2 are the same VarChar sizes that Insert and Update
                    // declare for the key columns. No length check on the arguments is made in
                    // this class.
                    plstrParams = new IDataParameter[] {
						new System.Data.SqlClient.SqlParameter("@전표구분               ", SqlDbType.VarChar, 1),
						new System.Data.SqlClient.SqlParameter("@전표코드               ", SqlDbType.VarChar, 13),
						new System.Data.SqlClient.SqlParameter("@전표일련               ", SqlDbType.VarChar, 2),
					};
                }
                else
                {
                    // Mirrors the SqlClient list name for name and size for size, so the statement
                    // text below works with either list.
                    plstrParams = new IDataParameter[] {
						new System.Data.OleDb.OleDbParameter("@전표구분               ", OleDbType.VarChar, 1),
						new System.Data.OleDb.OleDbParameter("@전표코드               ", OleDbType.VarChar, 13),
						new System.Data.OleDb.OleDbParameter("@전표일련               ", OleDbType.VarChar, 2),
					};
                }

                // Values go in by position: index 0 is 전표구분, 1 is 전표코드 and 2 is 전표일련, matching the
                // array order above.
                plstrParams[0].Value = str전표구분;
                plstrParams[1].Value = str전표코드;
                plstrParams[2].Value = str전표일련;

                // The statement is assembled line by line. Each AppendLine adds a line break, so
                // the pieces never run together even where a line has no trailing space.
                StringBuilder sbQuery = new StringBuilder();
                // Each column is aliased to its own name, so the DataTable's column names equal
                // the table's. GetEntity reads the row by exactly these names.
                sbQuery.AppendLine("      SELECT [전표구분]            AS 전표구분");
                sbQuery.AppendLine("            ,[전표코드]            AS 전표코드");
                sbQuery.AppendLine("            ,[전표일련]            AS 전표일련");
                sbQuery.AppendLine("            ,[전표상태]            AS 전표상태");
                sbQuery.AppendLine("            ,[전표연동]            AS 전표연동");
                sbQuery.AppendLine("            ,[생성파일명]          AS 생성파일명");
                sbQuery.AppendLine("            ,[상대사업자번호]      AS 상대사업자번호");
                sbQuery.AppendLine("            ,[HDR_DE]              AS HDR_DE");
                sbQuery.AppendLine("            ,[RPT_SE_CD]           AS RPT_SE_CD");
                sbQuery.AppendLine("            ,[USR_RPT_ID_NO]       AS USR_RPT_ID_NO");
                sbQuery.AppendLine("            ,[REF_USR_RPT_ID_NO]   AS REF_USR_RPT_ID_NO");
                sbQuery.AppendLine("            ,[RPT_TY_CD]           AS RPT_TY_CD");
                sbQuery.AppendLine("            ,[RMK]                 AS RMK      ");
                sbQuery.AppendLine("            ,[RPTR_NM]             AS RPTR_NM  ");
                sbQuery.AppendLine("            ,[RPTR_ENTRPS_NM]      AS RPTR_ENTRPS_NM");
                sbQuery.AppendLine("            ,[CHRG_NM]             AS CHRG_NM  ");
                sbQuery.AppendLine("            ,[CHRG_TEL_NO]         AS CHRG_TEL_NO");
                sbQuery.AppendLine("            ,[CHRG_MP_NO]          AS CHRG_MP_NO");
                sbQuery.AppendLine("            ,[RND_DTL_RPT_CNT]     AS RND_DTL_RPT_CNT");
                sbQuery.AppendLine("            ,[OPP_BSSH_NM]         AS OPP_BSSH_NM");
                sbQuery.AppendLine("            ,[OPP_BSSH_CD]         AS OPP_BSSH_CD");
                sbQuery.AppendLine("            ,[OPP_STORGE_NO]       AS OPP_STORGE_NO");
                sbQuery.AppendLine("            ,[MDC_PAT_SE_CD]       AS MDC_PAT_SE_CD");
                sbQuery.AppendLine("            ,[MDC_PAT_ID_NO_TY_CD] AS MDC_PAT_ID_NO_TY_CD");
                sbQuery.AppendLine("            ,[MDC_PAT_ID_NO]       AS MDC_PAT_ID_NO");
                sbQuery.AppendLine("            ,[MDC_PAT_NM]          AS MDC_PAT_NM");
                sbQuery.AppendLine("            ,[MDC_HPTL_NO]         AS MDC_HPTL_NO");
                sbQuery.AppendLine("            ,[MDC_INSTT_NM]        AS MDC_INSTT_NM");
                sbQuery.AppendLine("            ,[MDC_LCNS_ASORT_CD]   AS MDC_LCNS_ASORT_CD");
                sbQuery.AppendLine("            ,[MDC_LCNS_NO]         AS MDC_LCNS_NO");
                sbQuery.AppendLine("            ,[MDC_PRSC_DOC_NM]     AS MDC_PRSC_DOC_NM");
                sbQuery.AppendLine("            ,[MDC_PRSC_ORD_NO]     AS MDC_PRSC_ORD_NO");
                sbQuery.AppendLine("            ,[MDC_DISS_CODE]       AS MDC_DISS_CODE");
                sbQuery.AppendLine("            ,[TRNSFR_SE_CD]        AS TRNSFR_SE_CD");
                sbQuery.AppendLine("            ,[DSUSE_SE_CD]         AS DSUSE_SE_CD");
                sbQuery.AppendLine("            ,[DSUSE_PRV_CD]        AS DSUSE_PRV_CD");
                sbQuery.AppendLine("            ,[DSUSE_MTH_CD]        AS DSUSE_MTH_CD");
                sbQuery.AppendLine("            ,[DSUSE_LOC]           AS DSUSE_LOC");
                sbQuery.AppendLine("            ,[DSUSE_DE]            AS DSUSE_DE");
                sbQuery.AppendLine("            ,[DSUSE_INSTT_CD]      AS DSUSE_INSTT_CD");
                sbQuery.AppendLine("            ,[DSUSE_INSTT_NM]      AS DSUSE_INSTT_NM");
                sbQuery.AppendLine("            ,[REGISTER_ID]         AS REGISTER_ID");
                sbQuery.AppendLine("            ,[FILE_CREAT_DT]       AS FILE_CREAT_DT");
                // Selecting every column, in the same set that Select_DeleteTarget and List use,
                // keeps the three result shapes interchangeable for GetEntity.
                sbQuery.AppendLine("        FROM [NimsMaster]");
                // Matching uses plain text equality. A stored 전표일련 of "01" is not found with the
                // argument "1", so callers must pass the exact stored text.
                sbQuery.AppendLine("       WHERE [전표구분]                = @전표구분");
                sbQuery.AppendLine("         AND [전표코드]                = @전표코드");
                sbQuery.AppendLine("         AND [전표일련]                = @전표일련");
                sbQuery.AppendLine("    ORDER BY [전표구분]                DESC");
                sbQuery.AppendLine("            ,[전표코드]                DESC");
                sbQuery.AppendLine("            ,[전표일련]                DESC");

                // CommandType.Text is used because the SQL is built here rather than stored in the
                // database. The parameter array built above travels with it.
                return this._pDBManager.GetDataTable(CommandType.Text, sbQuery.ToString(), plstrParams);
            }
            catch (ExceptionManager exManager)
            {
                // An ExceptionManager raised further down, for example by GetDataTable, is
                // rethrown as it is, so it is not wrapped a second time.
                throw exManager;
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped with this provider and the method's signature
                // text, which tells the reader where it came from.
                throw new ExceptionManager(this, "Select(str전표구분, str전표코드, str전표일련)", ex);
            }
        }

        /// <summary>
        /// Returns the rows that share 전표구분 and 전표코드 with the arguments, have a 전표일련 different from
        /// both str전표일련1 and str전표일련2, and have 전표상태 0 or 1. Example: under one code, serials 00,
        /// 01, 02 and 03 have states 0, 1, 1 and 2; with arguments 01 and 02, only 00 is returned,
        /// because 03 fails the state test. Passing the same serial twice excludes just that one
        /// serial.
        /// </summary>
        public DataTable Select_DeleteTarget(string str전표구분, string str전표코드, string str전표일련1, string str전표일련2)
        {
            // The body follows the same build, bind, run and wrap sequence as Select, with a
            // fourth parameter for the second excluded serial.
            try
            {
                IDataParameter[] plstrParams = null;

                // The provider choice is the same as in Select: SQLClient gets SqlParameter,
                // everything else gets OleDbParameter.
                if (this._pDBManager.DBManagerType == DBManagerType.SQLClient)
                {
                    // The two serial parameters each take the two-character size of 전표일련.
                    plstrParams = new IDataParameter[] {
						new System.Data.SqlClient.SqlParameter("@전표구분               ", SqlDbType.VarChar, 1),
						new System.Data.SqlClient.SqlParameter("@전표코드               ", SqlDbType.VarChar, 13),
						new System.Data.SqlClient.SqlParameter("@전표일련1              ", SqlDbType.VarChar, 2),
						new System.Data.SqlClient.SqlParameter("@전표일련2              ", SqlDbType.VarChar, 2),
					};
                }
                else
                {
                    // The order here is the order of the placeholders in the WHERE clause below.
                    // This matters on the OleDb path, where parameters bind by position.
                    plstrParams = new IDataParameter[] {
						new System.Data.OleDb.OleDbParameter("@전표구분               ", OleDbType.VarChar, 1),
						new System.Data.OleDb.OleDbParameter("@전표코드               ", OleDbType.VarChar, 13),
						new System.Data.OleDb.OleDbParameter("@전표일련1              ", OleDbType.VarChar, 2),
						new System.Data.OleDb.OleDbParameter("@전표일련2              ", OleDbType.VarChar, 2),
					};
                }

                // Indexes 2 and 3 feed the two <> tests. They may hold the same value.
                plstrParams[0].Value = str전표구분;
                plstrParams[1].Value = str전표코드;
                plstrParams[2].Value = str전표일련1;
                plstrParams[3].Value = str전표일련2;

                // Selects the same columns, with the same aliases, as Select.
                StringBuilder sbQuery = new StringBuilder();
                sbQuery.AppendLine("      SELECT [전표구분]            AS 전표구분");
                sbQuery.AppendLine("            ,[전표코드]            AS 전표코드");
                sbQuery.AppendLine("            ,[전표일련]            AS 전표일련");
                sbQuery.AppendLine("            ,[전표상태]            AS 전표상태");
                sbQuery.AppendLine("            ,[전표연동]            AS 전표연동");
                sbQuery.AppendLine("            ,[생성파일명]          AS 생성파일명");
                sbQuery.AppendLine("            ,[상대사업자번호]      AS 상대사업자번호");
                sbQuery.AppendLine("            ,[HDR_DE]              AS HDR_DE");
                sbQuery.AppendLine("            ,[RPT_SE_CD]           AS RPT_SE_CD");
                sbQuery.AppendLine("            ,[USR_RPT_ID_NO]       AS USR_RPT_ID_NO");
                sbQuery.AppendLine("            ,[REF_USR_RPT_ID_NO]   AS REF_USR_RPT_ID_NO");
                sbQuery.AppendLine("            ,[RPT_TY_CD]           AS RPT_TY_CD");
                sbQuery.AppendLine("            ,[RMK]                 AS RMK      ");
                sbQuery.AppendLine("            ,[RPTR_NM]             AS RPTR_NM  ");
                sbQuery.AppendLine("            ,[RPTR_ENTRPS_NM]      AS RPTR_ENTRPS_NM");
                sbQuery.AppendLine("            ,[CHRG_NM]             AS CHRG_NM  ");
                sbQuery.AppendLine("            ,[CHRG_TEL_NO]         AS CHRG_TEL_NO");
                sbQuery.AppendLine("            ,[CHRG_MP_NO]          AS CHRG_MP_NO");
                sbQuery.AppendLine("            ,[RND_DTL_RPT_CNT]     AS RND_DTL_RPT_CNT");
                sbQuery.AppendLine("            ,[OPP_BSSH_NM]         AS OPP_BSSH_NM");
                sbQuery.AppendLine("            ,[OPP_BSSH_CD]         AS OPP_BSSH_CD");
                sbQuery.AppendLine("            ,[OPP_STORGE_NO]       AS OPP_STORGE_NO");
                sbQuery.AppendLine("            ,[MDC_PAT_SE_CD]       AS MDC_PAT_SE_CD");
                sbQuery.AppendLine("            ,[MDC_PAT_ID_NO_TY_CD] AS MDC_PAT_ID_NO_TY_CD");
                sbQuery.AppendLine("            ,[MDC_PAT_ID_NO]       AS MDC_PAT_ID_NO");
                sbQuery.AppendLine("            ,[MDC_PAT_NM]          AS MDC_PAT_NM");
                sbQuery.AppendLine("            ,[MDC_HPTL_NO]         AS MDC_HPTL_NO");
                sbQuery.AppendLine("            ,[MDC_INSTT_NM]        AS MDC_INSTT_NM");
                sbQuery.AppendLine("            ,[MDC_LCNS_ASORT_CD]   AS MDC_LCNS_ASORT_CD");
                sbQuery.AppendLine("            ,[MDC_LCNS_NO]         AS MDC_LCNS_NO");
                sbQuery.AppendLine("            ,[MDC_PRSC_DOC_NM]     AS MDC_PRSC_DOC_NM");
                sbQuery.AppendLine("            ,[MDC_PRSC_ORD_NO]     AS MDC_PRSC_ORD_NO");
                sbQuery.AppendLine("            ,[MDC_DISS_CODE]       AS MDC_DISS_CODE");
                sbQuery.AppendLine("            ,[TRNSFR_SE_CD]        AS TRNSFR_SE_CD");
                sbQuery.AppendLine("            ,[DSUSE_SE_CD]         AS DSUSE_SE_CD");
                sbQuery.AppendLine("            ,[DSUSE_PRV_CD]        AS DSUSE_PRV_CD");
                sbQuery.AppendLine("            ,[DSUSE_MTH_CD]        AS DSUSE_MTH_CD");
                sbQuery.AppendLine("            ,[DSUSE_LOC]           AS DSUSE_LOC");
                sbQuery.AppendLine("            ,[DSUSE_DE]            AS DSUSE_DE");
                sbQuery.AppendLine("            ,[DSUSE_INSTT_CD]      AS DSUSE_INSTT_CD");
                sbQuery.AppendLine("            ,[DSUSE_INSTT_NM]      AS DSUSE_INSTT_NM");
                sbQuery.AppendLine("            ,[REGISTER_ID]         AS REGISTER_ID");
                sbQuery.AppendLine("            ,[FILE_CREAT_DT]       AS FILE_CREAT_DT");
                sbQuery.AppendLine("        FROM [NimsMaster]");
                // 전표구분 and 전표코드 are matched exactly, so only serials of that one code are
                // considered.
                sbQuery.AppendLine("       WHERE [전표구분]                = @전표구분");
                sbQuery.AppendLine("         AND [전표코드]                = @전표코드");
                // A row whose 전표일련 is NULL never qualifies, because <> against NULL is not true in
                // SQL.
                sbQuery.AppendLine("         AND [전표일련]                <> @전표일련1");
                sbQuery.AppendLine("         AND [전표일련]                <> @전표일련2");
                // Only states 0 and 1 pass. Any other value, and a NULL 전표상태, is left out.
                sbQuery.AppendLine("         AND ([전표상태] = 0 OR [전표상태] = 1)");
                sbQuery.AppendLine("    ORDER BY [전표구분]                DESC");
                sbQuery.AppendLine("            ,[전표코드]                DESC");
                sbQuery.AppendLine("            ,[전표일련]                DESC");

                // Returns the DataTable from GetDataTable. Its rows carry every column GetEntity
                // reads.
                return this._pDBManager.GetDataTable(CommandType.Text, sbQuery.ToString(), plstrParams);
            }
            catch (ExceptionManager exManager)
            {
                throw exManager;
            }
            catch (Exception ex)
            {
                // The wrapped message names all four arguments, so a failure here can be told
                // apart from one in Select.
                throw new ExceptionManager(this, "Select_DeleteTarget(str전표구분, str전표코드, str전표일련1, str전표일련2)", ex);
            }
        }

        /// <summary>
        /// 테이블[NimsMaster]을 특정 조건으로 조회합니다.
        /// </summary>
        public DataTable List(int i날짜구분, string str보고구분, string str시작일자, string str종료일자, int i전표상태)
        {
            // Builds the WHERE clause from the arguments. RPT_SE_CD always has to equal str보고구분.
            // The date range applies to HDR_DE when i날짜구분 is 1 and to the first eight characters
            // of FILE_CREAT_DT otherwise. i전표상태 selects one exact state, the states below 2, or no
            // state filter.
            try
            {
                // Only the three text arguments become parameters. i날짜구분 and i전표상태 change the SQL
                // text itself and are never bound.
                IDataParameter[] plstrParams = null;

                if (this._pDBManager.DBManagerType == DBManagerType.SQLClient)
                {
                    // Three characters for the RPT_SE_CD code and eight for each bound of the
                    // range, matching the sizes used for HDR_DE and RPT_SE_CD in Insert.
                    plstrParams = new IDataParameter[] {
						new System.Data.SqlClient.SqlParameter("@보고구분               ", SqlDbType.VarChar, 3),
						new System.Data.SqlClient.SqlParameter("@시작일자               ", SqlDbType.VarChar, 8),
						new System.Data.SqlClient.SqlParameter("@종료일자               ", SqlDbType.VarChar, 8),
					};
                }
                else
                {
                    // Listed in the same order as @보고구분, @시작일자 and @종료일자 appear in the text, which
                    // the positional OleDb binding relies on.
                    plstrParams = new IDataParameter[] {
						new System.Data.OleDb.OleDbParameter("@보고구분               ", OleDbType.VarChar, 3),
						new System.Data.OleDb.OleDbParameter("@시작일자               ", OleDbType.VarChar, 8),
						new System.Data.OleDb.OleDbParameter("@종료일자               ", OleDbType.VarChar, 8),
					};
                }

                // Index 0 feeds the RPT_SE_CD test, 1 and 2 the lower and upper bound of whichever
                // BETWEEN is appended.
                plstrParams[0].Value = str보고구분;
                plstrParams[1].Value = str시작일자;
                plstrParams[2].Value = str종료일자;

                // Columns are listed without aliases here, apart from the DSUSE group. A bracketed
                // column comes back under its own name either way, so GetEntity reads these rows
                // the same as those from Select.
                StringBuilder sbQuery = new StringBuilder();
                sbQuery.AppendLine("      SELECT [전표구분]");
                sbQuery.AppendLine("            ,[전표코드]");
                sbQuery.AppendLine("            ,[전표일련]");
                sbQuery.AppendLine("            ,[전표상태]");
                sbQuery.AppendLine("            ,[전표연동]");
                sbQuery.AppendLine("            ,[생성파일명]");
                sbQuery.AppendLine("            ,[상대사업자번호]");
                sbQuery.AppendLine("            ,[HDR_DE]");
                sbQuery.AppendLine("            ,[RPT_SE_CD]");
                sbQuery.AppendLine("            ,[USR_RPT_ID_NO]");
                sbQuery.AppendLine("            ,[REF_USR_RPT_ID_NO]");
                sbQuery.AppendLine("            ,[RPT_TY_CD]");
                sbQuery.AppendLine("            ,[RMK]");
                sbQuery.AppendLine("            ,[RPTR_NM]");
                sbQuery.AppendLine("            ,[RPTR_ENTRPS_NM]");
                sbQuery.AppendLine("            ,[CHRG_NM]");
                sbQuery.AppendLine("            ,[CHRG_TEL_NO]");
                sbQuery.AppendLine("            ,[CHRG_MP_NO]");
                sbQuery.AppendLine("            ,[RND_DTL_RPT_CNT]");
                sbQuery.AppendLine("            ,[OPP_BSSH_NM]");
                sbQuery.AppendLine("            ,[OPP_BSSH_CD]");
                sbQuery.AppendLine("            ,[OPP_STORGE_NO]");
                sbQuery.AppendLine("            ,[MDC_PAT_SE_CD]");
                sbQuery.AppendLine("            ,[MDC_PAT_ID_NO_TY_CD]");
                sbQuery.AppendLine("            ,[MDC_PAT_ID_NO]");
                sbQuery.AppendLine("            ,[MDC_PAT_NM]");
                sbQuery.AppendLine("            ,[MDC_HPTL_NO]");
                sbQuery.AppendLine("            ,[MDC_INSTT_NM]");
                sbQuery.AppendLine("            ,[MDC_LCNS_ASORT_CD]");
                sbQuery.AppendLine("            ,[MDC_LCNS_NO]");
                sbQuery.AppendLine("            ,[MDC_PRSC_DOC_NM]");
                sbQuery.AppendLine("            ,[MDC_PRSC_ORD_NO]");
                sbQuery.AppendLine("            ,[MDC_DISS_CODE]");
                sbQuery.AppendLine("            ,[TRNSFR_SE_CD]        AS TRNSFR_SE_CD");
                sbQuery.AppendLine("            ,[DSUSE_SE_CD]         AS DSUSE_SE_CD");
                sbQuery.AppendLine("            ,[DSUSE_PRV_CD]        AS DSUSE_PRV_CD");
                sbQuery.AppendLine("            ,[DSUSE_MTH_CD]        AS DSUSE_MTH_CD");
                sbQuery.AppendLine("            ,[DSUSE_LOC]           AS DSUSE_LOC");
                sbQuery.AppendLine("            ,[DSUSE_DE]            AS DSUSE_DE");
                sbQuery.AppendLine("            ,[DSUSE_INSTT_CD]      AS DSUSE_INSTT_CD");
                sbQuery.AppendLine("            ,[DSUSE_INSTT_NM]      AS DSUSE_INSTT_NM");
                sbQuery.AppendLine("            ,[REGISTER_ID]");
                sbQuery.AppendLine("            ,[FILE_CREAT_DT]");
                sbQuery.AppendLine("        FROM [NimsMaster]");
                // RPT_SE_CD is compared by equality, so the code must match the stored text
                // exactly.
                sbQuery.AppendLine("       WHERE [RPT_SE_CD] = @보고구분");
                // Only the value 1 selects HDR_DE. Values such as 0, 2 or -5 all take the
                // FILE_CREAT_DT branch.
                if (i날짜구분 == 1)
                {
                    // BETWEEN is inclusive at both ends and compares text, so the bounds must use
                    // the same eight-character layout as the stored HDR_DE values for text order
                    // to give the intended range.
                    sbQuery.AppendLine(" AND [HDR_DE] BETWEEN @시작일자 AND @종료일자");
                }
                else
                {
                    // FILE_CREAT_DT is declared 14 characters long, and LEFT(...,8) compares only
                    // its first eight against the bounds. Example: a value whose first eight
                    // characters equal str종료일자 is included, whatever its last six characters are.
                    sbQuery.AppendLine(" AND LEFT([FILE_CREAT_DT], 8) BETWEEN @시작일자 AND @종료일자");
                }
                // Worked cases: i전표상태 = 3 appends " AND 전표상태 = 3", 0 appends " AND 전표상태 = 0", -1
                // appends " AND 전표상태 < 2", and -2 or lower appends nothing, so every state is
                // listed.
                if (i전표상태 > -1)
                {
                    // The state is written into the SQL text instead of being bound. Being a
                    // non-negative int in this branch, it contributes only digits to the
                    // statement.
                    sbQuery.AppendLine(string.Format(" AND 전표상태 = {0}", i전표상태.ToString()));
                }
                else if (i전표상태 == -1)
                {
                    // "< 2" keeps states 0 and 1 and any negative state, and drops NULL states.
                    // For non-negative states this is the same set Select_DeleteTarget accepts.
                    sbQuery.AppendLine(" AND 전표상태 < 2");
                }
                // The ORDER BY is appended after the optional filters. Moving it above them would
                // leave the AND conditions after ORDER BY and break the statement.
                sbQuery.AppendLine("    ORDER BY [전표구분]                DESC");
                sbQuery.AppendLine("            ,[전표코드]                DESC");
                sbQuery.AppendLine("            ,[전표일련]                DESC");

                // The finished text is captured once, so the same statement that was assembled is
                // the one passed to the manager.
                string sql = sbQuery.ToString();

                // Returns the DataTable from GetDataTable with the three bound parameters.
                return this._pDBManager.GetDataTable(CommandType.Text, sql.ToString(), plstrParams);
            }
            catch (ExceptionManager exManager)
            {
                throw exManager;
            }
            catch (Exception ex)
            {
                // The wrapped message carries the full parameter list with its types.
                throw new ExceptionManager(this, "List(int i날짜구분, string str보고구분, string str시작일자, string str종료일자, int i전표상태)", ex);
            }
        }


        /// <summary>
        /// 테이블[NimsMaster]을 신규 입력합니다.
        /// </summary>
        public int Insert(NimsMasterEntity pNimsMasterEntity)
        {
            // Writes one new row with all 43 columns taken from the entity and returns the value
            // from Execute. MDC_PAT_ID_NO is stored encrypted, and the entity passed in keeps the
            // encrypted text afterwards. Passing the same object to Insert or Update again
            // therefore encrypts the already encrypted value.
            try
            {
                // Indexes 0 to 42 of this array are filled from the entity in the block after the
                // encryption step.
                IDataParameter[] plstrParams = null;

                if (this._pDBManager.DBManagerType == DBManagerType.SQLClient)
                {
                    // Parameters follow the INSERT column list and VALUES list one for one. 전표상태,
                    // 전표연동 and RND_DTL_RPT_CNT are Int, and every other column is VarChar with the
                    // listed maximum length.
                    plstrParams = new IDataParameter[] {
						new System.Data.SqlClient.SqlParameter("@전표구분           ", SqlDbType.VarChar, 1),
						new System.Data.SqlClient.SqlParameter("@전표코드           ", SqlDbType.VarChar, 13),
						new System.Data.SqlClient.SqlParameter("@전표일련           ", SqlDbType.VarChar, 2),
						new System.Data.SqlClient.SqlParameter("@전표상태           ", SqlDbType.Int),
						new System.Data.SqlClient.SqlParameter("@전표연동           ", SqlDbType.Int),
						new System.Data.SqlClient.SqlParameter("@생성파일명         ", SqlDbType.VarChar, 35),
						new System.Data.SqlClient.SqlParameter("@상대사업자번호     ", SqlDbType.VarChar, 10),
						new System.Data.SqlClient.SqlParameter("@HDR_DE             ", SqlDbType.VarChar, 8),
						new System.Data.SqlClient.SqlParameter("@RPT_SE_CD          ", SqlDbType.VarChar, 3),
						new System.Data.SqlClient.SqlParameter("@USR_RPT_ID_NO      ", SqlDbType.VarChar, 22),
						new System.Data.SqlClient.SqlParameter("@REF_USR_RPT_ID_NO  ", SqlDbType.VarChar, 22),
						new System.Data.SqlClient.SqlParameter("@RPT_TY_CD          ", SqlDbType.VarChar, 1),
						new System.Data.SqlClient.SqlParameter("@RMK                ", SqlDbType.VarChar, 255),
						new System.Data.SqlClient.SqlParameter("@RPTR_NM            ", SqlDbType.VarChar, 60),
						new System.Data.SqlClient.SqlParameter("@RPTR_ENTRPS_NM     ", SqlDbType.VarChar, 120),
						new System.Data.SqlClient.SqlParameter("@CHRG_NM            ", SqlDbType.VarChar, 120),
						new System.Data.SqlClient.SqlParameter("@CHRG_TEL_NO        ", SqlDbType.VarChar, 60),
						new System.Data.SqlClient.SqlParameter("@CHRG_MP_NO         ", SqlDbType.VarChar, 60),
						new System.Data.SqlClient.SqlParameter("@RND_DTL_RPT_CNT    ", SqlDbType.Int),
						new System.Data.SqlClient.SqlParameter("@OPP_BSSH_NM        ", SqlDbType.VarChar, 255),
						new System.Data.SqlClient.SqlParameter("@OPP_BSSH_CD        ", SqlDbType.VarChar, 40),
						new System.Data.SqlClient.SqlParameter("@OPP_STORGE_NO      ", SqlDbType.VarChar, 16),
						new System.Data.SqlClient.SqlParameter("@MDC_PAT_SE_CD      ", SqlDbType.VarChar, 10),
						new System.Data.SqlClient.SqlParameter("@MDC_PAT_ID_NO_TY_CD", SqlDbType.VarChar, 10),
						new System.Data.SqlClient.SqlParameter("@MDC_PAT_ID_NO      ", SqlDbType.VarChar, 128),
						new System.Data.SqlClient.SqlParameter("@MDC_PAT_NM         ", SqlDbType.VarChar, 60),
						new System.Data.SqlClient.SqlParameter("@MDC_HPTL_NO        ", SqlDbType.VarChar, 20),
						new System.Data.SqlClient.SqlParameter("@MDC_INSTT_NM       ", SqlDbType.VarChar, 60),
						new System.Data.SqlClient.SqlParameter("@MDC_LCNS_ASORT_CD  ", SqlDbType.VarChar, 10),
						new System.Data.SqlClient.SqlParameter("@MDC_LCNS_NO        ", SqlDbType.VarChar, 20),
						new System.Data.SqlClient.SqlParameter("@MDC_PRSC_DOC_NM    ", SqlDbType.VarChar, 40),
						new System.Data.SqlClient.SqlParameter("@MDC_PRSC_ORD_NO    ", SqlDbType.VarChar, 20),
						new System.Data.SqlClient.SqlParameter("@MDC_DISS_CODE      ", SqlDbType.VarChar, 60),
						new System.Data.SqlClient.SqlParameter("@TRNSFR_SE_CD       ", SqlDbType.VarChar, 10),
						new System.Data.SqlClient.SqlParameter("@DSUSE_SE_CD        ", SqlDbType.VarChar, 10),
						new System.Data.SqlClient.SqlParameter("@DSUSE_PRV_CD       ", SqlDbType.VarChar, 10),
						new System.Data.SqlClient.SqlParameter("@DSUSE_MTH_CD       ", SqlDbType.VarChar, 10),
						new System.Data.SqlClient.SqlParameter("@DSUSE_LOC          ", SqlDbType.VarChar, 120),
						new System.Data.SqlClient.SqlParameter("@DSUSE_DE           ", SqlDbType.VarChar, 8),
						new System.Data.SqlClient.SqlParameter("@DSUSE_INSTT_CD     ", SqlDbType.VarChar, 7),
						new System.Data.SqlClient.SqlParameter("@DSUSE_INSTT_NM     ", SqlDbType.VarChar, 100),
						new System.Data.SqlClient.SqlParameter("@REGISTER_ID        ", SqlDbType.VarChar, 20),
						new System.Data.SqlClient.SqlParameter("@FILE_CREAT_DT      ", SqlDbType.VarChar, 14),
					};
                }
                else
                {
                    // OleDbType.Integer sits exactly where the SqlClient list has SqlDbType.Int,
                    // and the VarChar lengths are the same, so the two lists stay
                    // position-aligned.
                    plstrParams = new IDataParameter[] {
						new System.Data.OleDb.OleDbParameter("@전표구분           ", OleDbType.VarChar, 1),
						new System.Data.OleDb.OleDbParameter("@전표코드           ", OleDbType.VarChar, 13),
						new System.Data.OleDb.OleDbParameter("@전표일련           ", OleDbType.VarChar, 2),
						new System.Data.OleDb.OleDbParameter("@전표상태           ", OleDbType.Integer),
						new System.Data.OleDb.OleDbParameter("@전표연동           ", OleDbType.Integer),
						new System.Data.OleDb.OleDbParameter("@생성파일명         ", OleDbType.VarChar, 35),
						new System.Data.OleDb.OleDbParameter("@상대사업자번호     ", OleDbType.VarChar, 10),
						new System.Data.OleDb.OleDbParameter("@HDR_DE             ", OleDbType.VarChar, 8),
						new System.Data.OleDb.OleDbParameter("@RPT_SE_CD          ", OleDbType.VarChar, 3),
						new System.Data.OleDb.OleDbParameter("@USR_RPT_ID_NO      ", OleDbType.VarChar, 22),
						new System.Data.OleDb.OleDbParameter("@REF_USR_RPT_ID_NO  ", OleDbType.VarChar, 22),
						new System.Data.OleDb.OleDbParameter("@RPT_TY_CD          ", OleDbType.VarChar, 1),
						new System.Data.OleDb.OleDbParameter("@RMK                ", OleDbType.VarChar, 255),
						new System.Data.OleDb.OleDbParameter("@RPTR_NM            ", OleDbType.VarChar, 60),
						new System.Data.OleDb.OleDbParameter("@RPTR_ENTRPS_NM     ", OleDbType.VarChar, 120),
						new System.Data.OleDb.OleDbParameter("@CHRG_NM            ", OleDbType.VarChar, 120),
						new System.Data.OleDb.OleDbParameter("@CHRG_TEL_NO        ", OleDbType.VarChar, 60),
						new System.Data.OleDb.OleDbParameter("@CHRG_MP_NO         ", OleDbType.VarChar, 60),
						new System.Data.OleDb.OleDbParameter("@RND_DTL_RPT_CNT    ", OleDbType.Integer),
						new System.Data.OleDb.OleDbParameter("@OPP_BSSH_NM        ", OleDbType.VarChar, 255),
						new System.Data.OleDb.OleDbParameter("@OPP_BSSH_CD        ", OleDbType.VarChar, 40),
						new System.Data.OleDb.OleDbParameter("@OPP_STORGE_NO      ", OleDbType.VarChar, 16),
						new System.Data.OleDb.OleDbParameter("@MDC_PAT_SE_CD      ", OleDbType.VarChar, 10),
						new System.Data.OleDb.OleDbParameter("@MDC_PAT_ID_NO_TY_CD", OleDbType.VarChar, 10),
						new System.Data.OleDb.OleDbParameter("@MDC_PAT_ID_NO      ", OleDbType.VarChar, 128),
						new System.Data.OleDb.OleDbParameter("@MDC_PAT_NM         ", OleDbType.VarChar, 60),
						new System.Data.OleDb.OleDbParameter("@MDC_HPTL_NO        ", OleDbType.VarChar, 20),
						new System.Data.OleDb.OleDbParameter("@MDC_INSTT_NM       ", OleDbType.VarChar, 60),
						new System.Data.OleDb.OleDbParameter("@MDC_LCNS_ASORT_CD  ", OleDbType.VarChar, 10),
						new System.Data.OleDb.OleDbParameter("@MDC_LCNS_NO        ", OleDbType.VarChar, 20),
						new System.Data.OleDb.OleDbParameter("@MDC_PRSC_DOC_NM    ", OleDbType.VarChar, 40),
						new System.Data.OleDb.OleDbParameter("@MDC_PRSC_ORD_NO    ", OleDbType.VarChar, 20),
						new System.Data.OleDb.OleDbParameter("@MDC_DISS_CODE      ", OleDbType.VarChar, 60),
						new System.Data.OleDb.OleDbParameter("@TRNSFR_SE_CD       ", OleDbType.VarChar, 10),
						new System.Data.OleDb.OleDbParameter("@DSUSE_SE_CD        ", OleDbType.VarChar, 10),
						new System.Data.OleDb.OleDbParameter("@DSUSE_PRV_CD       ", OleDbType.VarChar, 10),
						new System.Data.OleDb.OleDbParameter("@DSUSE_MTH_CD       ", OleDbType.VarChar, 10),
						new System.Data.OleDb.OleDbParameter("@DSUSE_LOC          ", OleDbType.VarChar, 120),
						new System.Data.OleDb.OleDbParameter("@DSUSE_DE           ", OleDbType.VarChar, 8),
						new System.Data.OleDb.OleDbParameter("@DSUSE_INSTT_CD     ", OleDbType.VarChar, 7),
						new System.Data.OleDb.OleDbParameter("@DSUSE_INSTT_NM     ", OleDbType.VarChar, 100),
						new System.Data.OleDb.OleDbParameter("@REGISTER_ID        ", OleDbType.VarChar, 20),
						new System.Data.OleDb.OleDbParameter("@FILE_CREAT_DT      ", OleDbType.VarChar, 14),
					};
                }

                // Encryption runs before the values are copied into the parameters, so index 24
                // receives the encrypted text; moving this line below the assignments would write
                // the plain value. The column's parameter is declared with length 128.
                pNimsMasterEntity.MDC_PAT_ID_NO = YS.Core.SecurityManager.Encrypt(pNimsMasterEntity.MDC_PAT_ID_NO, TalnoLio.Core.ConfigManager.SecurityKey);

                // Each index here must name the same column as the parameter at that position in
                // the array. A shifted index writes a value into the wrong column without any
                // error when the types happen to fit.
                plstrParams[0].Value = pNimsMasterEntity.전표구분;
                plstrParams[1].Value = pNimsMasterEntity.전표코드;
                plstrParams[2].Value = pNimsMasterEntity.전표일련;
                // 전표상태 and 전표연동 go into Int parameters, so the entity holds them as numbers rather
                // than text.
                plstrParams[3].Value = pNimsMasterEntity.전표상태;
                plstrParams[4].Value = pNimsMasterEntity.전표연동;
                plstrParams[5].Value = pNimsMasterEntity.생성파일명;
                plstrParams[6].Value = pNimsMasterEntity.상대사업자번호;
                plstrParams[7].Value = pNimsMasterEntity.HDR_DE;
                plstrParams[8].Value = pNimsMasterEntity.RPT_SE_CD;
                plstrParams[9].Value = pNimsMasterEntity.USR_RPT_ID_NO;
                plstrParams[10].Value = pNimsMasterEntity.REF_USR_RPT_ID_NO;
                plstrParams[11].Value = pNimsMasterEntity.RPT_TY_CD;
                plstrParams[12].Value = pNimsMasterEntity.RMK;
                plstrParams[13].Value = pNimsMasterEntity.RPTR_NM;
                plstrParams[14].Value = pNimsMasterEntity.RPTR_ENTRPS_NM;
                plstrParams[15].Value = pNimsMasterEntity.CHRG_NM;
                plstrParams[16].Value = pNimsMasterEntity.CHRG_TEL_NO;
                plstrParams[17].Value = pNimsMasterEntity.CHRG_MP_NO;
                // RND_DTL_RPT_CNT is the third Int-typed value, at index 18.
                plstrParams[18].Value = pNimsMasterEntity.RND_DTL_RPT_CNT;
                plstrParams[19].Value = pNimsMasterEntity.OPP_BSSH_NM;
                plstrParams[20].Value = pNimsMasterEntity.OPP_BSSH_CD;
                plstrParams[21].Value = pNimsMasterEntity.OPP_STORGE_NO;
                plstrParams[22].Value = pNimsMasterEntity.MDC_PAT_SE_CD;
                plstrParams[23].Value = pNimsMasterEntity.MDC_PAT_ID_NO_TY_CD;
                // This index reads the property that was overwritten with the encrypted text a few
                // lines earlier.
                plstrParams[24].Value = pNimsMasterEntity.MDC_PAT_ID_NO;
                plstrParams[25].Value = pNimsMasterEntity.MDC_PAT_NM;
                plstrParams[26].Value = pNimsMasterEntity.MDC_HPTL_NO;
                plstrParams[27].Value = pNimsMasterEntity.MDC_INSTT_NM;
                plstrParams[28].Value = pNimsMasterEntity.MDC_LCNS_ASORT_CD;
                plstrParams[29].Value = pNimsMasterEntity.MDC_LCNS_NO;
                plstrParams[30].Value = pNimsMasterEntity.MDC_PRSC_DOC_NM;
                plstrParams[31].Value = pNimsMasterEntity.MDC_PRSC_ORD_NO;
                plstrParams[32].Value = pNimsMasterEntity.MDC_DISS_CODE;
                plstrParams[33].Value = pNimsMasterEntity.TRNSFR_SE_CD;
                plstrParams[34].Value = pNimsMasterEntity.DSUSE_SE_CD;
                plstrParams[35].Value = pNimsMasterEntity.DSUSE_PRV_CD;
                plstrParams[36].Value = pNimsMasterEntity.DSUSE_MTH_CD;
                plstrParams[37].Value = pNimsMasterEntity.DSUSE_LOC;
                plstrParams[38].Value = pNimsMasterEntity.DSUSE_DE;
                plstrParams[39].Value = pNimsMasterEntity.DSUSE_INSTT_CD;
                plstrParams[40].Value = pNimsMasterEntity.DSUSE_INSTT_NM;
                plstrParams[41].Value = pNimsMasterEntity.REGISTER_ID;
                plstrParams[42].Value = pNimsMasterEntity.FILE_CREAT_DT;

                // The INSERT names its columns explicitly, so the statement does not depend on the
                // table's physical column order.
                StringBuilder sbQuery = new StringBuilder();
                // No existence check comes first. Whether a repeated key is refused depends on the
                // table's own constraints, and any error Execute raises is wrapped below.
                sbQuery.AppendLine("    INSERT INTO [NimsMaster]");
                sbQuery.AppendLine("               ([전표구분]");
                sbQuery.AppendLine("               ,[전표코드]");
                sbQuery.AppendLine("               ,[전표일련]");
                sbQuery.AppendLine("               ,[전표상태]");
                sbQuery.AppendLine("               ,[전표연동]");
                sbQuery.AppendLine("               ,[생성파일명]");
                sbQuery.AppendLine("               ,[상대사업자번호]");
                sbQuery.AppendLine("               ,[HDR_DE]");
                sbQuery.AppendLine("               ,[RPT_SE_CD]");
                sbQuery.AppendLine("               ,[USR_RPT_ID_NO]");
                sbQuery.AppendLine("               ,[REF_USR_RPT_ID_NO]");
                sbQuery.AppendLine("               ,[RPT_TY_CD]");
                sbQuery.AppendLine("               ,[RMK]");
                sbQuery.AppendLine("               ,[RPTR_NM]");
                sbQuery.AppendLine("               ,[RPTR_ENTRPS_NM]");
                sbQuery.AppendLine("               ,[CHRG_NM]");
                sbQuery.AppendLine("               ,[CHRG_TEL_NO]");
                sbQuery.AppendLine("               ,[CHRG_MP_NO]");
                sbQuery.AppendLine("               ,[RND_DTL_RPT_CNT]");
                sbQuery.AppendLine("               ,[OPP_BSSH_NM]");
                sbQuery.AppendLine("               ,[OPP_BSSH_CD]");
                sbQuery.AppendLine("               ,[OPP_STORGE_NO]");
                sbQuery.AppendLine("               ,[MDC_PAT_SE_CD]");
                sbQuery.AppendLine("               ,[MDC_PAT_ID_NO_TY_CD]");
                sbQuery.AppendLine("               ,[MDC_PAT_ID_NO]");
                sbQuery.AppendLine("               ,[MDC_PAT_NM]");
                sbQuery.AppendLine("               ,[MDC_HPTL_NO]");
                sbQuery.AppendLine("               ,[MDC_INSTT_NM]");
                sbQuery.AppendLine("               ,[MDC_LCNS_ASORT_CD]");
                sbQuery.AppendLine("               ,[MDC_LCNS_NO]");
                sbQuery.AppendLine("               ,[MDC_PRSC_DOC_NM]");
                sbQuery.AppendLine("               ,[MDC_PRSC_ORD_NO]");
                sbQuery.AppendLine("               ,[MDC_DISS_CODE]");
                sbQuery.AppendLine("               ,[TRNSFR_SE_CD]");
                sbQuery.AppendLine("               ,[DSUSE_SE_CD]");
                sbQuery.AppendLine("               ,[DSUSE_PRV_CD]");
                sbQuery.AppendLine("               ,[DSUSE_MTH_CD]");
                sbQuery.AppendLine("               ,[DSUSE_LOC]");
                sbQuery.AppendLine("               ,[DSUSE_DE]");
                sbQuery.AppendLine("               ,[DSUSE_INSTT_CD]");
                sbQuery.AppendLine("               ,[DSUSE_INSTT_NM]");
                sbQuery.AppendLine("               ,[REGISTER_ID]");
                sbQuery.AppendLine("               ,[FILE_CREAT_DT])");
                // The VALUES list repeats the column list's order with @-prefixed names, keeping
                // placeholder positions aligned with the parameter array.
                sbQuery.AppendLine("         VALUES");
                sbQuery.AppendLine("               (@전표구분");
                sbQuery.AppendLine("               ,@전표코드");
                sbQuery.AppendLine("               ,@전표일련");
                sbQuery.AppendLine("               ,@전표상태");
                sbQuery.AppendLine("               ,@전표연동");
                sbQuery.AppendLine("               ,@생성파일명");
                sbQuery.AppendLine("               ,@상대사업자번호");
                sbQuery.AppendLine("               ,@HDR_DE");
                sbQuery.AppendLine("               ,@RPT_SE_CD");
                sbQuery.AppendLine("               ,@USR_RPT_ID_NO");
                sbQuery.AppendLine("               ,@REF_USR_RPT_ID_NO");
                sbQuery.AppendLine("               ,@RPT_TY_CD");
                sbQuery.AppendLine("               ,@RMK");
                sbQuery.AppendLine("               ,@RPTR_NM");
                sbQuery.AppendLine("               ,@RPTR_ENTRPS_NM");
                sbQuery.AppendLine("               ,@CHRG_NM");
                sbQuery.AppendLine("               ,@CHRG_TEL_NO");
                sbQuery.AppendLine("               ,@CHRG_MP_NO");
                sbQuery.AppendLine("               ,@RND_DTL_RPT_CNT");
                sbQuery.AppendLine("               ,@OPP_BSSH_NM");
                sbQuery.AppendLine("               ,@OPP_BSSH_CD");
                sbQuery.AppendLine("               ,@OPP_STORGE_NO");
                sbQuery.AppendLine("               ,@MDC_PAT_SE_CD");
                sbQuery.AppendLine("               ,@MDC_PAT_ID_NO_TY_CD");
                sbQuery.AppendLine("               ,@MDC_PAT_ID_NO");
                sbQuery.AppendLine("               ,@MDC_PAT_NM");
                sbQuery.AppendLine("               ,@MDC_HPTL_NO");
                sbQuery.AppendLine("               ,@MDC_INSTT_NM");
                sbQuery.AppendLine("               ,@MDC_LCNS_ASORT_CD");
                sbQuery.AppendLine("               ,@MDC_LCNS_NO");
                sbQuery.AppendLine("               ,@MDC_PRSC_DOC_NM");
                sbQuery.AppendLine("               ,@MDC_PRSC_ORD_NO");
                sbQuery.AppendLine("               ,@MDC_DISS_CODE");
                sbQuery.AppendLine("               ,@TRNSFR_SE_CD");
                sbQuery.AppendLine("               ,@DSUSE_SE_CD");
                sbQuery.AppendLine("               ,@DSUSE_PRV_CD");
                sbQuery.AppendLine("               ,@DSUSE_MTH_CD");
                sbQuery.AppendLine("               ,@DSUSE_LOC");
                sbQuery.AppendLine("               ,@DSUSE_DE");
                sbQuery.AppendLine("               ,@DSUSE_INSTT_CD");
                sbQuery.AppendLine("               ,@DSUSE_INSTT_NM");
                sbQuery.AppendLine("               ,@REGISTER_ID");
                sbQuery.AppendLine("               ,@FILE_CREAT_DT)");

                // Execute's result is handed back to the caller unchanged.
                return this._pDBManager.Execute(CommandType.Text, sbQuery.ToString(), plstrParams);
            }
            catch (ExceptionManager exManager)
            {
                throw exManager;
            }
            catch (Exception ex)
            {
                // Failures from the encryption step are wrapped here too, since it runs inside the
                // same try block.
                throw new ExceptionManager(this, "Insert(pNimsMasterEntity)", ex);
            }
        }


        /// <summary>
        /// 테이블[NimsMaster]을 수정 입력합니다.
        /// </summary>
        public int Update(NimsMasterEntity pNimsMasterEntity)
        {
            // Overwrites every non-key column of the row identified by 전표구분, 전표코드 and 전표일련 with
            // the entity's values, so an empty field on the entity replaces the stored value. An
            // UPDATE that matches no row is not an error in SQL, so a missing key leaves the table
            // unchanged. The method returns what Execute returns.
            try
            {
                // Holds 43 parameters like Insert, but ordered as the UPDATE text uses them.
                IDataParameter[] plstrParams = null;

                if (this._pDBManager.DBManagerType == DBManagerType.SQLClient)
                {
                    // The three key parameters come last because they appear last in the
                    // statement, in the WHERE clause. Their position matters on the OleDb path,
                    // which binds by position.
                    plstrParams = new IDataParameter[] {
						new System.Data.SqlClient.SqlParameter("@전표상태           ", SqlDbType.Int),
						new System.Data.SqlClient.SqlParameter("@전표연동           ", SqlDbType.Int),
						new System.Data.SqlClient.SqlParameter("@생성파일명         ", SqlDbType.VarChar, 35),
						new System.Data.SqlClient.SqlParameter("@상대사업자번호     ", SqlDbType.VarChar, 10),
						new System.Data.SqlClient.SqlParameter("@HDR_DE             ", SqlDbType.VarChar, 8),
						new System.Data.SqlClient.SqlParameter("@RPT_SE_CD          ", SqlDbType.VarChar, 3),
						new System.Data.SqlClient.SqlParameter("@USR_RPT_ID_NO      ", SqlDbType.VarChar, 22),
						new System.Data.SqlClient.SqlParameter("@REF_USR_RPT_ID_NO  ", SqlDbType.VarChar, 22),
						new System.Data.SqlClient.SqlParameter("@RPT_TY_CD          ", SqlDbType.VarChar, 1),
						new System.Data.SqlClient.SqlParameter("@RMK                ", SqlDbType.VarChar, 255),
						new System.Data.SqlClient.SqlParameter("@RPTR_NM            ", SqlDbType.VarChar, 60),
						new System.Data.SqlClient.SqlParameter("@RPTR_ENTRPS_NM     ", SqlDbType.VarChar, 120),
						new System.Data.SqlClient.SqlParameter("@CHRG_NM            ", SqlDbType.VarChar, 120),
						new System.Data.SqlClient.SqlParameter("@CHRG_TEL_NO        ", SqlDbType.VarChar, 60),
						new System.Data.SqlClient.SqlParameter("@CHRG_MP_NO         ", SqlDbType.VarChar, 60),
						new System.Data.SqlClient.SqlParameter("@RND_DTL_RPT_CNT    ", SqlDbType.Int),
						new System.Data.SqlClient.SqlParameter("@OPP_BSSH_NM        ", SqlDbType.VarChar, 255),
						new System.Data.SqlClient.SqlParameter("@OPP_BSSH_CD        ", SqlDbType.VarChar, 40),
						new System.Data.SqlClient.SqlParameter("@OPP_STORGE_NO      ", SqlDbType.VarChar, 16),
						new System.Data.SqlClient.SqlParameter("@MDC_PAT_SE_CD      ", SqlDbType.VarChar, 10),
						new System.Data.SqlClient.SqlParameter("@MDC_PAT_ID_NO_TY_CD", SqlDbType.VarChar, 10),
						new System.Data.SqlClient.SqlParameter("@MDC_PAT_ID_NO      ", SqlDbType.VarChar, 128),
						new System.Data.SqlClient.SqlParameter("@MDC_PAT_NM         ", SqlDbType.VarChar, 60),
						new System.Data.SqlClient.SqlParameter("@MDC_HPTL_NO        ", SqlDbType.VarChar, 20),
						new System.Data.SqlClient.SqlParameter("@MDC_INSTT_NM       ", SqlDbType.VarChar, 60),
						new System.Data.SqlClient.SqlParameter("@MDC_LCNS_ASORT_CD  ", SqlDbType.VarChar, 10),
						new System.Data.SqlClient.SqlParameter("@MDC_LCNS_NO        ", SqlDbType.VarChar, 20),
						new System.Data.SqlClient.SqlParameter("@MDC_PRSC_DOC_NM    ", SqlDbType.VarChar, 40),
						new System.Data.SqlClient.SqlParameter("@MDC_PRSC_ORD_NO    ", SqlDbType.VarChar, 20),
						new System.Data.SqlClient.SqlParameter("@MDC_DISS_CODE      ", SqlDbType.VarChar, 60),
						new System.Data.SqlClient.SqlParameter("@TRNSFR_SE_CD       ", SqlDbType.VarChar, 10),
						new System.Data.SqlClient.SqlParameter("@DSUSE_SE_CD        ", SqlDbType.VarChar, 10),
						new System.Data.SqlClient.SqlParameter("@DSUSE_PRV_CD       ", SqlDbType.VarChar, 10),
						new System.Data.SqlClient.SqlParameter("@DSUSE_MTH_CD       ", SqlDbType.VarChar, 10),
						new System.Data.SqlClient.SqlParameter("@DSUSE_LOC          ", SqlDbType.VarChar, 120),
						new System.Data.SqlClient.SqlParameter("@DSUSE_DE           ", SqlDbType.VarChar, 8),
						new System.Data.SqlClient.SqlParameter("@DSUSE_INSTT_CD     ", SqlDbType.VarChar, 7),
						new System.Data.SqlClient.SqlParameter("@DSUSE_INSTT_NM     ", SqlDbType.VarChar, 100),
						new System.Data.SqlClient.SqlParameter("@REGISTER_ID        ", SqlDbType.VarChar, 20),
						new System.Data.SqlClient.SqlParameter("@FILE_CREAT_DT      ", SqlDbType.VarChar, 14),
						new System.Data.SqlClient.SqlParameter("@전표구분           ", SqlDbType.VarChar, 1),
						new System.Data.SqlClient.SqlParameter("@전표코드           ", SqlDbType.VarChar, 13),
						new System.Data.SqlClient.SqlParameter("@전표일련           ", SqlDbType.VarChar, 2),
					};
                }
                else
                {
                    // Same layout as the SqlClient list: 40 SET values first, then the key.
                    // OleDbType.Integer replaces SqlDbType.Int.
                    plstrParams = new IDataParameter[] {
						new System.Data.OleDb.OleDbParameter("@전표상태           ", OleDbType.Integer),
						new System.Data.OleDb.OleDbParameter("@전표연동           ", OleDbType.Integer),
						new System.Data.OleDb.OleDbParameter("@생성파일명         ", OleDbType.VarChar, 35),
						new System.Data.OleDb.OleDbParameter("@상대사업자번호     ", OleDbType.VarChar, 10),
						new System.Data.OleDb.OleDbParameter("@HDR_DE             ", OleDbType.VarChar, 8),
						new System.Data.OleDb.OleDbParameter("@RPT_SE_CD          ", OleDbType.VarChar, 3),
						new System.Data.OleDb.OleDbParameter("@USR_RPT_ID_NO      ", OleDbType.VarChar, 22),
						new System.Data.OleDb.OleDbParameter("@REF_USR_RPT_ID_NO  ", OleDbType.VarChar, 22),
						new System.Data.OleDb.OleDbParameter("@RPT_TY_CD          ", OleDbType.VarChar, 1),
						new System.Data.OleDb.OleDbParameter("@RMK                ", OleDbType.VarChar, 255),
						new System.Data.OleDb.OleDbParameter("@RPTR_NM            ", OleDbType.VarChar, 60),
						new System.Data.OleDb.OleDbParameter("@RPTR_ENTRPS_NM     ", OleDbType.VarChar, 120),
						new System.Data.OleDb.OleDbParameter("@CHRG_NM            ", OleDbType.VarChar, 120),
						new System.Data.OleDb.OleDbParameter("@CHRG_TEL_NO        ", OleDbType.VarChar, 60),
						new System.Data.OleDb.OleDbParameter("@CHRG_MP_NO         ", OleDbType.VarChar, 60),
						new System.Data.OleDb.OleDbParameter("@RND_DTL_RPT_CNT    ", OleDbType.Integer),
						new System.Data.OleDb.OleDbParameter("@OPP_BSSH_NM        ", OleDbType.VarChar, 255),
						new System.Data.OleDb.OleDbParameter("@OPP_BSSH_CD        ", OleDbType.VarChar, 40),
						new System.Data.OleDb.OleDbParameter("@OPP_STORGE_NO      ", OleDbType.VarChar, 16),
						new System.Data.OleDb.OleDbParameter("@MDC_PAT_SE_CD      ", OleDbType.VarChar, 10),
						new System.Data.OleDb.OleDbParameter("@MDC_PAT_ID_NO_TY_CD", OleDbType.VarChar, 10),
						new System.Data.OleDb.OleDbParameter("@MDC_PAT_ID_NO      ", OleDbType.VarChar, 128),
						new System.Data.OleDb.OleDbParameter("@MDC_PAT_NM         ", OleDbType.VarChar, 60),
						new System.Data.OleDb.OleDbParameter("@MDC_HPTL_NO        ", OleDbType.VarChar, 20),
						new System.Data.OleDb.OleDbParameter("@MDC_INSTT_NM       ", OleDbType.VarChar, 60),
						new System.Data.OleDb.OleDbParameter("@MDC_LCNS_ASORT_CD  ", OleDbType.VarChar, 10),
						new System.Data.OleDb.OleDbParameter("@MDC_LCNS_NO        ", OleDbType.VarChar, 20),
						new System.Data.OleDb.OleDbParameter("@MDC_PRSC_DOC_NM    ", OleDbType.VarChar, 40),
						new System.Data.OleDb.OleDbParameter("@MDC_PRSC_ORD_NO    ", OleDbType.VarChar, 20),
						new System.Data.OleDb.OleDbParameter("@MDC_DISS_CODE      ", OleDbType.VarChar, 60),
						new System.Data.OleDb.OleDbParameter("@TRNSFR_SE_CD       ", OleDbType.VarChar, 10),
						new System.Data.OleDb.OleDbParameter("@DSUSE_SE_CD        ", OleDbType.VarChar, 10),
						new System.Data.OleDb.OleDbParameter("@DSUSE_PRV_CD       ", OleDbType.VarChar, 10),
						new System.Data.OleDb.OleDbParameter("@DSUSE_MTH_CD       ", OleDbType.VarChar, 10),
						new System.Data.OleDb.OleDbParameter("@DSUSE_LOC          ", OleDbType.VarChar, 120),
						new System.Data.OleDb.OleDbParameter("@DSUSE_DE           ", OleDbType.VarChar, 8),
						new System.Data.OleDb.OleDbParameter("@DSUSE_INSTT_CD     ", OleDbType.VarChar, 7),
						new System.Data.OleDb.OleDbParameter("@DSUSE_INSTT_NM     ", OleDbType.VarChar, 100),
						new System.Data.OleDb.OleDbParameter("@REGISTER_ID        ", OleDbType.VarChar, 20),
						new System.Data.OleDb.OleDbParameter("@FILE_CREAT_DT      ", OleDbType.VarChar, 14),
						new System.Data.OleDb.OleDbParameter("@전표구분           ", OleDbType.VarChar, 1),
						new System.Data.OleDb.OleDbParameter("@전표코드           ", OleDbType.VarChar, 13),
						new System.Data.OleDb.OleDbParameter("@전표일련           ", OleDbType.VarChar, 2),
					};
                }

                // The same in-place encryption as in Insert, done before index 21 reads the
                // property. The entity keeps the encrypted value after the call.
                pNimsMasterEntity.MDC_PAT_ID_NO = YS.Core.SecurityManager.Encrypt(pNimsMasterEntity.MDC_PAT_ID_NO, TalnoLio.Core.ConfigManager.SecurityKey);

                // Indexes 0 to 39 feed SET in column order, and 40 to 42 feed the WHERE key.
                plstrParams[0].Value = pNimsMasterEntity.전표상태;
                plstrParams[1].Value = pNimsMasterEntity.전표연동;
                plstrParams[2].Value = pNimsMasterEntity.생성파일명;
                plstrParams[3].Value = pNimsMasterEntity.상대사업자번호;
                plstrParams[4].Value = pNimsMasterEntity.HDR_DE;
                plstrParams[5].Value = pNimsMasterEntity.RPT_SE_CD;
                plstrParams[6].Value = pNimsMasterEntity.USR_RPT_ID_NO;
                plstrParams[7].Value = pNimsMasterEntity.REF_USR_RPT_ID_NO;
                plstrParams[8].Value = pNimsMasterEntity.RPT_TY_CD;
                plstrParams[9].Value = pNimsMasterEntity.RMK;
                plstrParams[10].Value = pNimsMasterEntity.RPTR_NM;
                plstrParams[11].Value = pNimsMasterEntity.RPTR_ENTRPS_NM;
                plstrParams[12].Value = pNimsMasterEntity.CHRG_NM;
                plstrParams[13].Value = pNimsMasterEntity.CHRG_TEL_NO;
                plstrParams[14].Value = pNimsMasterEntity.CHRG_MP_NO;
                plstrParams[15].Value = pNimsMasterEntity.RND_DTL_RPT_CNT;
                plstrParams[16].Value = pNimsMasterEntity.OPP_BSSH_NM;
                plstrParams[17].Value = pNimsMasterEntity.OPP_BSSH_CD;
                plstrParams[18].Value = pNimsMasterEntity.OPP_STORGE_NO;
                plstrParams[19].Value = pNimsMasterEntity.MDC_PAT_SE_CD;
                plstrParams[20].Value = pNimsMasterEntity.MDC_PAT_ID_NO_TY_CD;
                // Index 21 here, unlike index 24 in Insert, because the key columns moved to the
                // end of the array.
                plstrParams[21].Value = pNimsMasterEntity.MDC_PAT_ID_NO;
                plstrParams[22].Value = pNimsMasterEntity.MDC_PAT_NM;
                plstrParams[23].Value = pNimsMasterEntity.MDC_HPTL_NO;
                plstrParams[24].Value = pNimsMasterEntity.MDC_INSTT_NM;
                plstrParams[25].Value = pNimsMasterEntity.MDC_LCNS_ASORT_CD;
                plstrParams[26].Value = pNimsMasterEntity.MDC_LCNS_NO;
                plstrParams[27].Value = pNimsMasterEntity.MDC_PRSC_DOC_NM;
                plstrParams[28].Value = pNimsMasterEntity.MDC_PRSC_ORD_NO;
                plstrParams[29].Value = pNimsMasterEntity.MDC_DISS_CODE;
                plstrParams[30].Value = pNimsMasterEntity.TRNSFR_SE_CD;
                plstrParams[31].Value = pNimsMasterEntity.DSUSE_SE_CD;
                plstrParams[32].Value = pNimsMasterEntity.DSUSE_PRV_CD;
                plstrParams[33].Value = pNimsMasterEntity.DSUSE_MTH_CD;
                plstrParams[34].Value = pNimsMasterEntity.DSUSE_LOC;
                plstrParams[35].Value = pNimsMasterEntity.DSUSE_DE;
                plstrParams[36].Value = pNimsMasterEntity.DSUSE_INSTT_CD;
                plstrParams[37].Value = pNimsMasterEntity.DSUSE_INSTT_NM;
                plstrParams[38].Value = pNimsMasterEntity.REGISTER_ID;
                plstrParams[39].Value = pNimsMasterEntity.FILE_CREAT_DT;
                // The key values identify the row only. The SET list does not include them.
                plstrParams[40].Value = pNimsMasterEntity.전표구분;
                plstrParams[41].Value = pNimsMasterEntity.전표코드;
                plstrParams[42].Value = pNimsMasterEntity.전표일련;

                // The SET list covers every column except the three key columns.
                StringBuilder sbQuery = new StringBuilder();
                // The whole non-key row is rewritten in one statement. Update_전표상태 is the narrower
                // path when only the state changes.
                sbQuery.AppendLine("    UPDATE [NimsMaster]");
                sbQuery.AppendLine("       SET [전표상태]            = @전표상태");
                sbQuery.AppendLine("          ,[전표연동]            = @전표연동");
                sbQuery.AppendLine("          ,[생성파일명]          = @생성파일명");
                sbQuery.AppendLine("          ,[상대사업자번호]      = @상대사업자번호");
                sbQuery.AppendLine("          ,[HDR_DE]              = @HDR_DE");
                sbQuery.AppendLine("          ,[RPT_SE_CD]           = @RPT_SE_CD");
                sbQuery.AppendLine("          ,[USR_RPT_ID_NO]       = @USR_RPT_ID_NO");
                sbQuery.AppendLine("          ,[REF_USR_RPT_ID_NO]   = @REF_USR_RPT_ID_NO");
                sbQuery.AppendLine("          ,[RPT_TY_CD]           = @RPT_TY_CD");
                sbQuery.AppendLine("          ,[RMK]                 = @RMK");
                sbQuery.AppendLine("          ,[RPTR_NM]             = @RPTR_NM");
                sbQuery.AppendLine("          ,[RPTR_ENTRPS_NM]      = @RPTR_ENTRPS_NM");
                sbQuery.AppendLine("          ,[CHRG_NM]             = @CHRG_NM");
                sbQuery.AppendLine("          ,[CHRG_TEL_NO]         = @CHRG_TEL_NO");
                sbQuery.AppendLine("          ,[CHRG_MP_NO]          = @CHRG_MP_NO");
                sbQuery.AppendLine("          ,[RND_DTL_RPT_CNT]     = @RND_DTL_RPT_CNT");
                sbQuery.AppendLine("          ,[OPP_BSSH_NM]         = @OPP_BSSH_NM");
                sbQuery.AppendLine("          ,[OPP_BSSH_CD]         = @OPP_BSSH_CD");
                sbQuery.AppendLine("          ,[OPP_STORGE_NO]       = @OPP_STORGE_NO");
                sbQuery.AppendLine("          ,[MDC_PAT_SE_CD]       = @MDC_PAT_SE_CD");
                sbQuery.AppendLine("          ,[MDC_PAT_ID_NO_TY_CD] = @MDC_PAT_ID_NO_TY_CD");
                sbQuery.AppendLine("          ,[MDC_PAT_ID_NO]       = @MDC_PAT_ID_NO");
                sbQuery.AppendLine("          ,[MDC_PAT_NM]          = @MDC_PAT_NM");
                sbQuery.AppendLine("          ,[MDC_HPTL_NO]         = @MDC_HPTL_NO");
                sbQuery.AppendLine("          ,[MDC_INSTT_NM]        = @MDC_INSTT_NM");
                sbQuery.AppendLine("          ,[MDC_LCNS_ASORT_CD]   = @MDC_LCNS_ASORT_CD");
                sbQuery.AppendLine("          ,[MDC_LCNS_NO]         = @MDC_LCNS_NO");
                sbQuery.AppendLine("          ,[MDC_PRSC_DOC_NM]     = @MDC_PRSC_DOC_NM");
                sbQuery.AppendLine("          ,[MDC_PRSC_ORD_NO]     = @MDC_PRSC_ORD_NO");
                sbQuery.AppendLine("          ,[MDC_DISS_CODE]       = @MDC_DISS_CODE");
                sbQuery.AppendLine("          ,[TRNSFR_SE_CD]        = @TRNSFR_SE_CD");
                sbQuery.AppendLine("          ,[DSUSE_SE_CD]         = @DSUSE_SE_CD");
                sbQuery.AppendLine("          ,[DSUSE_PRV_CD]        = @DSUSE_PRV_CD");
                sbQuery.AppendLine("          ,[DSUSE_MTH_CD]        = @DSUSE_MTH_CD");
                sbQuery.AppendLine("          ,[DSUSE_LOC]           = @DSUSE_LOC");
                sbQuery.AppendLine("          ,[DSUSE_DE]            = @DSUSE_DE");
                sbQuery.AppendLine("          ,[DSUSE_INSTT_CD]      = @DSUSE_INSTT_CD");
                sbQuery.AppendLine("          ,[DSUSE_INSTT_NM]      = @DSUSE_INSTT_NM");
                sbQuery.AppendLine("          ,[REGISTER_ID]         = @REGISTER_ID");
                sbQuery.AppendLine("          ,[FILE_CREAT_DT]       = @FILE_CREAT_DT");
                // The key columns are never assigned, so this statement cannot move a row to a
                // different key.
                sbQuery.AppendLine("     WHERE [전표구분]                = @전표구분");
                sbQuery.AppendLine("       AND [전표코드]                = @전표코드");
                sbQuery.AppendLine("       AND [전표일련]                = @전표일련");

                sbQuery.ToString();

                // Returns Execute's result for the built text and the 43 bound parameters.
                return this._pDBManager.Execute(CommandType.Text, sbQuery.ToString(), plstrParams);
            }
            catch (ExceptionManager exManager)
            {
                throw exManager;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "Update(pNimsMasterEntity)", ex);
            }
        }

        /// <summary>
        /// Changes only 전표상태 for one key and leaves every other column, including the encrypted
        /// MDC_PAT_ID_NO, as stored. Example: setting state 2 takes a row out of what
        /// Select_DeleteTarget returns and out of List with i전표상태 = -1, because those keep only
        /// states 0 and 1 or states below 2.
        /// </summary>
        public int Update_전표상태(string str전표구분, string str전표코드, string str전표일련, int i전표상태)
        {
            try
            {
                // Four parameters: the new state first, then the three key parts.
                IDataParameter[] plstrParams = null;

                if (this._pDBManager.DBManagerType == DBManagerType.SQLClient)
                {
                    // @전표상태 comes first because SET comes before WHERE in the statement text.
                    plstrParams = new IDataParameter[] {
						new System.Data.SqlClient.SqlParameter("@전표상태               ", SqlDbType.Int),
						new System.Data.SqlClient.SqlParameter("@전표구분               ", SqlDbType.VarChar, 1),
						new System.Data.SqlClient.SqlParameter("@전표코드               ", SqlDbType.VarChar, 13),
						new System.Data.SqlClient.SqlParameter("@전표일련               ", SqlDbType.VarChar, 2),
					};
                }
                else
                {
                    // Same order as the SqlClient list, with OleDbType.Integer for the state.
                    plstrParams = new IDataParameter[] {
						new System.Data.OleDb.OleDbParameter("@전표상태               ", OleDbType.Integer),
						new System.Data.OleDb.OleDbParameter("@전표구분               ", OleDbType.VarChar, 1),
						new System.Data.OleDb.OleDbParameter("@전표코드               ", OleDbType.VarChar, 13),
						new System.Data.OleDb.OleDbParameter("@전표일련               ", OleDbType.VarChar, 2),
					};
                }

                // The state is bound as an int here, unlike List, which writes a state into the
                // SQL text.
                plstrParams[0].Value = i전표상태;
                plstrParams[1].Value = str전표구분;
                plstrParams[2].Value = str전표코드;
                plstrParams[3].Value = str전표일련;

                // The row is addressed by the full key, so at most the rows with that exact key
                // are changed.
                StringBuilder sbQuery = new StringBuilder();
                sbQuery.AppendLine("    UPDATE [NimsMaster]");
                sbQuery.AppendLine("       SET [전표상태]  = @전표상태");
                sbQuery.AppendLine("     WHERE [전표구분]  = @전표구분");
                sbQuery.AppendLine("       AND [전표코드]  = @전표코드");
                sbQuery.AppendLine("       AND [전표일련]  = @전표일련");

                string sql = sbQuery.ToString();

                // Returns Execute's result. A key that matches no row changes nothing.
                return this._pDBManager.Execute(CommandType.Text, sql.ToString(), plstrParams);
            }
            catch (ExceptionManager exManager)
            {
                throw exManager;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "Update_전표상태(str전표구분, str전표코드, str전표일련, i전표상태)", ex);
            }
        }


        /// <summary>
        /// 테이블[NimsMaster]을 삭제입력합니다.
        /// </summary>
        public void Delete(string str전표구분, string str전표코드, string str전표일련)
        {
            // Removes the row with the given key. Execute's return value is discarded, so a key
            // that matches nothing ends without any sign to the caller.
            try
            {
                // The same three key parameters as Select, with the same sizes.
                IDataParameter[] plstrParams = null;

                if (this._pDBManager.DBManagerType == DBManagerType.SQLClient)
                {
                    // Key sizes 1, 13 and 2 again, matching the other key-based methods.
                    plstrParams = new IDataParameter[] {
						new System.Data.SqlClient.SqlParameter("@전표구분               ", SqlDbType.VarChar, 1),
						new System.Data.SqlClient.SqlParameter("@전표코드               ", SqlDbType.VarChar, 13),
						new System.Data.SqlClient.SqlParameter("@전표일련               ", SqlDbType.VarChar, 2),
					};
                }
                else
                {
                    // The OleDb list has the same order as the WHERE clause below.
                    plstrParams = new IDataParameter[] {
						new System.Data.OleDb.OleDbParameter("@전표구분               ", OleDbType.VarChar, 1),
						new System.Data.OleDb.OleDbParameter("@전표코드               ", OleDbType.VarChar, 13),
						new System.Data.OleDb.OleDbParameter("@전표일련               ", OleDbType.VarChar, 2),
					};
                }

                // Index 0 is 전표구분, 1 is 전표코드 and 2 is 전표일련, aligned with the placeholders.
                plstrParams[0].Value = str전표구분;
                plstrParams[1].Value = str전표코드;
                plstrParams[2].Value = str전표일련;

                StringBuilder sbQuery = new StringBuilder();
                // All three key columns are required in the WHERE clause, so one call cannot
                // remove a whole 전표코드 group.
                sbQuery.AppendLine("    DELETE FROM [NimsMaster]");
                sbQuery.AppendLine("     WHERE [전표구분] = @전표구분");
                sbQuery.AppendLine("       AND [전표코드] = @전표코드");
                sbQuery.AppendLine("       AND [전표일련] = @전표일련");

                string sql = sbQuery.ToString();

                // Only failures reach the caller: as ExceptionManager, either rethrown or newly
                // wrapped.
                this._pDBManager.Execute(CommandType.Text, sql.ToString(), plstrParams);
            }
            catch (ExceptionManager exManager)
            {
                throw exManager;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "Delete(str전표구분, str전표코드, str전표일련)", ex);
            }
        }

        /// <summary>
        /// Returns the last five characters of the largest 전표코드 that has the given 전표구분 and whose
        /// first eight characters equal str오늘날짜.
        /// </summary>
        public string Select_TodaySn(string str전표구분, string str오늘날짜)
        {
            try
            {
                // Two parameters: the kind column and the eight-character prefix.
                IDataParameter[] plstrParams = null;

                if (this._pDBManager.DBManagerType == DBManagerType.SQLClient)
                {
                    // @오늘날짜 is eight characters and is compared with the first eight characters of
                    // the 13-character 전표코드, which leaves five characters for the suffix read by
                    // RIGHT.
                    plstrParams = new IDataParameter[] {
						new System.Data.SqlClient.SqlParameter("@전표구분              ", SqlDbType.VarChar, 1),
						new System.Data.SqlClient.SqlParameter("@오늘날짜              ", SqlDbType.VarChar, 8),
					};
                }
                else
                {
                    // Same order as in the query text: 전표구분 first, then the prefix.
                    plstrParams = new IDataParameter[] {
						new System.Data.OleDb.OleDbParameter("@전표구분              ", OleDbType.VarChar, 1),
						new System.Data.OleDb.OleDbParameter("@오늘날짜              ", OleDbType.VarChar, 8),
					};
                }

                // Both values are bound, not written into the SQL text.
                plstrParams[0].Value = str전표구분;
                plstrParams[1].Value = str오늘날짜;

                // MAX compares text, so the largest code is chosen by character order. With codes
                // ABCDEFGH00003 and ABCDEFGH00012 it picks the second, and RIGHT(...,5) returns
                // 00012. Character order equals numeric order only while every suffix has the same
                // five-character width.
                string strQuery = "SELECT RIGHT(MAX(전표코드),5) FROM [NimsMaster] WHERE 전표구분 = @전표구분 AND LEFT(전표코드,8) = @오늘날짜";

                // When no code starts with str오늘날짜, MAX yields SQL NULL, and the string returned
                // depends on how GetScalar represents that NULL. A null object would make ToString
                // throw, and that exception is wrapped below.
                return this._pDBManager.GetScalar(CommandType.Text, strQuery, plstrParams).ToString();
            }
            catch (ExceptionManager exManager)
            {
                throw exManager;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "Select_TodaySn(str전표구분, str오늘날짜)", ex);
            }
        }

        /// <summary>
        /// Returns the highest 전표일련 stored under one 전표구분 and 전표코드 pair. Example: serials 00, 01
        /// and 02 give MAX 02, and RIGHT(...,2) returns 02 unchanged, since the column is declared
        /// two characters wide.
        /// </summary>
        public string Select_ModifySn(string str전표구분, string str전표코드)
        {
            try
            {
                // Parameters for the two key parts that fix the group of serials.
                IDataParameter[] plstrParams = null;

                if (this._pDBManager.DBManagerType == DBManagerType.SQLClient)
                {
                    // The code parameter has the full 13 characters, because here 전표코드 is compared
                    // whole rather than by prefix.
                    plstrParams = new IDataParameter[] {
						new System.Data.SqlClient.SqlParameter("@전표구분              ", SqlDbType.VarChar, 1),
						new System.Data.SqlClient.SqlParameter("@전표코드              ", SqlDbType.VarChar, 13),
					};
                }
                else
                {
                    // Same order as the placeholders in the query text.
                    plstrParams = new IDataParameter[] {
						new System.Data.OleDb.OleDbParameter("@전표구분              ", OleDbType.VarChar, 1),
						new System.Data.OleDb.OleDbParameter("@전표코드              ", OleDbType.VarChar, 13),
					};
                }

                // 전표구분 and 전표코드 must both match exactly for a row to count.
                plstrParams[0].Value = str전표구분;
                plstrParams[1].Value = str전표코드;

                // MAX over text again: "10" sorts after "09", but a one-character "9" would sort
                // after "10", so the result is numeric only while all serials are two characters
                // wide.
                string strQuery = "SELECT RIGHT(MAX(전표일련),2) FROM [NimsMaster] WHERE 전표구분 = @전표구분 AND 전표코드 = @전표코드";

                // A pair with no rows gives SQL NULL, and the returned string then depends on
                // GetScalar, as in Select_TodaySn.
                return this._pDBManager.GetScalar(CommandType.Text, strQuery, plstrParams).ToString();
            }
            catch (ExceptionManager exManager)
            {
                throw exManager;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "Select_ModifySn(str전표구분, str전표코드)", ex);
            }
        }

        /// <summary>
        /// Builds a NimsMasterEntity from one DataRow. Rows from Select, Select_DeleteTarget and
        /// List carry every column read here. A row that lacks any of these column names makes the
        /// indexer throw, and that exception ends up wrapped in ExceptionManager.
        /// </summary>
        public override NimsMasterEntity GetEntity(DataRow pDataRow)
		{
			try
			{
				// A null row gives a null entity instead of an exception, so callers must check
				// the result before using it.
				if (pDataRow == null) return null;

				// DBNull text columns become string.Empty and DBNull integer columns become 0, so
				// a stored NULL looks the same as a stored empty string or zero afterwards. "as
				// string" yields null if a column holds a non-string value. The (int) casts on
				// 전표상태, 전표연동 and RND_DTL_RPT_CNT throw InvalidCastException if the value arrives
				// as another numeric type, such as long.
				NimsMasterEntity NimsMasterEntity = new NimsMasterEntity()
				{
					전표구분               = (pDataRow["전표구분"]               is DBNull) ? string.Empty : pDataRow["전표구분"]               as string,
					전표코드               = (pDataRow["전표코드"]               is DBNull) ? string.Empty : pDataRow["전표코드"]               as string,
					전표일련               = (pDataRow["전표일련"]               is DBNull) ? string.Empty : pDataRow["전표일련"]               as string,
					전표상태               = (pDataRow["전표상태"]               is DBNull) ? 0 : (int)pDataRow["전표상태"],
					전표연동               = (pDataRow["전표연동"]               is DBNull) ? 0 : (int)pDataRow["전표연동"],
					생성파일명             = (pDataRow["생성파일명"]             is DBNull) ? string.Empty : pDataRow["생성파일명"]             as string,
					상대사업자번호         = (pDataRow["상대사업자번호"]         is DBNull) ? string.Empty : pDataRow["상대사업자번호"]         as string,
					HDR_DE                 = (pDataRow["HDR_DE"]                 is DBNull) ? string.Empty : pDataRow["HDR_DE"]                 as string,
					RPT_SE_CD              = (pDataRow["RPT_SE_CD"]              is DBNull) ? string.Empty : pDataRow["RPT_SE_CD"]              as string,
					USR_RPT_ID_NO          = (pDataRow["USR_RPT_ID_NO"]          is DBNull) ? string.Empty : pDataRow["USR_RPT_ID_NO"]          as string,
					REF_USR_RPT_ID_NO      = (pDataRow["REF_USR_RPT_ID_NO"]      is DBNull) ? string.Empty : pDataRow["REF_USR_RPT_ID_NO"]      as string,
					RPT_TY_CD              = (pDataRow["RPT_TY_CD"]              is DBNull) ? string.Empty : pDataRow["RPT_TY_CD"]              as string,
					RMK                    = (pDataRow["RMK"]                    is DBNull) ? string.Empty : pDataRow["RMK"]                    as string,
					RPTR_NM                = (pDataRow["RPTR_NM"]                is DBNull) ? string.Empty : pDataRow["RPTR_NM"]                as string,
					RPTR_ENTRPS_NM         = (pDataRow["RPTR_ENTRPS_NM"]         is DBNull) ? string.Empty : pDataRow["RPTR_ENTRPS_NM"]         as string,
					CHRG_NM                = (pDataRow["CHRG_NM"]                is DBNull) ? string.Empty : pDataRow["CHRG_NM"]                as string,
					CHRG_TEL_NO            = (pDataRow["CHRG_TEL_NO"]            is DBNull) ? string.Empty : pDataRow["CHRG_TEL_NO"]            as string,
					CHRG_MP_NO             = (pDataRow["CHRG_MP_NO"]             is DBNull) ? string.Empty : pDataRow["CHRG_MP_NO"]             as string,
					RND_DTL_RPT_CNT        = (pDataRow["RND_DTL_RPT_CNT"]        is DBNull) ? 0 : (int)pDataRow["RND_DTL_RPT_CNT"],
					OPP_BSSH_NM            = (pDataRow["OPP_BSSH_NM"]            is DBNull) ? string.Empty : pDataRow["OPP_BSSH_NM"]            as string,
					OPP_BSSH_CD            = (pDataRow["OPP_BSSH_CD"]            is DBNull) ? string.Empty : pDataRow["OPP_BSSH_CD"]            as string,
					OPP_STORGE_NO          = (pDataRow["OPP_STORGE_NO"]          is DBNull) ? string.Empty : pDataRow["OPP_STORGE_NO"]          as string,
					MDC_PAT_SE_CD          = (pDataRow["MDC_PAT_SE_CD"]          is DBNull) ? string.Empty : pDataRow["MDC_PAT_SE_CD"]          as string,
					MDC_PAT_ID_NO_TY_CD    = (pDataRow["MDC_PAT_ID_NO_TY_CD"]    is DBNull) ? string.Empty : pDataRow["MDC_PAT_ID_NO_TY_CD"]    as string,
					MDC_PAT_ID_NO          = (pDataRow["MDC_PAT_ID_NO"]          is DBNull) ? string.Empty : pDataRow["MDC_PAT_ID_NO"]          as string,
					MDC_PAT_NM             = (pDataRow["MDC_PAT_NM"]             is DBNull) ? string.Empty : pDataRow["MDC_PAT_NM"]             as string,
					MDC_HPTL_NO            = (pDataRow["MDC_HPTL_NO"]            is DBNull) ? string.Empty : pDataRow["MDC_HPTL_NO"]            as string,
					MDC_INSTT_NM           = (pDataRow["MDC_INSTT_NM"]           is DBNull) ? string.Empty : pDataRow["MDC_INSTT_NM"]           as string,
					MDC_LCNS_ASORT_CD      = (pDataRow["MDC_LCNS_ASORT_CD"]      is DBNull) ? string.Empty : pDataRow["MDC_LCNS_ASORT_CD"]      as string,
					MDC_LCNS_NO            = (pDataRow["MDC_LCNS_NO"]            is DBNull) ? string.Empty : pDataRow["MDC_LCNS_NO"]            as string,
					MDC_PRSC_DOC_NM        = (pDataRow["MDC_PRSC_DOC_NM"]        is DBNull) ? string.Empty : pDataRow["MDC_PRSC_DOC_NM"]        as string,
					MDC_PRSC_ORD_NO        = (pDataRow["MDC_PRSC_ORD_NO"]        is DBNull) ? string.Empty : pDataRow["MDC_PRSC_ORD_NO"]        as string,
					MDC_DISS_CODE          = (pDataRow["MDC_DISS_CODE"]          is DBNull) ? string.Empty : pDataRow["MDC_DISS_CODE"]          as string,
					TRNSFR_SE_CD           = (pDataRow["TRNSFR_SE_CD"]           is DBNull) ? string.Empty : pDataRow["TRNSFR_SE_CD"]           as string,
					DSUSE_SE_CD            = (pDataRow["DSUSE_SE_CD"]            is DBNull) ? string.Empty : pDataRow["DSUSE_SE_CD"]            as string,
					DSUSE_PRV_CD           = (pDataRow["DSUSE_PRV_CD"]           is DBNull) ? string.Empty : pDataRow["DSUSE_PRV_CD"]           as string,
					DSUSE_MTH_CD           = (pDataRow["DSUSE_MTH_CD"]           is DBNull) ? string.Empty : pDataRow["DSUSE_MTH_CD"]           as string,
					DSUSE_LOC              = (pDataRow["DSUSE_LOC"]              is DBNull) ? string.Empty : pDataRow["DSUSE_LOC"]              as string,
					DSUSE_DE               = (pDataRow["DSUSE_DE"]               is DBNull) ? string.Empty : pDataRow["DSUSE_DE"]               as string,
					DSUSE_INSTT_CD         = (pDataRow["DSUSE_INSTT_CD"]         is DBNull) ? string.Empty : pDataRow["DSUSE_INSTT_CD"]         as string,
					DSUSE_INSTT_NM         = (pDataRow["DSUSE_INSTT_NM"]         is DBNull) ? string.Empty : pDataRow["DSUSE_INSTT_NM"]         as string,
					REGISTER_ID            = (pDataRow["REGISTER_ID"]            is DBNull) ? string.Empty : pDataRow["REGISTER_ID"]            as string,
					FILE_CREAT_DT          = (pDataRow["FILE_CREAT_DT"]          is DBNull) ? string.Empty : pDataRow["FILE_CREAT_DT"]          as string,
				};

                // Reverses the encryption done in Insert and Update with the same
                // ConfigManager.SecurityKey. It also runs on string.Empty when the column was
                // NULL. What TryDecrypt hands back for text it cannot decrypt is decided inside
                // SecurityManager.
                NimsMasterEntity.MDC_PAT_ID_NO = YS.Core.SecurityManager.TryDecrypt(NimsMasterEntity.MDC_PAT_ID_NO, TalnoLio.Core.ConfigManager.SecurityKey);

                // The returned entity holds the decrypted MDC_PAT_ID_NO. Passing it straight to
                // Update encrypts that value once more before it is written.
                return NimsMasterEntity;
			}
			catch (ExceptionManager exManager)
			{
				throw exManager;
			}
			catch (Exception ex)
			{
				// Cast failures and missing columns from the initializer above surface here,
				// wrapped with the method's name.
				throw new ExceptionManager(this, "GetEntity(pDataRow)", ex);
			}
		}
	}
}
