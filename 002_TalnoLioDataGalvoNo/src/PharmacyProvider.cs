/*
 * Reads and writes rows of the [약국정보] table through a DBManager supplied at construction, and
 * turns rows back into PharmacyEntity objects. Search returns the whole table as a DataTable.
 * Insert and Update build a 27-entry parameter array, choosing SqlClient or OleDb parameters from
 * DBManagerType, and send it through _pDBManager.Execute. Before binding, Insert and Update run
 * four entity fields through SecurityManager.Encrypt with ConfigManager.SecurityKey. GetEntity
 * runs the same four fields through SecurityManager.TryDecrypt with that key after reading a row.
 * Every method rethrows an ExceptionManager unchanged and wraps any other exception in a new
 * ExceptionManager labelled with the method.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using YS.Core;
using TalnoLio.Core;
using TalnoLio.Entity.GalvoNo;

namespace TalnoLio.Data.GalvoNo
{
    /// <summary>
    /// PharmacyProvider Class
    /// </summary>
    public class PharmacyProvider : EntityManager<PharmacyEntity>
    {
        /// <summary>
        /// PharmacyProvider
        /// </summary>
        /// <param name="pDBManager"></param>
        public PharmacyProvider(DBManager pDBManager)
        {
            // Every method below goes through this DBManager, and the constructor does not check
            // it. A null here only surfaces at the first call, where the resulting exception is
            // caught by the general catch and wrapped in an ExceptionManager.
            _pDBManager = pDBManager;
        }
        
        #region Public Repository Methode

        /// <summary>
        /// Returns every row of [약국정보] with no filter or ordering, so row order is whatever the
        /// database yields. The selected columns are the 26 that GetEntity reads plus [암호화여부], so
        /// each row of the result can be handed to GetEntity. The four encrypted columns come back
        /// as stored here, because decryption happens only in GetEntity.
        /// </summary>
        public DataTable Search()
        {
            try
            {
                // The query is built one column per line. AppendLine ends each piece with a line
                // break, which SQL treats as whitespace, so only the leading commas separate the
                // columns.
                var sbSql = new StringBuilder();

                //-------------------------------------
                // 쿼리
                //-------------------------------------
                sbSql.AppendLine("      SELECT [약국명]");
                sbSql.AppendLine("            ,[약사명]");
                sbSql.AppendLine("            ,[요양기관번호]");
                sbSql.AppendLine("            ,[암호화약사주민번호]");
                sbSql.AppendLine("            ,[사업자번호]");
                sbSql.AppendLine("            ,[업태]");
                sbSql.AppendLine("            ,[종목]");
                sbSql.AppendLine("            ,[전화번호]");
                sbSql.AppendLine("            ,[팩스번호]");
                sbSql.AppendLine("            ,[우편번호]");
                sbSql.AppendLine("            ,[사업주소1]");
                sbSql.AppendLine("            ,[사업주소2]");
                sbSql.AppendLine("            ,[연합회지부]");
                sbSql.AppendLine("            ,[EDiid]");
                sbSql.AppendLine("            ,[암호화Edipass]");
                sbSql.AppendLine("            ,[산재요양기관번호]");
                sbSql.AppendLine("            ,[보훈병원등록번호]");
                sbSql.AppendLine("            ,[작성자]");
                sbSql.AppendLine("            ,[암호화작성자주민번호]");
                sbSql.AppendLine("            ,[수진자ID]");
                sbSql.AppendLine("            ,[암호화수진자Pws]");
                sbSql.AppendLine("            ,[은행명]");
                sbSql.AppendLine("            ,[계좌번호]");
                sbSql.AppendLine("            ,[면허번호]");
                sbSql.AppendLine("            ,[마약류키]");
                sbSql.AppendLine("            ,[마약류식별]");
                sbSql.AppendLine("            ,[암호화여부]");
                sbSql.AppendLine("        FROM [약국정보]");

                // Runs as CommandType.Text with no parameter array, since this SQL contains no
                // placeholders.
                return _pDBManager.GetDataTable(CommandType.Text, sbSql.ToString());
            }
            catch (ExceptionManager)
            {
                // An ExceptionManager raised inside the try passes through as is, so it is not
                // wrapped a second time.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped with this instance and the label "Search()", so
                // callers of this method only ever see ExceptionManager.
                throw new ExceptionManager(this, "Search()", ex);
            }
        }

        /// <summary>
        /// Adds one row to [약국정보] from the entity and returns whatever _pDBManager.Execute returns.
        /// The steps run in a fixed order: build the parameter array, encrypt four entity fields in
        /// place, copy the entity fields into the array by index, then build and execute the
        /// INSERT. The caller's entity is changed by this call: afterwards its four encrypted
        /// fields hold ciphertext. Passing the same object to Insert or Update again would
        /// therefore encrypt those values a second time.
        /// </summary>
        public int Insert(PharmacyEntity pPharmacyEntity)
        {
            try
            {
                //-------------------------------------
                // Parameter
                //-------------------------------------
                IDataParameter[] arrParam = null;
                // MSSQL gets SqlClient parameters and every other DBManagerType gets OleDb ones.
                // Both arrays need the same 27 entries in the same order, because the value
                // assignments below address them by index only.
                if (_pDBManager.DBManagerType == DBManagerType.MSSQL)
                {
                    // Entry order matches the INSERT column list. The third argument is the
                    // declared size the value is sent with, for example 32 for each field
                    // encrypted below and 128 for 마약류키.
                    arrParam = new IDataParameter[] { 
                         new System.Data.SqlClient.SqlParameter("@약국명              ", SqlDbType.VarChar, 30)
                        ,new System.Data.SqlClient.SqlParameter("@약사명              ", SqlDbType.VarChar, 12)
                        ,new System.Data.SqlClient.SqlParameter("@요양기관번호        ", SqlDbType.VarChar, 20)
                        ,new System.Data.SqlClient.SqlParameter("@암호화약사주민번호  ", SqlDbType.VarChar, 32)
                        ,new System.Data.SqlClient.SqlParameter("@사업자번호          ", SqlDbType.VarChar, 20)
                        ,new System.Data.SqlClient.SqlParameter("@업태                ", SqlDbType.VarChar, 30)
                        ,new System.Data.SqlClient.SqlParameter("@종목                ", SqlDbType.VarChar, 30)
                        ,new System.Data.SqlClient.SqlParameter("@전화번호            ", SqlDbType.VarChar, 14)
                        ,new System.Data.SqlClient.SqlParameter("@팩스번호            ", SqlDbType.VarChar, 14)
                        ,new System.Data.SqlClient.SqlParameter("@우편번호            ", SqlDbType.VarChar, 7)
                        ,new System.Data.SqlClient.SqlParameter("@사업주소1           ", SqlDbType.VarChar, 150)
                        ,new System.Data.SqlClient.SqlParameter("@사업주소2           ", SqlDbType.VarChar, 150)
                        ,new System.Data.SqlClient.SqlParameter("@연합회지부          ", SqlDbType.VarChar, 10)
                        ,new System.Data.SqlClient.SqlParameter("@EDiid               ", SqlDbType.VarChar, 20)
                        ,new System.Data.SqlClient.SqlParameter("@암호화Edipass       ", SqlDbType.VarChar, 32)
                        ,new System.Data.SqlClient.SqlParameter("@산재요양기관번호    ", SqlDbType.VarChar, 9)
                        ,new System.Data.SqlClient.SqlParameter("@보훈병원등록번호    ", SqlDbType.VarChar, 10)
                        ,new System.Data.SqlClient.SqlParameter("@작성자              ", SqlDbType.VarChar, 20)
                        ,new System.Data.SqlClient.SqlParameter("@암호화작성자주민번호", SqlDbType.VarChar, 32)
                        ,new System.Data.SqlClient.SqlParameter("@수진자ID            ", SqlDbType.VarChar, 20)
                        ,new System.Data.SqlClient.SqlParameter("@암호화수진자Pws     ", SqlDbType.VarChar, 32)
                        ,new System.Data.SqlClient.SqlParameter("@은행명              ", SqlDbType.VarChar, 20)
                        ,new System.Data.SqlClient.SqlParameter("@계좌번호            ", SqlDbType.VarChar, 20)
                        ,new System.Data.SqlClient.SqlParameter("@면허번호            ", SqlDbType.VarChar, 8)
                        ,new System.Data.SqlClient.SqlParameter("@마약류키            ", SqlDbType.VarChar, 128)
                        ,new System.Data.SqlClient.SqlParameter("@마약류식별          ", SqlDbType.VarChar, 10)
                        ,new System.Data.SqlClient.SqlParameter("@암호화여부          ", SqlDbType.Int)
                    };
                }
                else
                {
                    // Same names, types and sizes as the SqlClient array, with OleDbType.Integer
                    // in place of SqlDbType.Int for the last entry. When adding or moving a
                    // column, change both arrays together.
                    arrParam = new IDataParameter[] { 
                         new System.Data.OleDb.OleDbParameter("@약국명              ", System.Data.OleDb.OleDbType.VarChar, 30)
                        ,new System.Data.OleDb.OleDbParameter("@약사명              ", System.Data.OleDb.OleDbType.VarChar, 12)
                        ,new System.Data.OleDb.OleDbParameter("@요양기관번호        ", System.Data.OleDb.OleDbType.VarChar, 20)
                        ,new System.Data.OleDb.OleDbParameter("@암호화약사주민번호  ", System.Data.OleDb.OleDbType.VarChar, 32)
                        ,new System.Data.OleDb.OleDbParameter("@사업자번호          ", System.Data.OleDb.OleDbType.VarChar, 20)
                        ,new System.Data.OleDb.OleDbParameter("@업태                ", System.Data.OleDb.OleDbType.VarChar, 30)
                        ,new System.Data.OleDb.OleDbParameter("@종목                ", System.Data.OleDb.OleDbType.VarChar, 30)
                        ,new System.Data.OleDb.OleDbParameter("@전화번호            ", System.Data.OleDb.OleDbType.VarChar, 14)
                        ,new System.Data.OleDb.OleDbParameter("@팩스번호            ", System.Data.OleDb.OleDbType.VarChar, 14)
                        ,new System.Data.OleDb.OleDbParameter("@우편번호            ", System.Data.OleDb.OleDbType.VarChar, 7)
                        ,new System.Data.OleDb.OleDbParameter("@사업주소1           ", System.Data.OleDb.OleDbType.VarChar, 150)
                        ,new System.Data.OleDb.OleDbParameter("@사업주소2           ", System.Data.OleDb.OleDbType.VarChar, 150)
                        ,new System.Data.OleDb.OleDbParameter("@연합회지부          ", System.Data.OleDb.OleDbType.VarChar, 10)
                        ,new System.Data.OleDb.OleDbParameter("@EDiid               ", System.Data.OleDb.OleDbType.VarChar, 20)
                        ,new System.Data.OleDb.OleDbParameter("@암호화Edipass       ", System.Data.OleDb.OleDbType.VarChar, 32)
                        ,new System.Data.OleDb.OleDbParameter("@산재요양기관번호    ", System.Data.OleDb.OleDbType.VarChar, 9)
                        ,new System.Data.OleDb.OleDbParameter("@보훈병원등록번호    ", System.Data.OleDb.OleDbType.VarChar, 10)
                        ,new System.Data.OleDb.OleDbParameter("@작성자              ", System.Data.OleDb.OleDbType.VarChar, 20)
                        ,new System.Data.OleDb.OleDbParameter("@암호화작성자주민번호", System.Data.OleDb.OleDbType.VarChar, 32)
                        ,new System.Data.OleDb.OleDbParameter("@수진자ID            ", System.Data.OleDb.OleDbType.VarChar, 20)
                        ,new System.Data.OleDb.OleDbParameter("@암호화수진자Pws     ", System.Data.OleDb.OleDbType.VarChar, 32)
                        ,new System.Data.OleDb.OleDbParameter("@은행명              ", System.Data.OleDb.OleDbType.VarChar, 20)
                        ,new System.Data.OleDb.OleDbParameter("@계좌번호            ", System.Data.OleDb.OleDbType.VarChar, 20)
                        ,new System.Data.OleDb.OleDbParameter("@면허번호            ", System.Data.OleDb.OleDbType.VarChar, 8)
                        ,new System.Data.OleDb.OleDbParameter("@마약류키            ", System.Data.OleDb.OleDbType.VarChar, 128)
                        ,new System.Data.OleDb.OleDbParameter("@마약류식별          ", System.Data.OleDb.OleDbType.VarChar, 10)
                        ,new System.Data.OleDb.OleDbParameter("@암호화여부          ", System.Data.OleDb.OleDbType.Integer)
                    };
                }

                //-------------------------------------
                // 보안 처리
                //-------------------------------------
                pPharmacyEntity.암호화약사주민번호   = SecurityManager.Encrypt(pPharmacyEntity.암호화약사주민번호 , ConfigManager.SecurityKey);
                // Together with the line above, these calls replace each of the four fields with
                // SecurityManager.Encrypt of its current value under ConfigManager.SecurityKey.
                // This must run before the copy into arrParam, or the plain values would be bound
                // instead. Example: an 암호화Edipass of "abc" is bound at index 14 as Encrypt("abc",
                // key), and the entity still holds that encrypted value after Insert returns.
                pPharmacyEntity.암호화Edipass        = SecurityManager.Encrypt(pPharmacyEntity.암호화Edipass      , ConfigManager.SecurityKey);
                pPharmacyEntity.암호화작성자주민번호 = SecurityManager.Encrypt(pPharmacyEntity.암호화작성자주민번호, ConfigManager.SecurityKey);
                pPharmacyEntity.암호화수진자Pws      = SecurityManager.Encrypt(pPharmacyEntity.암호화수진자Pws     , ConfigManager.SecurityKey);

                //-------------------------------------
                // Parameter 값 설정
                //-------------------------------------
                arrParam[00].Value = pPharmacyEntity.약국명             ;
                // Indexes 00 to 25 follow the array order above, one entity field each. Indexes
                // 03, 14, 18 and 20 receive the values encrypted just before; the rest copy entity
                // fields as they are.
                arrParam[01].Value = pPharmacyEntity.약사명             ;
                arrParam[02].Value = pPharmacyEntity.요양기관번호       ;
                arrParam[03].Value = pPharmacyEntity.암호화약사주민번호 ;
                arrParam[04].Value = pPharmacyEntity.사업자번호         ;
                arrParam[05].Value = pPharmacyEntity.업태               ;
                arrParam[06].Value = pPharmacyEntity.종목               ;
                arrParam[07].Value = pPharmacyEntity.전화번호           ;
                arrParam[08].Value = pPharmacyEntity.팩스번호           ;
                arrParam[09].Value = pPharmacyEntity.우편번호           ;
                arrParam[10].Value = pPharmacyEntity.사업주소1          ;
                arrParam[11].Value = pPharmacyEntity.사업주소2          ;
                arrParam[12].Value = pPharmacyEntity.연합회지부         ;
                arrParam[13].Value = pPharmacyEntity.EDiid              ;
                arrParam[14].Value = pPharmacyEntity.암호화Edipass      ;
                arrParam[15].Value = pPharmacyEntity.산재요양기관번호   ;
                arrParam[16].Value = pPharmacyEntity.보훈병원등록번호   ;
                arrParam[17].Value = pPharmacyEntity.작성자             ;
                arrParam[18].Value = pPharmacyEntity.암호화작성자주민번호;
                arrParam[19].Value = pPharmacyEntity.수진자ID           ;
                arrParam[20].Value = pPharmacyEntity.암호화수진자Pws    ;
                arrParam[21].Value = pPharmacyEntity.은행명             ;
                arrParam[22].Value = pPharmacyEntity.계좌번호           ;
                arrParam[23].Value = pPharmacyEntity.면허번호           ;
                arrParam[24].Value = pPharmacyEntity.마약류키           ;
                arrParam[25].Value = pPharmacyEntity.마약류식별         ;
                // Index 26 (암호화여부) is set to the constant 1 on every Insert, whatever the entity
                // holds. GetEntity does not read this column back.
                arrParam[26].Value = 1                                  ;

                //-------------------------------------
                // 쿼리
                //-------------------------------------
                var sbSql = new StringBuilder();

                // Keep the column list and the VALUES list in the same order as each other and as
                // arrParam. The array is filled by index, and on the OleDb path OleDb binds
                // parameters by position rather than by name.
                sbSql.AppendLine("    INSERT INTO [약국정보]");
                sbSql.AppendLine("               ([약국명]");
                sbSql.AppendLine("               ,[약사명]");
                sbSql.AppendLine("               ,[요양기관번호]");
                sbSql.AppendLine("               ,[암호화약사주민번호]");
                sbSql.AppendLine("               ,[사업자번호]");
                sbSql.AppendLine("               ,[업태]");
                sbSql.AppendLine("               ,[종목]");
                sbSql.AppendLine("               ,[전화번호]");
                sbSql.AppendLine("               ,[팩스번호]");
                sbSql.AppendLine("               ,[우편번호]");
                sbSql.AppendLine("               ,[사업주소1]");
                sbSql.AppendLine("               ,[사업주소2]");
                sbSql.AppendLine("               ,[연합회지부]");
                sbSql.AppendLine("               ,[EDiid]");
                sbSql.AppendLine("               ,[암호화Edipass]");
                sbSql.AppendLine("               ,[산재요양기관번호]");
                sbSql.AppendLine("               ,[보훈병원등록번호]");
                sbSql.AppendLine("               ,[작성자]");
                sbSql.AppendLine("               ,[암호화작성자주민번호]");
                sbSql.AppendLine("               ,[수진자ID]");
                sbSql.AppendLine("               ,[암호화수진자Pws]");
                sbSql.AppendLine("               ,[은행명]");
                sbSql.AppendLine("               ,[계좌번호]");
                sbSql.AppendLine("               ,[면허번호]");
                sbSql.AppendLine("               ,[마약류키]");
                sbSql.AppendLine("               ,[마약류식별]");
                sbSql.AppendLine("               ,[암호화여부])");
                // Each VALUES placeholder below pairs with the column at the same position in the
                // list above.
                sbSql.AppendLine("         VALUES");
                sbSql.AppendLine("               (@약국명");
                sbSql.AppendLine("               ,@약사명");
                sbSql.AppendLine("               ,@요양기관번호");
                sbSql.AppendLine("               ,@암호화약사주민번호");
                sbSql.AppendLine("               ,@사업자번호");
                sbSql.AppendLine("               ,@업태");
                sbSql.AppendLine("               ,@종목");
                sbSql.AppendLine("               ,@전화번호");
                sbSql.AppendLine("               ,@팩스번호");
                sbSql.AppendLine("               ,@우편번호");
                sbSql.AppendLine("               ,@사업주소1");
                sbSql.AppendLine("               ,@사업주소2");
                sbSql.AppendLine("               ,@연합회지부");
                sbSql.AppendLine("               ,@EDiid");
                sbSql.AppendLine("               ,@암호화Edipass");
                sbSql.AppendLine("               ,@산재요양기관번호");
                sbSql.AppendLine("               ,@보훈병원등록번호");
                sbSql.AppendLine("               ,@작성자");
                sbSql.AppendLine("               ,@암호화작성자주민번호");
                sbSql.AppendLine("               ,@수진자ID");
                sbSql.AppendLine("               ,@암호화수진자Pws");
                sbSql.AppendLine("               ,@은행명");
                sbSql.AppendLine("               ,@계좌번호");
                sbSql.AppendLine("               ,@면허번호");
                sbSql.AppendLine("               ,@마약류키");
                sbSql.AppendLine("               ,@마약류식별");
                sbSql.AppendLine("               ,@암호화여부)");

                // Sends the INSERT with all 27 parameters and returns Execute's result unchanged;
                // this method makes no check on that value.
                return _pDBManager.Execute(CommandType.Text, sbSql.ToString(), arrParam);
            }
            catch (ExceptionManager)
            {
                // Rethrown unchanged, as in Search.
                throw;
            }
            catch (Exception ex)
            {
                // The label "Insert(pPharmacyEntity)" names the failing method. A failure after
                // the encryption step still leaves the entity's four fields encrypted.
                throw new ExceptionManager(this, "Insert(pPharmacyEntity)", ex);
            }
        }

        /// <summary>
        /// Writes the entity's values into [약국정보] and returns Execute's result. It uses the same 27
        /// parameters as Insert, the same in-place encryption of four fields, and the same constant
        /// 1 for 암호화여부. As with Insert, the entity's four fields hold ciphertext once the
        /// encryption step has run, whether or not the statement succeeds.
        /// </summary>
        public int Update(PharmacyEntity pPharmacyEntity)
        {
            try
            {
                //-------------------------------------
                // Parameter
                //-------------------------------------
                IDataParameter[] arrParam = null;
                // Same provider choice as Insert: MSSQL gives SqlClient parameters, anything else
                // gives OleDb.
                if (_pDBManager.DBManagerType == DBManagerType.MSSQL)
                {
                    // Identical to Insert's SqlClient array. The SET list below follows this
                    // order.
                    arrParam = new IDataParameter[] { 
                         new System.Data.SqlClient.SqlParameter("@약국명              ", SqlDbType.VarChar, 30)
                        ,new System.Data.SqlClient.SqlParameter("@약사명              ", SqlDbType.VarChar, 12)
                        ,new System.Data.SqlClient.SqlParameter("@요양기관번호        ", SqlDbType.VarChar, 20)
                        ,new System.Data.SqlClient.SqlParameter("@암호화약사주민번호  ", SqlDbType.VarChar, 32)
                        ,new System.Data.SqlClient.SqlParameter("@사업자번호          ", SqlDbType.VarChar, 20)
                        ,new System.Data.SqlClient.SqlParameter("@업태                ", SqlDbType.VarChar, 30)
                        ,new System.Data.SqlClient.SqlParameter("@종목                ", SqlDbType.VarChar, 30)
                        ,new System.Data.SqlClient.SqlParameter("@전화번호            ", SqlDbType.VarChar, 14)
                        ,new System.Data.SqlClient.SqlParameter("@팩스번호            ", SqlDbType.VarChar, 14)
                        ,new System.Data.SqlClient.SqlParameter("@우편번호            ", SqlDbType.VarChar, 7)
                        ,new System.Data.SqlClient.SqlParameter("@사업주소1           ", SqlDbType.VarChar, 150)
                        ,new System.Data.SqlClient.SqlParameter("@사업주소2           ", SqlDbType.VarChar, 150)
                        ,new System.Data.SqlClient.SqlParameter("@연합회지부          ", SqlDbType.VarChar, 10)
                        ,new System.Data.SqlClient.SqlParameter("@EDiid               ", SqlDbType.VarChar, 20)
                        ,new System.Data.SqlClient.SqlParameter("@암호화Edipass       ", SqlDbType.VarChar, 32)
                        ,new System.Data.SqlClient.SqlParameter("@산재요양기관번호    ", SqlDbType.VarChar, 9)
                        ,new System.Data.SqlClient.SqlParameter("@보훈병원등록번호    ", SqlDbType.VarChar, 10)
                        ,new System.Data.SqlClient.SqlParameter("@작성자              ", SqlDbType.VarChar, 20)
                        ,new System.Data.SqlClient.SqlParameter("@암호화작성자주민번호", SqlDbType.VarChar, 32)
                        ,new System.Data.SqlClient.SqlParameter("@수진자ID            ", SqlDbType.VarChar, 20)
                        ,new System.Data.SqlClient.SqlParameter("@암호화수진자Pws     ", SqlDbType.VarChar, 32)
                        ,new System.Data.SqlClient.SqlParameter("@은행명              ", SqlDbType.VarChar, 20)
                        ,new System.Data.SqlClient.SqlParameter("@계좌번호            ", SqlDbType.VarChar, 20)
                        ,new System.Data.SqlClient.SqlParameter("@면허번호            ", SqlDbType.VarChar, 8)
                        ,new System.Data.SqlClient.SqlParameter("@마약류키            ", SqlDbType.VarChar, 128)
                        ,new System.Data.SqlClient.SqlParameter("@마약류식별          ", SqlDbType.VarChar, 10)
                        ,new System.Data.SqlClient.SqlParameter("@암호화여부          ", SqlDbType.Int)
                    };
                }
                else
                {
                    // Identical to Insert's OleDb array. Keep it in step with the SqlClient array
                    // above, since both are filled by index.
                    arrParam = new IDataParameter[] { 
                         new System.Data.OleDb.OleDbParameter("@약국명              ", System.Data.OleDb.OleDbType.VarChar, 30)
                        ,new System.Data.OleDb.OleDbParameter("@약사명              ", System.Data.OleDb.OleDbType.VarChar, 12)
                        ,new System.Data.OleDb.OleDbParameter("@요양기관번호        ", System.Data.OleDb.OleDbType.VarChar, 20)
                        ,new System.Data.OleDb.OleDbParameter("@암호화약사주민번호  ", System.Data.OleDb.OleDbType.VarChar, 32)
                        ,new System.Data.OleDb.OleDbParameter("@사업자번호          ", System.Data.OleDb.OleDbType.VarChar, 20)
                        ,new System.Data.OleDb.OleDbParameter("@업태                ", System.Data.OleDb.OleDbType.VarChar, 30)
                        ,new System.Data.OleDb.OleDbParameter("@종목                ", System.Data.OleDb.OleDbType.VarChar, 30)
                        ,new System.Data.OleDb.OleDbParameter("@전화번호            ", System.Data.OleDb.OleDbType.VarChar, 14)
                        ,new System.Data.OleDb.OleDbParameter("@팩스번호            ", System.Data.OleDb.OleDbType.VarChar, 14)
                        ,new System.Data.OleDb.OleDbParameter("@우편번호            ", System.Data.OleDb.OleDbType.VarChar, 7)
                        ,new System.Data.OleDb.OleDbParameter("@사업주소1           ", System.Data.OleDb.OleDbType.VarChar, 150)
                        ,new System.Data.OleDb.OleDbParameter("@사업주소2           ", System.Data.OleDb.OleDbType.VarChar, 150)
                        ,new System.Data.OleDb.OleDbParameter("@연합회지부          ", System.Data.OleDb.OleDbType.VarChar, 10)
                        ,new System.Data.OleDb.OleDbParameter("@EDiid               ", System.Data.OleDb.OleDbType.VarChar, 20)
                        ,new System.Data.OleDb.OleDbParameter("@암호화Edipass       ", System.Data.OleDb.OleDbType.VarChar, 32)
                        ,new System.Data.OleDb.OleDbParameter("@산재요양기관번호    ", System.Data.OleDb.OleDbType.VarChar, 9)
                        ,new System.Data.OleDb.OleDbParameter("@보훈병원등록번호    ", System.Data.OleDb.OleDbType.VarChar, 10)
                        ,new System.Data.OleDb.OleDbParameter("@작성자              ", System.Data.OleDb.OleDbType.VarChar, 20)
                        ,new System.Data.OleDb.OleDbParameter("@암호화작성자주민번호", System.Data.OleDb.OleDbType.VarChar, 32)
                        ,new System.Data.OleDb.OleDbParameter("@수진자ID            ", System.Data.OleDb.OleDbType.VarChar, 20)
                        ,new System.Data.OleDb.OleDbParameter("@암호화수진자Pws     ", System.Data.OleDb.OleDbType.VarChar, 32)
                        ,new System.Data.OleDb.OleDbParameter("@은행명              ", System.Data.OleDb.OleDbType.VarChar, 20)
                        ,new System.Data.OleDb.OleDbParameter("@계좌번호            ", System.Data.OleDb.OleDbType.VarChar, 20)
                        ,new System.Data.OleDb.OleDbParameter("@면허번호            ", System.Data.OleDb.OleDbType.VarChar, 8)
                        ,new System.Data.OleDb.OleDbParameter("@마약류키            ", System.Data.OleDb.OleDbType.VarChar, 128)
                        ,new System.Data.OleDb.OleDbParameter("@마약류식별          ", System.Data.OleDb.OleDbType.VarChar, 10)
                        ,new System.Data.OleDb.OleDbParameter("@암호화여부          ", System.Data.OleDb.OleDbType.Integer)
                    };
                }
                //-------------------------------------
                // 보안 처리
                //-------------------------------------
                pPharmacyEntity.암호화약사주민번호   = SecurityManager.Encrypt(pPharmacyEntity.암호화약사주민번호 , ConfigManager.SecurityKey);
                // With the line above, these calls encrypt the four fields in place before they
                // are copied into arrParam, exactly as in Insert. An entity already passed through
                // Insert or Update would be encrypted again here.
                pPharmacyEntity.암호화Edipass        = SecurityManager.Encrypt(pPharmacyEntity.암호화Edipass      , ConfigManager.SecurityKey);
                pPharmacyEntity.암호화작성자주민번호 = SecurityManager.Encrypt(pPharmacyEntity.암호화작성자주민번호, ConfigManager.SecurityKey);
                pPharmacyEntity.암호화수진자Pws      = SecurityManager.Encrypt(pPharmacyEntity.암호화수진자Pws     , ConfigManager.SecurityKey);

                //-------------------------------------
                // Parameter 값 설정
                //-------------------------------------
                arrParam[00].Value = pPharmacyEntity.약국명             ;
                arrParam[01].Value = pPharmacyEntity.약사명             ;
                arrParam[02].Value = pPharmacyEntity.요양기관번호       ;
                // Indexes 03, 14, 18 and 20 take the now-encrypted values. The remaining indexes
                // copy entity fields in array order.
                arrParam[03].Value = pPharmacyEntity.암호화약사주민번호 ;
                arrParam[04].Value = pPharmacyEntity.사업자번호         ;
                arrParam[05].Value = pPharmacyEntity.업태               ;
                arrParam[06].Value = pPharmacyEntity.종목               ;
                arrParam[07].Value = pPharmacyEntity.전화번호           ;
                arrParam[08].Value = pPharmacyEntity.팩스번호           ;
                arrParam[09].Value = pPharmacyEntity.우편번호           ;
                arrParam[10].Value = pPharmacyEntity.사업주소1          ;
                arrParam[11].Value = pPharmacyEntity.사업주소2          ;
                arrParam[12].Value = pPharmacyEntity.연합회지부         ;
                arrParam[13].Value = pPharmacyEntity.EDiid              ;
                arrParam[14].Value = pPharmacyEntity.암호화Edipass      ;
                arrParam[15].Value = pPharmacyEntity.산재요양기관번호   ;
                arrParam[16].Value = pPharmacyEntity.보훈병원등록번호   ;
                arrParam[17].Value = pPharmacyEntity.작성자             ;
                arrParam[18].Value = pPharmacyEntity.암호화작성자주민번호;
                arrParam[19].Value = pPharmacyEntity.수진자ID           ;
                arrParam[20].Value = pPharmacyEntity.암호화수진자Pws    ;
                arrParam[21].Value = pPharmacyEntity.은행명             ;
                arrParam[22].Value = pPharmacyEntity.계좌번호           ;
                arrParam[23].Value = pPharmacyEntity.면허번호           ;
                arrParam[24].Value = pPharmacyEntity.마약류키           ;
                arrParam[25].Value = pPharmacyEntity.마약류식별         ;
                // 암호화여부 is forced to 1 here too, regardless of the entity.
                arrParam[26].Value = 1                                  ;

                //-------------------------------------
                // 쿼리
                //-------------------------------------
                var sbSql = new StringBuilder();

                // Each SET line pairs a column with its same-named placeholder, in arrParam order,
                // which matters on the OleDb path because it binds by position.
                sbSql.AppendLine("    UPDATE [약국정보]");
                sbSql.AppendLine("       SET [약국명]               = @약국명");
                sbSql.AppendLine("          ,[약사명]               = @약사명");
                sbSql.AppendLine("          ,[요양기관번호]         = @요양기관번호");
                sbSql.AppendLine("          ,[암호화약사주민번호]   = @암호화약사주민번호");
                sbSql.AppendLine("          ,[사업자번호]           = @사업자번호");
                sbSql.AppendLine("          ,[업태]                 = @업태");
                sbSql.AppendLine("          ,[종목]                 = @종목");
                sbSql.AppendLine("          ,[전화번호]             = @전화번호");
                sbSql.AppendLine("          ,[팩스번호]             = @팩스번호");
                sbSql.AppendLine("          ,[우편번호]             = @우편번호");
                sbSql.AppendLine("          ,[사업주소1]            = @사업주소1");
                sbSql.AppendLine("          ,[사업주소2]            = @사업주소2");
                sbSql.AppendLine("          ,[연합회지부]           = @연합회지부");
                sbSql.AppendLine("          ,[EDiid]                = @EDiid");
                sbSql.AppendLine("          ,[암호화Edipass]        = @암호화Edipass");
                sbSql.AppendLine("          ,[산재요양기관번호]     = @산재요양기관번호");
                sbSql.AppendLine("          ,[보훈병원등록번호]     = @보훈병원등록번호");
                sbSql.AppendLine("          ,[작성자]               = @작성자");
                sbSql.AppendLine("          ,[암호화작성자주민번호] = @암호화작성자주민번호");
                sbSql.AppendLine("          ,[수진자ID]             = @수진자ID");
                sbSql.AppendLine("          ,[암호화수진자Pws]      = @암호화수진자Pws");
                sbSql.AppendLine("          ,[은행명]               = @은행명");
                sbSql.AppendLine("          ,[계좌번호]             = @계좌번호");
                sbSql.AppendLine("          ,[면허번호]             = @면허번호");
                sbSql.AppendLine("          ,[마약류키]             = @마약류키");
                sbSql.AppendLine("          ,[마약류식별]           = @마약류식별");
                sbSql.AppendLine("          ,[암호화여부]           = @암호화여부");


                // Returns Execute's result as it is.
                return _pDBManager.Execute(CommandType.Text, sbSql.ToString(), arrParam);
            }
            catch (ExceptionManager)
            {
                // Rethrown unchanged, as in Search.
                throw;
            }
            catch (Exception ex)
            {
                // Wrapped with the label "Update(pPharmacyEntity)" to identify the failing method.
                throw new ExceptionManager(this, "Update(pPharmacyEntity)", ex);
            }
        }
        #endregion

        #region Override Repository Methode

        /// <summary>
        /// Maps one DataRow, such as a row from Search, into a PharmacyEntity. Each of the 26
        /// columns read must exist in the row; otherwise the DataRow indexer throws, and the error
        /// comes back wrapped in an ExceptionManager. 암호화여부 is not read, so the entity carries no
        /// value for it from here.
        /// </summary>
        public override PharmacyEntity GetEntity(DataRow pDataRow)
        {
            try
            {
                // A null row yields null rather than an empty entity, so callers have to check the
                // result.
                if (pDataRow == null) return null;

                // DBNull becomes string.Empty, so a NULL 전화번호 reads as "" rather than null. A
                // non-null value that is not a string becomes null through the as cast.
                var entity = new PharmacyEntity
                {
                     약국명            = pDataRow["약국명"            ] is DBNull ? string.Empty : pDataRow["약국명"] as string
                    ,약사명            = pDataRow["약사명"            ] is DBNull ? string.Empty : pDataRow["약사명"] as string
                    ,요양기관번호      = pDataRow["요양기관번호"      ] is DBNull ? string.Empty : pDataRow["요양기관번호"] as string
                    ,암호화약사주민번호= pDataRow["암호화약사주민번호"] is DBNull ? string.Empty : pDataRow["암호화약사주민번호"] as string
                    ,사업자번호        = pDataRow["사업자번호"        ] is DBNull ? string.Empty : pDataRow["사업자번호"] as string
                    ,업태              = pDataRow["업태"              ] is DBNull ? string.Empty : pDataRow["업태"] as string
                    ,종목              = pDataRow["종목"              ] is DBNull ? string.Empty : pDataRow["종목"] as string
                    ,전화번호          = pDataRow["전화번호"          ] is DBNull ? string.Empty : pDataRow["전화번호"] as string
                    ,팩스번호          = pDataRow["팩스번호"          ] is DBNull ? string.Empty : pDataRow["팩스번호"] as string
                    ,우편번호          = pDataRow["우편번호"          ] is DBNull ? string.Empty : pDataRow["우편번호"] as string
                    ,사업주소1         = pDataRow["사업주소1"         ] is DBNull ? string.Empty : pDataRow["사업주소1"] as string
                    ,사업주소2         = pDataRow["사업주소2"         ] is DBNull ? string.Empty : pDataRow["사업주소2"] as string
                    ,연합회지부        = pDataRow["연합회지부"        ] is DBNull ? string.Empty : pDataRow["연합회지부"] as string
                    ,EDiid             = pDataRow["EDiid"             ] is DBNull ? string.Empty : pDataRow["EDiid"] as string
                    ,암호화Edipass     = pDataRow["암호화Edipass"     ] is DBNull ? string.Empty : pDataRow["암호화Edipass"] as string
                    ,산재요양기관번호  = pDataRow["산재요양기관번호"  ] is DBNull ? string.Empty : pDataRow["산재요양기관번호"] as string
                    ,보훈병원등록번호  = pDataRow["보훈병원등록번호"  ] is DBNull ? string.Empty : pDataRow["보훈병원등록번호"] as string
                    ,작성자            = pDataRow["작성자"            ] is DBNull ? string.Empty : pDataRow["작성자"] as string
                    ,암호화작성자주민번호= pDataRow["암호화작성자주민번호"] is DBNull ? string.Empty : pDataRow["암호화작성자주민번호"] as string
                    ,수진자ID          = pDataRow["수진자ID"          ] is DBNull ? string.Empty : pDataRow["수진자ID"] as string
                    ,암호화수진자Pws   = pDataRow["암호화수진자Pws"   ] is DBNull ? string.Empty : pDataRow["암호화수진자Pws"] as string
                    ,은행명            = pDataRow["은행명"            ] is DBNull ? string.Empty : pDataRow["은행명"] as string
                    ,계좌번호          = pDataRow["계좌번호"          ] is DBNull ? string.Empty : pDataRow["계좌번호"] as string
                    ,면허번호          = pDataRow["면허번호"          ] is DBNull ? string.Empty : pDataRow["면허번호"] as string
                    ,마약류키          = pDataRow["마약류키"          ] is DBNull ? string.Empty : pDataRow["마약류키"] as string
                    ,마약류식별        = pDataRow["마약류식별"        ] is DBNull ? string.Empty : pDataRow["마약류식별"] as string
                };
                //-------------------------------------
                // 보안 복호화
                //-------------------------------------
                entity.암호화약사주민번호   = SecurityManager.TryDecrypt(entity.암호화약사주민번호  , ConfigManager.SecurityKey);
                // With the line above, these calls replace the four fields, as read from the row,
                // with SecurityManager.TryDecrypt under ConfigManager.SecurityKey. That is the
                // same key Insert and Update encrypt with. Fields that were DBNull reach
                // TryDecrypt as string.Empty.
                entity.암호화Edipass        = SecurityManager.TryDecrypt(entity.암호화Edipass       , ConfigManager.SecurityKey);
                entity.암호화작성자주민번호 = SecurityManager.TryDecrypt(entity.암호화작성자주민번호, ConfigManager.SecurityKey);
                entity.암호화수진자Pws      = SecurityManager.TryDecrypt(entity.암호화수진자Pws     , ConfigManager.SecurityKey);


                // The returned entity holds the TryDecrypt results in the four fields. Giving it
                // straight to Insert or Update encrypts them again, since those methods encrypt
                // whatever they receive.
                return entity;
            }
            catch (ExceptionManager)
            {
                // Rethrown unchanged, as in Search.
                throw;
            }
            catch (Exception ex)
            {
                // Wrapped with the label "GetEntity(pDataRow)", covering a missing column as well
                // as a failing TryDecrypt call.
                throw new ExceptionManager(this, "GetEntity(pDataRow)", ex);
            }
        }
        #endregion
    }
}
