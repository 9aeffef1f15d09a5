/*
 * Tests the read-only product providers on tables filled with raw SQL. BPStockProvider gives the
 * current stock, BPUseProductProvider gives the drug list (run on the OleDb branch), and
 * WebProductProvider finds web products by code or by part of a name.
 */
using System.Data;
using System.Linq;
using TalnoLio.Data.GalvoNo;
using TalnoLio.Entity.GalvoNo;
using Xunit;
using YS.Core;

namespace Tests.Data
{
    public class ProductTests
    {
        [Fact]
        public void StockIsTheLatestDatesAndDrugListIsNarcoticsOnly()
        {
            DBManager db = Database.New(DBManagerType.MSSQL);
            // P1 has two history rows. Select returns one row whose stock is 7.5, the value from
            // the later day, not 10.
            db.Execute(CommandType.Text, "INSERT INTO [재고변경이력] VALUES ('P1', '20261201', 10), ('P1', '20261210', 7.5), ('P2', '20261211', 3)", null);
            BPStockProvider stock = new BPStockProvider(db);
            Assert.Equal(7.5, stock.GetEntity(stock.Select("P1").Rows.Cast<DataRow>().Single()).현재고);
            // An unknown product code gives an empty table, not an error.
            Assert.Equal(0, stock.Select("P9").Rows.Count);

            // The drug list takes no parameters, so it runs on the Access branch too.
            DBManager access = Database.New(DBManagerType.OleDb);
            // The drug list keeps only P1, the row whose last column is 1.
            access.Execute(CommandType.Text, "INSERT INTO [사용약품] VALUES ('P1', '8800001', '졸피뎀정', 1), ('P2', '8800002', '타이레놀정', 0)", null);
            BPUseProductProvider drugs = new BPUseProductProvider(access);
            BPUseProductEntity drug = drugs.GetEntity(drugs.Select().Rows.Cast<DataRow>().Single());
            Assert.Equal(new[] { "P1", "8800001", "졸피뎀정" }, new[] { drug.상품코드, drug.표준코드, drug.상품명 });
        }

        [Fact]
        public void WebProductsAreFoundThroughTheStoredProcedures()
        {
            DBManager db = Database.New(DBManagerType.MSSQL);
            // Values are positional in the table's column order; A1's fifth value, 30, becomes
            // TotCn.
            db.Execute(CommandType.Text, "INSERT INTO [WebProduct] VALUES ('A1', '졸피뎀정10mg', '한국제약', '8800001', 30, 'M1', 'N1', 'R1'), ('A2', '타이레놀정', '다른제약', '8800002', 10, 'M2', 'N2', 'R2')", null);
            WebProductProvider provider = new WebProductProvider(db);

            WebProductEntity product = provider.GetEntity(provider.Select("A1").Rows.Cast<DataRow>().Single());
            Assert.Equal(new[] { "졸피뎀정10mg", "한국제약", "8800001" }, new[] { product.PdtNm, product.PharmCmpNm, product.StdCd });
            Assert.Equal(30, product.TotCn);
            // Search matches part of the product name, so "레놀" finds only A2.
            Assert.Equal(new[] { "A2" }, provider.Search("레놀").Rows.Cast<DataRow>().Select(r => (string)r["PdtCd"]));
            Assert.Equal(0, provider.Select("A9").Rows.Count);
        }
    }
}
