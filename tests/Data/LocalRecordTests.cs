/*
 * Checks the local-database providers for pharmacy settings and report headers. Each test gets a
 * fresh database file from Database.New, so no test sees another's rows. A test writes through a
 * provider, reads back through Search or Select plus GetEntity, and then reads raw columns with
 * GetScalar. This shows which fields are stored encrypted but handed back as plain text. Header
 * builds report headers that differ only in code, serial, status, day and type, so the listing,
 * numbering and deletion queries can be checked against a known set of rows.
 */
using System.Data;
using System.Linq;
using TalnoLio.Core;
using TalnoLio.Data.GalvoNo;
using TalnoLio.Entity.GalvoNo;
using Xunit;
using YS.Core;

namespace Tests.Data
{
    public class LocalRecordTests
    {
        [Fact]
        public void PharmacySettingsKeepFourFieldsEncrypted()
        {
            // The MSSQL branch is used because the provider queries take parameters, which the
            // Access branch cannot run here.
            DBManager db = Database.New(DBManagerType.MSSQL);
            PharmacyProvider provider = new PharmacyProvider(db);
            PharmacyEntity pharmacy = new PharmacyEntity { 약국명 = "온누리약국", 약사명 = "김약사", 암호화약사주민번호 = "8001011234567", 암호화Edipass = "edi-pw", 암호화작성자주민번호 = "8102021234567", 암호화수진자Pws = "pws", 전화번호 = "02-123" };
            // Insert returns the number of rows written, so 1 means exactly one settings row.
            Assert.Equal(1, provider.Insert(pharmacy));

            // Search with no arguments returns every row, and the table holds only this one.
            pharmacy = provider.GetEntity(provider.Search().Rows[0]);
            Assert.Equal(new[] { "온누리약국", "8001011234567", "edi-pw", "8102021234567", "pws" }, new[] { pharmacy.약국명, pharmacy.암호화약사주민번호, pharmacy.암호화Edipass, pharmacy.암호화작성자주민번호, pharmacy.암호화수진자Pws });
            // The raw column must equal a fresh Encrypt of the plain text with the configured key,
            // so the test relies on Encrypt giving the same output for the same input and key.
            Assert.Equal(SecurityManager.Encrypt("edi-pw", ConfigManager.SecurityKey), db.GetScalar(CommandType.Text, "SELECT [암호화Edipass] FROM [약국정보]"));

            pharmacy.약국명 = "새약국";
            pharmacy.암호화Edipass = "new-pw";
            // The entity holds decrypted values from GetEntity, so writing it back must store them
            // encrypted again. The untouched resident number read back at the end shows that round
            // trip holds.
            Assert.Equal(1, provider.Update(pharmacy));
            // Single() also proves Update changed the existing row rather than adding a second
            // one.
            pharmacy = provider.GetEntity(provider.Search().Rows.Cast<DataRow>().Single());
            Assert.Equal("새약국", pharmacy.약국명);
            Assert.Equal("new-pw", pharmacy.암호화Edipass);
            Assert.Equal("8001011234567", pharmacy.암호화약사주민번호);
        }

        /// <summary>
        /// 전표구분 "1" and RPT_SE_CD "AAA" are fixed to match the arguments the List and Select calls
        /// pass. FILE_CREAT_DT is the day with a fixed time appended.
        /// </summary>
        static NimsMasterEntity Header(string code, string serial, int status, string hdrDe, string type)
        {
            return new NimsMasterEntity { 전표구분 = "1", 전표코드 = code, 전표일련 = serial, 전표상태 = status, HDR_DE = hdrDe, RPT_SE_CD = "AAA", RPT_TY_CD = type, RND_DTL_RPT_CNT = 2, MDC_PAT_ID_NO = "9001011234567", FILE_CREAT_DT = hdrDe + "093000" };
        }

