/*
 * Reads and writes rows of the [약사정보] table through a DBManager, building SQL text for one of two
 * dialects: MSSQL with SqlParameter, or otherwise OleDb with OleDbParameter. Each method checks
 * _pDBManager.DBManagerType, picks the matching parameter classes and SQL functions, binds values
 * by array index, and hands the text to GetDataTable, Execute or GetScalar. Deletion is soft:
 * Delete sets Del_Chk to 1, and Search and List only return rows with Del_Chk 0. The 암호화약사주민번호
 * value is encrypted with ConfigManager.SecurityKey in Insert and Update and passed through
 * TryDecrypt with the same key in GetEntity.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using TalnoLio.Core;
using YS.Core;
using TalnoLio.Entity.GalvoNo;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace TalnoLio.Data.GalvoNo
{
    /// <summary>
    ///  PharmacistProvider
    ///  -------
    ///  약사정보
    /// 
    /// </summary>
    public class PharmacistProvider : EntityManager<PharmacistEntity>
    {
        #region public PharmacistProvider(DBManager pDBManager)

        /// <param name="pDBManager">DBManager</param>
        public PharmacistProvider(DBManager pDBManager)
        {
            // The manager passed here is kept for the life of the provider; its DBManagerType
            // decides the dialect of every query below, and it executes all of them.
            this._pDBManager = pDBManager;
        }
        #endregion

        #region public DataTable Search(str약사코드)

        /// <summary>
        ///  약사검색
        /// </summary>
        /// <param name="str약사코드">약사코드</param>
        public DataTable Search(String str약사코드)
        {
            try
            {
                IDataParameter[] rParams = null;

                // Any manager type other than MSSQL takes the OleDb branch. The VarChar size 4 is
                // the same width used for 약사코드 in Insert, Update and Delete.
                if (_pDBManager.DBManagerType == DBManagerType.MSSQL)
                {
                    rParams = new IDataParameter[]{
                           new SqlParameter("@약사코드        ", SqlDbType.VarChar  , 4  )
                        };
                }
                else
                {
                    rParams = new IDataParameter[]{
                           new OleDbParameter("@약사코드        ", OleDbType.VarChar  , 4  )
                        };
                }

                // The single placeholder is bound at index 0. The code is compared with '=', so
                // '1' does not match a stored '0001'.
                rParams[0].Value = str약사코드;

                StringBuilder oStringBuilder = new StringBuilder();

                // The column list is the same one List selects, so GetEntity can map rows from
                // either method.
                oStringBuilder.AppendLine("      SELECT [약사코드]");
                oStringBuilder.AppendLine("            ,[암호화약사주민번호]");
                oStringBuilder.AppendLine("            ,[약사명]");
                oStringBuilder.AppendLine("            ,[비고]");
                oStringBuilder.AppendLine("            ,[UP_Date]");
                oStringBuilder.AppendLine("            ,[DEL_Date]");
                oStringBuilder.AppendLine("            ,[Del_Chk]");
                oStringBuilder.AppendLine("            ,[패스워드]");
                oStringBuilder.AppendLine("            ,[로그인권한]");
                oStringBuilder.AppendLine("            ,[약사면허번호]");
                oStringBuilder.AppendLine("            ,[아이디]");
                oStringBuilder.AppendLine("            ,[오류횟수]");
                oStringBuilder.AppendLine("            ,[전화번호]");
                oStringBuilder.AppendLine("            ,[핸드폰번호]");
                oStringBuilder.AppendLine("            ,[마약류아이디]");
                oStringBuilder.AppendLine("            ,[암호화여부]");

                if (_pDBManager.DBManagerType == DBManagerType.MSSQL)
                {
                    // Both branches add the same computed 로그인권한명 column: 0 yields '관리자', 1 yields
                    // '약사', and any other value, e.g. 2 or NULL, yields '수납'. MSSQL gets CASE; the
                    // other dialect gets two nested IIF calls with the same result.
                    oStringBuilder.AppendLine("            ,CASE [로그인권한] WHEN 0 THEN '관리자' WHEN 1 THEN '약사' ELSE '수납' END as 로그인권한명");
                }
                else
                {
                    oStringBuilder.AppendLine("            ,IIF([로그인권한]=0, '관리자', IIF([로그인권한]=1,'약사', '수납')) as 로그인권한명");
                }
                      
                oStringBuilder.AppendLine("        FROM [약사정보]");
                // Rows soft-deleted by Delete (Del_Chk 1) are hidden, so a deleted code returns an
                // empty table rather than its old row.
                oStringBuilder.AppendLine("       WHERE [Del_Chk]  = 0");
                oStringBuilder.AppendLine("         AND [약사코드] = @약사코드");
                oStringBuilder.AppendLine("    ORDER BY [약사코드] ASC");

                // The raw DataTable is returned; rows become entities only when passed to
                // GetEntity.
                return this._pDBManager.GetDataTable(CommandType.Text, oStringBuilder.ToString(), rParams);
            }
            catch (ExceptionManager pExceptionManager)
            {
                throw pExceptionManager;
            }
            catch (Exception ex)
            {
                // An ExceptionManager raised deeper passes through unchanged above; any other
                // exception is wrapped here with this provider and a method label, the same
                // pattern each method in this class uses.
                throw new ExceptionManager(this, "Search(str약사코드)", ex);
            }
        }
        #endregion

        #region public DataTable List(bNimsIDYn)

        /// <summary>
        ///  리스트
        /// </summary>
        /// <param name="bNimsIDYn">마약류아이디가 있는 약사만 조회</param>
        public DataTable List(bool bNimsIDYn = false)
        {
            try
            {
                // Unlike Search, no parameter array is built: the only optional filter is fixed
                // SQL text, so no caller value reaches the query.
                StringBuilder oStringBuilder = new StringBuilder();

                oStringBuilder.AppendLine("      SELECT [약사코드]");
                oStringBuilder.AppendLine("            ,[암호화약사주민번호]");
                oStringBuilder.AppendLine("            ,[약사명]");
                oStringBuilder.AppendLine("            ,[비고]");
                oStringBuilder.AppendLine("            ,[UP_Date]");
                oStringBuilder.AppendLine("            ,[DEL_Date]");
                oStringBuilder.AppendLine("            ,[Del_Chk]");
                oStringBuilder.AppendLine("            ,[패스워드]");
                oStringBuilder.AppendLine("            ,[로그인권한]");
                oStringBuilder.AppendLine("            ,[약사면허번호]");
                oStringBuilder.AppendLine("            ,[아이디]");
                oStringBuilder.AppendLine("            ,[오류횟수]");
                oStringBuilder.AppendLine("            ,[전화번호]");
                oStringBuilder.AppendLine("            ,[핸드폰번호]");
                oStringBuilder.AppendLine("            ,[마약류아이디]");
                oStringBuilder.AppendLine("            ,[암호화여부]");
                if (_pDBManager.DBManagerType == DBManagerType.MSSQL)
                {
                    oStringBuilder.AppendLine("            ,CASE [로그인권한] WHEN 0 THEN '관리자' WHEN 1 THEN '약사' ELSE '수납' END as 로그인권한명");
                }
                else
                {
                    // Same 로그인권한명 mapping as Search, so both methods return identical column sets.
                    oStringBuilder.AppendLine("            ,IIF([로그인권한]=0, '관리자', IIF([로그인권한]=1,'약사', '수납')) as 로그인권한명");
                }
                oStringBuilder.AppendLine("        FROM [약사정보]");
                oStringBuilder.AppendLine("       WHERE [Del_Chk]  = 0");
                // When true, rows whose 마약류아이디 is '' are dropped. Rows where it is NULL are
                // dropped as well, because NULL <> '' is not true in SQL. With the default false,
                // every row with Del_Chk 0 is returned.
                if (bNimsIDYn == true)
                {
                    oStringBuilder.AppendLine("         AND 마약류아이디 <> ''");
                }
                // 약사코드 is text, so the order is by string comparison: '10' sorts before '9' unless
                // codes share the same width, such as '0009' and '0010'.
                oStringBuilder.AppendLine("    ORDER BY [약사코드] ASC");

                // This overload takes no parameter array, matching the parameter-free SQL.
                return this._pDBManager.GetDataTable(CommandType.Text, oStringBuilder.ToString());
            }
            catch (ExceptionManager pExceptionManager)
            {
                throw pExceptionManager;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "List(bNimsIDYn)", ex);
            }
        }
        #endregion

        #region public Int32 Insert(PharmacistEntity pPharmacistEntity)

        /// <summary>
        ///  약사저장
        /// </summary>
        /// <param name="pPharmacistEntity">약사정보엔티티</param>
        public Int32 Insert(PharmacistEntity pPharmacistEntity)
        {
            try
            {
                IDataParameter[] rParams = null;

                // The array order must follow the order the placeholders appear in VALUES, because
                // OleDb matches parameters by position rather than by name. The MSSQL array keeps
                // the same order, so indexes 0–14 below bind the same field in both dialects.
                if (_pDBManager.DBManagerType == DBManagerType.MSSQL)
                {
                    rParams = new IDataParameter[]{
                           new SqlParameter("@약사코드    "    , SqlDbType.VarChar    , 4  )
                          ,new SqlParameter("@암호화약사주민번호",SqlDbType.VarChar    , 32 )
                          ,new SqlParameter("@약사명      "    , SqlDbType.VarChar    , 10 )
                          ,new SqlParameter("@비고        "    , SqlDbType.VarChar    , 100)
                          ,new SqlParameter("@UP_Date     "    , SqlDbType.DateTime           )
                          ,new SqlParameter("@DEL_Date    "    , SqlDbType.DateTime           )
                          ,new SqlParameter("@Del_Chk     "    , SqlDbType.Int                )
                          ,new SqlParameter("@로그인권한  "    , SqlDbType.Int                )
                          ,new SqlParameter("@약사면허번호"    , SqlDbType.VarChar    , 10 )
                          ,new SqlParameter("@아이디      "    , SqlDbType.VarChar    , 20 )
                          ,new SqlParameter("@오류횟수    "    , SqlDbType.Int                )
                          ,new SqlParameter("@전화번호    "    , SqlDbType.VarChar    , 20 )
                          ,new SqlParameter("@핸드폰번호  "    , SqlDbType.VarChar    , 20 )
                          ,new SqlParameter("@마약류아이디"    , SqlDbType.VarChar    , 20 )
                          ,new SqlParameter("@암호화여부  "    , SqlDbType.Int                )
                        };
                }
                else
                {
                    rParams = new IDataParameter[]{
                           new OleDbParameter("@약사코드    "    , OleDbType.VarChar       , 4  )
                          ,new OleDbParameter("@암호화약사주민번호",OleDbType.VarChar       , 32 )
                          ,new OleDbParameter("@약사명      "    , OleDbType.VarChar       , 10 )
                          ,new OleDbParameter("@비고        "    , OleDbType.VarChar       , 100)
                          ,new OleDbParameter("@UP_Date     "    , OleDbType.Date           )
                          ,new OleDbParameter("@DEL_Date    "    , OleDbType.Date           )
                          ,new OleDbParameter("@Del_Chk     "    , OleDbType.Integer      )
                          ,new OleDbParameter("@로그인권한  "    , OleDbType.Integer      )
                          ,new OleDbParameter("@약사면허번호"    , OleDbType.VarChar    , 10 )
                          ,new OleDbParameter("@아이디      "    , OleDbType.VarChar    , 20 )
                          ,new OleDbParameter("@오류횟수    "    , OleDbType.Integer      )
                          ,new OleDbParameter("@전화번호    "    , OleDbType.VarChar    , 20 )
                          ,new OleDbParameter("@핸드폰번호  "    , OleDbType.VarChar    , 20 )
                          ,new OleDbParameter("@마약류아이디"    , OleDbType.VarChar    , 20 )
                          ,new OleDbParameter("@암호화여부  "    , OleDbType.Integer      )
                        };
                }

                // Encryption runs before binding and writes back into the entity, so after Insert
                // returns, the caller's object holds the encrypted text instead of the value it
                // passed in.
                pPharmacistEntity.암호화약사주민번호 = SecurityManager.Encrypt(pPharmacistEntity.암호화약사주민번호, ConfigManager.SecurityKey);

                rParams[0].Value = pPharmacistEntity.약사코드;
                rParams[1].Value = pPharmacistEntity.암호화약사주민번호;
                rParams[2].Value = pPharmacistEntity.약사명;
                rParams[3].Value = pPharmacistEntity.비고;
                rParams[4].Value = pPharmacistEntity.UP_Date;
                rParams[5].Value = pPharmacistEntity.DEL_Date;
                // Del_Chk is taken from the entity, so an entity with Del_Chk 1 is inserted
                // already hidden from Search and List.
                rParams[6].Value = pPharmacistEntity.Del_Chk;
                rParams[7].Value = pPharmacistEntity.로그인권한;
                rParams[8].Value = pPharmacistEntity.약사면허번호;
                rParams[9].Value = pPharmacistEntity.아이디;
                rParams[10].Value = pPharmacistEntity.오류횟수;
                rParams[11].Value = pPharmacistEntity.전화번호;
                rParams[12].Value = pPharmacistEntity.핸드폰번호;
                rParams[13].Value = pPharmacistEntity.마약류아이디;
                // GetEntity does not read this column back; it only affects the stored row.
                rParams[14].Value = 1;        //저장되는 암호화 주민번호는 암호화된 상태이다.( 다운그레이드/업그레이드 체크를 위함)

                StringBuilder oStringBuilder = new StringBuilder();

                oStringBuilder.AppendLine("    INSERT INTO [약사정보]");
                oStringBuilder.AppendLine("               ([약사코드]");
                oStringBuilder.AppendLine("               ,[암호화약사주민번호]");
                oStringBuilder.AppendLine("               ,[약사명]");
                oStringBuilder.AppendLine("               ,[비고]");
                oStringBuilder.AppendLine("               ,[UP_Date]");
                oStringBuilder.AppendLine("               ,[DEL_Date]");
                oStringBuilder.AppendLine("               ,[Del_Chk]");
                oStringBuilder.AppendLine("               ,[패스워드]");
                oStringBuilder.AppendLine("               ,[로그인권한]");
                oStringBuilder.AppendLine("               ,[약사면허번호]");
                oStringBuilder.AppendLine("               ,[아이디]");
                oStringBuilder.AppendLine("               ,[오류횟수]");
                oStringBuilder.AppendLine("               ,[전화번호]");
                oStringBuilder.AppendLine("               ,[핸드폰번호]");
                oStringBuilder.AppendLine("               ,[마약류아이디]");
                oStringBuilder.AppendLine("               ,[암호화여부])");
                oStringBuilder.AppendLine("         VALUES");
                oStringBuilder.AppendLine("               (@약사코드");
                oStringBuilder.AppendLine("               ,@암호화약사주민번호");
                oStringBuilder.AppendLine("               ,@약사명");
                oStringBuilder.AppendLine("               ,@비고");
                oStringBuilder.AppendLine("               ,@UP_Date");
                oStringBuilder.AppendLine("               ,@DEL_Date");
                oStringBuilder.AppendLine("               ,@Del_Chk");
                // 패스워드 gets a literal empty string with no parameter, so there are 15 placeholders
                // for 16 columns. Array indexes follow the placeholders, not the columns.
                oStringBuilder.AppendLine("               ,''");
                oStringBuilder.AppendLine("               ,@로그인권한");
                oStringBuilder.AppendLine("               ,@약사면허번호");
                oStringBuilder.AppendLine("               ,@아이디");
                oStringBuilder.AppendLine("               ,@오류횟수");
                oStringBuilder.AppendLine("               ,@전화번호");
                oStringBuilder.AppendLine("               ,@핸드폰번호");
                oStringBuilder.AppendLine("               ,@마약류아이디");
                oStringBuilder.AppendLine("               ,@암호화여부)");



                // Returns the Int32 that Execute gives back for this statement.
                return _pDBManager.Execute(CommandType.Text, oStringBuilder.ToString(), (IDataParameter[])rParams);
            }
            catch (ExceptionManager pExceptionManager)
            {
                throw pExceptionManager;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "Insert(pPharmacistEntity)", ex);
            }
        }
        #endregion

        #region public Int32 Update(PharmacistEntity pPharmacistEntity)

        /// <summary>
        ///  키를 제외한 약사정보 수정
        /// </summary>
        /// <param name="pPharmacistEntity">약사정보엔티티</param>
        public Int32 Update(PharmacistEntity pPharmacistEntity)
        {
            try
            {
                IDataParameter[] rParams = null;

                // 약사코드 sits last here because its placeholder comes in the WHERE clause after all
                // SET placeholders. With OleDb's positional matching, moving it would bind the
                // code to a SET column.
                if (_pDBManager.DBManagerType == DBManagerType.MSSQL)
                {
                    rParams = new IDataParameter[]{
                           new SqlParameter("@암호화약사주민번호", SqlDbType.VarChar    , 32 )
                          ,new SqlParameter("@약사명      ", SqlDbType.VarChar    , 10 )
                          ,new SqlParameter("@비고        ", SqlDbType.VarChar    , 100)
                          ,new SqlParameter("@UP_Date     ", SqlDbType.DateTime           )
                          ,new SqlParameter("@DEL_Date    ", SqlDbType.DateTime           )
                          ,new SqlParameter("@Del_Chk     ", SqlDbType.Int                )
                          ,new SqlParameter("@로그인권한  ", SqlDbType.Int                )
                          ,new SqlParameter("@약사면허번호", SqlDbType.VarChar    , 10 )
                          ,new SqlParameter("@아이디      ", SqlDbType.VarChar    , 20 )
                          ,new SqlParameter("@오류횟수    ", SqlDbType.Int                )
                          ,new SqlParameter("@전화번호    ", SqlDbType.VarChar    , 20 )
                          ,new SqlParameter("@핸드폰번호  ", SqlDbType.VarChar    , 20 )
                          ,new SqlParameter("@마약류아이디", SqlDbType.VarChar    , 20 )
                          ,new SqlParameter("@암호화여부  ", SqlDbType.Int                )
                          ,new SqlParameter("@약사코드    ", SqlDbType.VarChar    , 4  )
                        };
                }
                else
                {
                    rParams = new IDataParameter[]{
                           new OleDbParameter("@암호화약사주민번호", OleDbType.VarChar       , 32 )
                          ,new OleDbParameter("@약사명      ", OleDbType.VarChar       , 10 )
                          ,new OleDbParameter("@비고        ", OleDbType.VarChar       , 100)
                          ,new OleDbParameter("@UP_Date     ", OleDbType.Date           )
                          ,new OleDbParameter("@DEL_Date    ", OleDbType.Date           )
                          ,new OleDbParameter("@Del_Chk     ", OleDbType.Integer      )
                          ,new OleDbParameter("@로그인권한  ", OleDbType.Integer      )
                          ,new OleDbParameter("@약사면허번호", OleDbType.VarChar    , 10 )
                          ,new OleDbParameter("@아이디      ", OleDbType.VarChar    , 20 )
                          ,new OleDbParameter("@오류횟수    ", OleDbType.Integer      )
                          ,new OleDbParameter("@전화번호    ", OleDbType.VarChar    , 20 )
                          ,new OleDbParameter("@핸드폰번호  ", OleDbType.VarChar    , 20 )
                          ,new OleDbParameter("@마약류아이디", OleDbType.VarChar    , 20 )
                          ,new OleDbParameter("@암호화여부  ", OleDbType.Integer      )
                          ,new OleDbParameter("@약사코드    ", OleDbType.VarChar    , 4  )

                        };
                }

                // This is the same in-place encryption as in Insert. An entity built by GetEntity
                // already holds the TryDecrypt result, and it is encrypted once here before
                // storing.
                pPharmacistEntity.암호화약사주민번호 = SecurityManager.Encrypt(pPharmacistEntity.암호화약사주민번호, ConfigManager.SecurityKey);

                rParams[0].Value = pPharmacistEntity.암호화약사주민번호;
                rParams[1].Value = pPharmacistEntity.약사명;
                rParams[2].Value = pPharmacistEntity.비고;
                rParams[3].Value = pPharmacistEntity.UP_Date;
                rParams[4].Value = pPharmacistEntity.DEL_Date;
                rParams[5].Value = pPharmacistEntity.Del_Chk;
                rParams[6].Value = pPharmacistEntity.로그인권한;
                rParams[7].Value = pPharmacistEntity.약사면허번호;
                rParams[8].Value = pPharmacistEntity.아이디;
                rParams[9].Value = pPharmacistEntity.오류횟수;
                rParams[10].Value = pPharmacistEntity.전화번호;
                rParams[11].Value = pPharmacistEntity.핸드폰번호;
                rParams[12].Value = pPharmacistEntity.마약류아이디;
                rParams[13].Value = 1;        //저장되는 암호화 주민번호는 암호화된 상태이다.( 다운그레이드/업그레이드 체크를 위함)
                // Index 14 binds the key used by the WHERE clause.
                rParams[14].Value = pPharmacistEntity.약사코드;

                StringBuilder oStringBuilder = new StringBuilder();

                // Every column except the key and 패스워드 is overwritten from the entity, so the
                // entity must be fully filled first. 패스워드 keeps its stored value.
                oStringBuilder.AppendLine("    UPDATE [약사정보]");
                oStringBuilder.AppendLine("       SET [암호화약사주민번호] = @암호화약사주민번호");
                oStringBuilder.AppendLine("          ,[약사명] = @약사명");
                oStringBuilder.AppendLine("          ,[비고] = @비고");
                oStringBuilder.AppendLine("          ,[UP_Date] = @UP_Date");
                oStringBuilder.AppendLine("          ,[DEL_Date] = @DEL_Date");
                oStringBuilder.AppendLine("          ,[Del_Chk] = @Del_Chk");
                oStringBuilder.AppendLine("          ,[로그인권한] = @로그인권한");
                oStringBuilder.AppendLine("          ,[약사면허번호] = @약사면허번호");
                oStringBuilder.AppendLine("          ,[아이디] = @아이디");
                oStringBuilder.AppendLine("          ,[오류횟수] = @오류횟수");
                oStringBuilder.AppendLine("          ,[전화번호] = @전화번호");
                oStringBuilder.AppendLine("          ,[핸드폰번호] = @핸드폰번호");
                oStringBuilder.AppendLine("          ,[마약류아이디] = @마약류아이디");
                oStringBuilder.AppendLine("          ,[암호화여부] = @암호화여부");
                // The WHERE clause has no Del_Chk condition, so a soft-deleted row is updated too.
                // Because Del_Chk and DEL_Date come from the entity, an entity with Del_Chk 0
                // makes the row visible to Search and List again.
                oStringBuilder.AppendLine("     WHERE [약사코드] = @약사코드");

                return _pDBManager.Execute(CommandType.Text, oStringBuilder.ToString(), (IDataParameter[])rParams);
            }
            catch (ExceptionManager pExceptionManager)
            {
                throw pExceptionManager;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "Update(pPharmacistEntity)", ex);
            }
        }
        #endregion

        #region public void Delete(str약사코드)

        /// <summary>
        ///  약사정보 삭제여부 수정
        /// </summary>
        /// <param name="str약사코드">str약사코드</param>
        public void Delete(String str약사코드)
        {
            try
            {
                IDataParameter[] rParams = null;

                // The two parameters follow placeholder order: DEL_Date from SET first, then 약사코드
                // from WHERE.
                if (_pDBManager.DBManagerType == DBManagerType.MSSQL)
                {
                    rParams = new IDataParameter[]{
                           new SqlParameter("@DEL_Date        ", SqlDbType.DateTime  )
                          ,new SqlParameter("@약사코드        ", SqlDbType.VarChar  , 4  )
                        };
                }
                else
                {
                    rParams = new IDataParameter[]{
                           new OleDbParameter("@DEL_Date        ", OleDbType.Date        )
                          ,new OleDbParameter("@약사코드        ", OleDbType.VarChar  , 4  )
                        };
                }

                // The deletion time is the local clock of the machine running this code, not a
                // database-side time.
                rParams[0].Value = DateTime.Now;
                rParams[1].Value = str약사코드;

                StringBuilder oStringBuilder = new StringBuilder();

                oStringBuilder.AppendLine("    UPDATE [약사정보]");
                oStringBuilder.AppendLine("       SET [DEL_Date] = @DEL_Date");
                // The row stays in the table with Del_Chk 1; Search and List skip it, but its code
                // still counts toward the maximum that PharmacistCode returns.
                oStringBuilder.AppendLine("          ,[Del_Chk]  = 1");
                oStringBuilder.AppendLine("     WHERE [약사코드] = @약사코드");

                // The Execute result is discarded, so a code that matches no row completes without
                // error, and the caller cannot tell whether anything changed.
                this._pDBManager.Execute(CommandType.Text, oStringBuilder.ToString(), rParams);

            }
            catch (ExceptionManager pExceptionManager)
            {
                throw pExceptionManager;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "Delete(str약사코드)", ex);
            }
        }
        #endregion

        #region public string PharmacistCode()

        /// <summary>
        ///  MAX 약사코드
        /// </summary>
        public string PharmacistCode()
        {
            try
            {
                // MAX runs over every row, including those with Del_Chk 1. On a VarChar column it
                // compares as text, e.g. '9' is greater than '10', while equal-width codes such as
                // '0009' and '0010' order as their numbers do.
                String sQuery = "SELECT MAX(약사코드) FROM [약사정보]";
                // The scalar is turned into its string form, so the caller receives the code as
                // text.
                return this._pDBManager.GetScalar(CommandType.Text, sQuery).ToString();
            }
            catch (ExceptionManager pExceptionManager)
            {
                throw pExceptionManager;
            }
            catch (Exception ex)
            {
                throw new ExceptionManager(this, "PharmacistCode()", ex);
            }

        }
        #endregion

        #region public PharmacistEntity GetEntity(DataRow pDataRow)

        /// <param name="pDataRow">DataRow</param>
        public override PharmacistEntity GetEntity(DataRow pDataRow)
        {
            try
            {
                // A null row gives a null entity.
                if (pDataRow == null) return null;

                // DBNull text becomes String.Empty, DBNull dates become DateTime.MinValue, and
                // DBNull numbers become 0. Del_Chk is unboxed with a direct (Int32) cast, so that
                // column must hold an Int32; 로그인권한 and 오류횟수 go through TypeExtension.YSToInt32
                // instead. The 패스워드, 암호화여부 and 로그인권한명 columns from Search and List are not copied.
                PharmacistEntity pPharmacistEntity = new PharmacistEntity()
                {
                    약사코드 = pDataRow["약사코드"] is DBNull ? String.Empty : pDataRow["약사코드"] as String,
                    암호화약사주민번호 = pDataRow["암호화약사주민번호"] is DBNull ? String.Empty : pDataRow["암호화약사주민번호"] as String,
                    약사명 = pDataRow["약사명"] is DBNull ? String.Empty : pDataRow["약사명"] as String,
                    비고 = pDataRow["비고"] is DBNull ? String.Empty : pDataRow["비고"] as String,
                    UP_Date = pDataRow["UP_Date"] is DBNull ? DateTime.MinValue : (DateTime)pDataRow["UP_Date"],
                    DEL_Date = pDataRow["DEL_Date"] is DBNull ? DateTime.MinValue : (DateTime)pDataRow["DEL_Date"],
                    Del_Chk = pDataRow["Del_Chk"] is DBNull ? 0 : (Int32)pDataRow["Del_Chk"],
                    로그인권한 = pDataRow["로그인권한"] is DBNull ? 0 : TypeExtension.YSToInt32(pDataRow["로그인권한"]),
                    약사면허번호 = pDataRow["약사면허번호"] is DBNull ? String.Empty : pDataRow["약사면허번호"] as String,
                    아이디 = pDataRow["아이디"] is DBNull ? String.Empty : pDataRow["아이디"] as String,
                    오류횟수 = pDataRow["오류횟수"] is DBNull ? 0 : TypeExtension.YSToInt32(pDataRow["오류횟수"]),
                    전화번호 = pDataRow["전화번호"] is DBNull ? String.Empty : pDataRow["전화번호"] as String,
                    핸드폰번호 = pDataRow["핸드폰번호"] is DBNull ? String.Empty : pDataRow["핸드폰번호"] as String,
                    마약류아이디 = pDataRow["마약류아이디"] is DBNull ? String.Empty : pDataRow["마약류아이디"] as String,
                };

                // The stored value is replaced by the result of TryDecrypt with
                // ConfigManager.SecurityKey, the same key Encrypt uses in Insert and Update. The
                // entity therefore leaves this method holding that result rather than the raw
                // column text.
                pPharmacistEntity.암호화약사주민번호 = SecurityManager.TryDecrypt(pPharmacistEntity.암호화약사주민번호, ConfigManager.SecurityKey);

                return pPharmacistEntity;
            }
            catch (ExceptionManager pExceptionManager)
            {
                throw pExceptionManager;
            }
            catch (Exception ex)
            {
                // A failed cast or a missing column above ends up here and is wrapped like the
                // other methods' errors.
                throw new ExceptionManager(this, "GetEntity(pDataRow)", ex);
            }
        }
        #endregion
    }
}
