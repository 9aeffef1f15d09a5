/*
 * Tests PharmacistProvider on both database branches. On MSSQL it runs a full insert, search,
 * list, update and delete cycle. It checks that the resident number is stored encrypted but read
 * back plain, and that 로그인권한 numbers are paired with a 로그인권한명 text (0 관리자, 1 약사, 2 수납). On OleDb
 * only the parameter-free List and PharmacistCode run, on rows put in with raw SQL. A query
 * against a database with no tables must raise an ExceptionManager that names the provider method.
 */
using System;
using System.Data;
using System.Linq;
using TalnoLio.Core;
using TalnoLio.Data.GalvoNo;
using TalnoLio.Entity.GalvoNo;
using Xunit;
using YS.Core;

namespace Tests.Data
{
    public class PharmacistTests
    {
        /// <summary>
        /// Only the code and 마약류아이디 vary, so List(true) can be checked against the pharmacist whose
        /// id is empty.
        /// </summary>
        static PharmacistEntity Pharmacist(string code, string nimsId)
        {
            return new PharmacistEntity { 약사코드 = code, 암호화약사주민번호 = "8001011234567", 약사명 = "김약사", 비고 = "", UP_Date = new DateTime(2026, 12, 1), DEL_Date = DateTime.Now, 로그인권한 = 1, 약사면허번호 = "12345", 아이디 = "kim", 전화번호 = "02", 핸드폰번호 = "010", 마약류아이디 = nimsId };
        }

        [Fact]
        public void PharmacistsAreKeptWithTheResidentNumberEncrypted()
        {
            DBManager db = Database.New(DBManagerType.MSSQL);
            PharmacistProvider provider = new PharmacistProvider(db);

            Assert.Equal(1, provider.Insert(Pharmacist("0001", "N1")));
            provider.Insert(Pharmacist("0002", ""));
            // PharmacistCode gives the highest code present. It stays "0002" after 0001 is
            // deleted, and on the Access branch it also counts the row marked Del_Chk 1.
            Assert.Equal("0002", provider.PharmacistCode());

            DataTable found = provider.Search("0001");
            PharmacistEntity entity = provider.GetEntity(found.Rows[0]);
            Assert.Equal("8001011234567", entity.암호화약사주민번호);
            Assert.Equal("약사", found.Rows[0]["로그인권한명"]);
            Assert.Equal(new DateTime(2026, 12, 1), entity.UP_Date);
            string stored = (string)db.GetScalar(CommandType.Text, "SELECT [암호화약사주민번호] FROM [약사정보] WHERE [약사코드] = '0001'");
            Assert.NotEqual("8001011234567", stored);
            // The stored value equals a fresh Encrypt with the configured key, so encryption gives
            // the same result for the same input each time.
            Assert.Equal(SecurityManager.Encrypt("8001011234567", ConfigManager.SecurityKey), stored);

            Assert.Equal(new[] { "0001", "0002" }, provider.List().Rows.Cast<DataRow>().Select(r => (string)r["약사코드"]));
            // List(true) keeps only pharmacists with a non-empty 마약류아이디, which leaves out 0002.
            Assert.Equal(new[] { "0001" }, provider.List(true).Rows.Cast<DataRow>().Select(r => (string)r["약사코드"]));

            entity.약사명 = "이약사";
            entity.로그인권한 = 0;
            // Role 0 comes back named 관리자, and the resident number survives the decrypt-then-write
            // round trip.
            Assert.Equal(1, provider.Update(entity));
            DataRow updated = provider.Search("0001").Rows[0];
            Assert.Equal("이약사", updated["약사명"]);
            Assert.Equal("관리자", updated["로그인권한명"]);
            Assert.Equal("8001011234567", provider.GetEntity(updated).암호화약사주민번호);

            // After Delete the row no longer shows in Search or List.
            provider.Delete("0001");
            Assert.Equal(0, provider.Search("0001").Rows.Count);
            Assert.Equal(new[] { "0002" }, provider.List().Rows.Cast<DataRow>().Select(r => (string)r["약사코드"]));
            Assert.Equal("0002", provider.PharmacistCode());
        }

        // Mono's OleDbParameter(name, type, size) throws NotImplementedException, so on the Access
        // branch only the queries without parameters run here.
        [Fact]
        public void AccessBranchListsPharmacistsWithRoleNamesAndReadsOldValuesAsTheyAre()
        {
            DBManager db = Database.New(DBManagerType.OleDb);
            // The rows go in with raw SQL because Insert needs parameters. 0009's resident number
            // is plain text, and GetEntity hands it back unchanged.
            db.Execute(CommandType.Text, "INSERT INTO [약사정보] ([약사코드], [암호화약사주민번호], [Del_Chk], [로그인권한], [마약류아이디]) VALUES ('0009', '8001011234567', 0, 0, 'N9'), ('0010', '', 0, 2, ''), ('0011', '', 1, 1, 'N11')", null);
            PharmacistProvider provider = new PharmacistProvider(db);

            DataTable all = provider.List();
            // 0011 has Del_Chk 1, so List skips it and returns only 0009 and 0010, in code order.
            Assert.Equal(new[] { "관리자", "수납" }, all.Rows.Cast<DataRow>().Select(r => (string)r["로그인권한명"]));
            Assert.Equal("8001011234567", provider.GetEntity(all.Rows[0]).암호화약사주민번호);
            // Only 0009 is both undeleted and has a 마약류아이디.
            Assert.Equal(1, provider.List(true).Rows.Count);
            Assert.Equal("0011", provider.PharmacistCode());
        }

        [Fact]
        public void AFailingStatementNamesProviderAndMethod()
        {
            // The temp file is an empty database with no tables, so every query fails. Search's
            // failure is wrapped in ExceptionManager with the provider and method in its message.
            PharmacistProvider provider = new PharmacistProvider(new DBManager(DBManagerType.MSSQL, "Data Source=" + System.IO.Path.GetTempFileName()));
            ExceptionManager ex = Assert.Throws<ExceptionManager>(() => provider.Search("0001"));
            Assert.Contains("PharmacistProvider.Search(str약사코드)", ex.Message);
        }
    }
}