        [Fact]
        public void ReportHeadersAreKeptListedAndNumbered()
        {
            DBManager db = Database.New(DBManagerType.MSSQL);
            NimsMasterProvider provider = new NimsMasterProvider(db);
            // Four headers: the first code as serial 00 (status 0) and serial 01 (status 1), a
            // second code on the same day (status 2), and a code from the day before (status 2).
            Assert.Equal(1, provider.Insert(Header("2026121400001", "00", 0, "20261214", "0")));
            provider.Insert(Header("2026121400001", "01", 1, "20261214", "2"));
            provider.Insert(Header("2026121400002", "00", 2, "20261214", "1"));
            provider.Insert(Header("2026121300001", "00", 2, "20261213", "0"));

            NimsMasterEntity first = provider.GetEntity(provider.Select("1", "2026121400001", "00").Rows[0]);
            Assert.Equal("9001011234567", first.MDC_PAT_ID_NO);
            Assert.Equal(2, first.RND_DTL_RPT_CNT);
            // The raw MDC_PAT_ID_NO differs from the plain value that Select returns, so this
            // column is stored encrypted too.
            Assert.NotEqual("9001011234567", db.GetScalar(CommandType.Text, "SELECT [MDC_PAT_ID_NO] FROM [NimsMaster] WHERE [전표일련] = '00' AND [전표코드] = '2026121400001'"));

            first.RMK = "고침";
            first.전표상태 = 1;
            Assert.Equal(1, provider.Update(first));
            NimsMasterEntity updated = provider.GetEntity(provider.Select("1", "2026121400001", "00").Rows[0]);
            Assert.Equal("고침", updated.RMK);
            Assert.Equal("9001011234567", updated.MDC_PAT_ID_NO);
            // Update_전표상태 sets the first code's serial 00 to status 2. The List calls below count
            // on that.
            Assert.Equal(1, provider.Update_전표상태("1", "2026121400001", "00", 2));

            // Keys joins code and serial per row in table order, so each assertion checks the
            // order as well as the set.
            string Keys(DataTable t) => string.Join(",", t.Rows.Cast<DataRow>().Select(r => r["전표코드"] + "-" + r["전표일련"]));
            // With 2 as the last argument, only the status-2 headers of that day come back: the
            // second code and the first code's serial 00, higher code first.
            Assert.Equal("2026121400002-00,2026121400001-00", Keys(provider.List(1, "AAA", "20261214", "20261214", 2)));
            // With -1, only serial 01 comes back, the one header of that day not at status 2.
            Assert.Equal("2026121400001-01", Keys(provider.List(0, "AAA", "20261214", "20261214", -1)));
            // With -2 and a range covering both days, all four rows come back, ordered by code and
            // then serial, both descending.
            Assert.Equal("2026121400002-00,2026121400001-01,2026121400001-00,2026121300001-00", Keys(provider.List(1, "AAA", "20261201", "20261231", -2)));
            // Asked with serial 00, Select_DeleteTarget returns the code's 01 revision and not the
            // 00 row itself.
            Assert.Equal("2026121400001-01", Keys(provider.Select_DeleteTarget("1", "2026121400001", "00", "00")));

            // The day holding codes ending 00001 and 00002 gives "00002". A day with no header
            // gives an empty string, not null.
            Assert.Equal("00002", provider.Select_TodaySn("1", "20261214"));
            Assert.Equal("", provider.Select_TodaySn("1", "20261215"));
            // Select_ModifySn gives the highest serial of a code, so it drops from 01 to 00 once
            // revision 01 is deleted.
            Assert.Equal("01", provider.Select_ModifySn("1", "2026121400001"));

            provider.Delete("1", "2026121400001", "01");
            Assert.Equal(0, provider.Select("1", "2026121400001", "01").Rows.Count);
            Assert.Equal("00", provider.Select_ModifySn("1", "2026121400001"));
        }

        [Fact]
        public void ReportCountsComeFromFinishedLocalHeaders()
        {
            DBManager db = Database.New(DBManagerType.MSSQL);
            NimsMasterProvider headers = new NimsMasterProvider(db);
            // Three headers on the last day of the range (two at status 2 with types 0 and 2, one
            // at status 1 with type 1) and one status-2 header before the range starts.
            headers.Insert(Header("2026121400001", "00", 2, "20261214", "0"));
            headers.Insert(Header("2026121400002", "00", 2, "20261214", "2"));
            headers.Insert(Header("2026121400003", "00", 1, "20261214", "1"));
            headers.Insert(Header("2026121000001", "00", 2, "20261210", "1"));

            ReportCntProvider provider = new ReportCntProvider(db);
            // Only the two finished headers inside the range are counted, one each in N and M. The
            // status-1 type-1 header is left out, so C sums to 0.
            DataTable rows = provider.ListBP(1, "AAA", "20261211", "20261214");
            DataRow[] counts = rows.Rows.Cast<DataRow>().ToArray();
            Assert.Equal(new[] { "취급일자", "취급일자" }, counts.Select(r => (string)r["DE_CD"]));
            Assert.Equal(1, counts.Sum(r => r["BPT_COUNT_N"].YSToInt32()));
            Assert.Equal(1, counts.Sum(r => r["BPT_COUNT_M"].YSToInt32()));
            Assert.Equal(0, counts.Sum(r => r["BPT_COUNT_C"].YSToInt32()));
            // With 0 as the first argument and a range wide enough to include the earlier header,
            // three rows come back. The earliest DE is that earlier header's day.
            Assert.Equal(3, provider.ListBP(0, "AAA", "20261201", "20261231").Rows.Count);
            Assert.Equal("20261210", provider.ListBP(0, "AAA", "20261201", "20261231").Rows.Cast<DataRow>().Min(r => (string)r["DE"]));
        }
    }
}
