/*
 * Tests the NIMS lookup and upload providers over HTTP against a NimsStandIn server started for
 * each test instance. It serves answers from a JSON file and writes uploads to an instance-owned
 * temp folder. The lookup providers return the answer text. Rows parses it into a DataTable, and
 * each provider's GetEntity maps those rows to entities. The tests check paging and totals, the
 * filters each lookup passes, refusal of an empty key, the error raised when the server is gone,
 * and the result codes of XML uploads.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stubs;
using TalnoLio.Data.GalvoNo;
using Xunit;
using YS.Core;

namespace Tests.Nims
{
    /// <summary>The providers post through ConfigManager.NimsServer (App.config) to the stand-in on 127.0.0.1.</summary>
    public class NimsTests : IDisposable
    {
        /// <summary>
        /// A new unique folder per instance, so uploads from different tests never mix.
        /// </summary>
        readonly string _uploads = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        NimsStandIn _server;

        public NimsTests()
        {
            // The port is fixed, so only one server can listen at a time. xUnit makes a new
            // instance for each test and runs the tests of one class one after another.
            _server = new NimsStandIn("http://127.0.0.1:18089/", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "nims-data.json"), _uploads);
        }

        public void Dispose() { _server.Dispose(); }

        /// <summary>The answer's list as a DataTable, whole numbers as Int32 and the rest as Double or String.</summary>
        static DataTable Rows(string answer, out int total)
        {
            // The answer must hold response.body with TOTAL_COUNT and list; any other shape throws
            // here.
            JObject response = (JObject)JObject.Parse(answer)["response"];
            total = (int)response["body"]["TOTAL_COUNT"];
            DataTable table = new DataTable();
            foreach (JObject item in response["body"]["list"])
            {
                // A column is added the first time a property name is seen, typed from that item's
                // token: integer to Int32, float to Double, anything else to String.
                foreach (JProperty p in item.Properties().Where(p => !table.Columns.Contains(p.Name)))
                    table.Columns.Add(p.Name, p.Value.Type == JTokenType.Integer ? typeof(int) : p.Value.Type == JTokenType.Float ? typeof(double) : typeof(string));
                // Values are placed by position, so each item must list its properties in the
                // order their columns were added. ToObject converts each value to its column's
                // type.
                table.Rows.Add(item.Properties().Select(p => p.Value.ToObject(table.Columns[p.Name].DataType)).ToArray());
            }
            return table;
        }

        static string[] Column(DataTable table, string name) { return table.Rows.Cast<DataRow>().Select(r => r[name].ToString()).ToArray(); }

        [Fact]
        public void PharmaciesAreSearchedByNameAndPaged()
        {
            BsshinfoProvider provider = new BsshinfoProvider();
            // The name filter plus page "1" gives two pharmacies, and TOTAL_COUNT is 2.
            DataTable found = Rows(provider.List(1, "key", "00", "1", "00", "y", "온누리", "", ""), out int total);
            Assert.Equal(new[] { "B0001", "B0002" }, Column(found, "BSSH_CD"));
            Assert.Equal(2, total);
            var pharmacy = provider.GetEntity(found.Rows[0]);
            Assert.Equal("02-100-0001", pharmacy.TEL_NO);
            Assert.Equal("H1", pharmacy.HPTL_NO);

            // With no name filter, page "2" holds only B0003 while TOTAL_COUNT counts all three
            // matches.
            Assert.Equal(new[] { "B0003" }, Column(Rows(provider.List(0, "key", "00", "2", "00", "y", "", "", ""), out total), "BSSH_CD"));
            Assert.Equal(3, total);
        }

        [Fact]
        public void EachLookupReturnsTheRowsItsParametersSelect()
        {
            DataTable offices = Rows(new OfficeinfoProvider().List(1, "key", "1", "2", "서울", "", ""), out _);
            Assert.Equal("서울구청", new OfficeinfoProvider().GetEntity(offices.Rows[1]).OF_NM);
            // The & inside the value must reach the server as part of the parameter, so only O5
            // matches.
            Assert.Equal(new[] { "O5" }, Column(Rows(new OfficeinfoProvider().List(1, "key", "1", "2", "성동&광진", "", ""), out _), "OF_CD"));

            DataTable places = Rows(new PlaceinfoProvider().List(1, "key", "", "1", "B0001", ""), out _);
            Assert.Equal(new[] { 1, 2 }, places.Rows.Cast<DataRow>().Select(r => new PlaceinfoProvider().GetEntity(r).ROW_NUM));

            DataTable products = Rows(new ProductinfoProvider().List(1, "key", "", "1", "", "", "", "졸피뎀"), out _);
            Assert.Equal(new[] { "8800001", "8800002" }, products.Rows.Cast<DataRow>().Select(r => new ProductinfoProvider().GetEntity(r).PRDUCT_CD));
            // PRD_MIN_DISTB_QY arrives as a float token, so it is read as the double 20.0.
            Assert.Equal(20.0, new ProductinfoProvider().GetEntity(products.Rows[1]).PRD_MIN_DISTB_QY);

            DataTable purchases = Rows(new PurchaseinfoProvider().List(1, "key", "", "1", "", "B0001", "", "20261202", "20261203"), out _);
            Assert.Equal(new[] { "20261202", "20261203" }, purchases.Rows.Cast<DataRow>().Select(r => new PurchaseinfoProvider().GetEntity(r).HDR_DE));

            DataTable reports = Rows(new ReportinfoProvider().List(1, "key", "1", "", "R20261202"), out _);
            Assert.Equal("Y", new ReportinfoProvider().GetEntity(reports.Rows.Cast<DataRow>().Single()).RPT_AT);

            DataTable serials = Rows(new SeqinfoProvider().List(1, "key", "", "8800001", "1", "", ""), out _);
            Assert.Equal(new[] { "M1", "M2" }, serials.Rows.Cast<DataRow>().Select(r => new SeqinfoProvider().GetEntity(r).MNF_NO));

            DataTable stock = Rows(new StockinfoProvider().List(1, "key", "", "1", "8800001", ""), out _);
            Assert.Equal(new[] { 1, 3 }, stock.Rows.Cast<DataRow>().Select(r => new StockinfoProvider().GetEntity(r).ROW_NUM));

            DataTable counts = Rows(new ReportCntProvider().ListNims(1, "key", "", "1", "", "", "", "20261212", "20261213"), out _);
            // This ReportCntProvider has no database and asks the server, unlike the ListBP path
            // that reads local headers.
            Assert.Equal(new[] { 2, 3 }, counts.Rows.Cast<DataRow>().Select(r => new ReportCntProvider().GetEntity(r).CPT_COUNT_C));
        }

        [Fact]
        public void AnEmptyKeyIsRefusedAndASilentServerReachesTheCaller()
        {
            // An empty key is answered with RESULT_CODE "-1" in the response body, not with an
            // exception.
            JObject refused = JObject.Parse(new SeqinfoProvider().List(1, "", "", "8800001", "1", "", ""));
            Assert.Equal("-1", (string)refused["response"]["header"]["RESULT_CODE"]);

            // With the server disposed nothing listens on the port. The provider's failure reaches
            // the caller as an ExceptionManager naming the provider.
            _server.Dispose();
            ExceptionManager ex = Assert.Throws<ExceptionManager>(() => new ReportinfoProvider().List(1, "key", "1", "", ""));
            Assert.Contains("ReportinfoProvider", ex.Message);
        }

        [Fact]
        public void ReportFilesAreUploadedOnlyWhenXml()
        {
            // The report is written beside the uploads folder, so the saved upload is a separate
            // file with the same name.
            string report = Path.Combine(_uploads, "..", Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(report, "<?xml version=\"1.0\"?><report><id>1</id><name>보고</name></report>");
            JObject answer = JObject.Parse(new UploadXmlProvider().Upload(1, "key", report));
            Assert.Equal("0", (string)answer["code"]);
            // Code "0" means the upload was saved, and the saved copy matches the source byte for
            // byte.
            Assert.Equal(File.ReadAllText(report), File.ReadAllText(Path.Combine(_uploads, Path.GetFileName(report))));

            // An empty key gives "-1". Badly formed XML with a key gives "-3".
            Assert.Equal("-1", (string)JObject.Parse(new UploadXmlProvider().Upload(0, "", report))["code"]);
            File.WriteAllText(report, "<report><id>1</report>");
            Assert.Equal("-3", (string)JObject.Parse(new UploadXmlProvider().Upload(0, "key", report))["code"]);
        }
    }
}
