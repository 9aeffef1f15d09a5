/*
 * Packs a prescription string, read from the file named by the first argument or else taken from
 * Sample, into a QR bitmap in the temp folder with BRISARIO.QR_EnCoder, then reads that bitmap
 * back with ZXing and prints what QR2x_AutoInput_Decoder_Core makes of its bytes. It then creates
 * a new database file, runs the TalnoLio.sql script on it, inserts one pharmacist through
 * PharmacistProvider and prints each row that List returns. UseConfiguredFactories is called
 * before the DBManager is built.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using GARLELOR;
using TalnoLio.Data.GalvoNo;
using TalnoLio.Entity.GalvoNo;
using YS.Core;
using ZXing;

namespace Example
{
    /// <summary>
    ///  Example.exe [prescription file]: packs the prescription into a QR image and reads it back,
    ///  then keeps a pharmacist in a new pharmacy database (on the database stand-in) and lists them.
    /// </summary>
    public static class Program
    {
        const string Sample = "0♪♬BASE♪1.0.2♪a2♪a3♪a4♪♬HOSP♪a6♪a7♪a8♪a9♪a10♪a11♪a12♪a13♪a14♪♬CUST♪a16♪a17♪a18♪a19♪a20♪a21♪a22♪♬PRES♪a24♪a25♪a26♪a27♪a28♪a29♪a30♪a31♪a32♪a33♪a34♪a35♪♬DOSE♪d1♪d2♪d3♪d4♪d5♪d6♪d7♪d8♪d9♪d10♪d11♪d12♪d13♪";

        public static void Main(string[] args)
        {
            string prescription = args.Length > 0 ? File.ReadAllText(args[0]).Trim() : Sample;
            string image = Path.Combine(Path.GetTempPath(), "prescription-qr.bmp");

            // Only a result of 0 leads to reading the image back; any other value prints the
            // message in the else branch.
            int result = BRISARIO.QR_EnCoder(prescription, image);
            Console.WriteLine("QR_EnCoder: " + result + " " + image);
            if (result == 0)
            {
                using (Bitmap bitmap = new Bitmap(image))
                {
                    // With ISO-8859-1, each byte in the QR maps to exactly one char, so GetBytes
                    // on the next line gives back the byte values 0 to 255 unchanged.
                    BarcodeReader reader = new BarcodeReader { Options = { CharacterSet = "ISO-8859-1", TryHarder = true } };
                    string text = reader.Decode(bitmap).Text;
                    // The first four characters of the decoded text are dropped, and each
                    // remaining byte is widened to a ushort for the decoder, which reads from
                    // index 0.
                    var payload = Encoding.GetEncoding("ISO-8859-1").GetBytes(text.Substring(4)).Select(b => (ushort)b).ToList();
                    Console.WriteLine("Decoded: " + QR2x_AutoInput_Decoder_Core.QR2x_AutoInput_Decoder_Ushort(payload, 0));
                }
            }
            else
            {
                Console.WriteLine("The QR image was not written (libgdiplus cannot lock a bitmap as Format1bppIndexed).");
            }

            Stubs.SqliteStandInFactory.UseConfiguredFactories();
            // The "N" format gives 32 hex digits with no hyphens, so each run gets a new, empty
            // database file.
            string database = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            DBManager db = new DBManager(DBManagerType.MSSQL, "Data Source=" + database);
            db.Execute(CommandType.Text, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "TalnoLio.sql")), null);

            PharmacistProvider pharmacists = new PharmacistProvider(db);
            pharmacists.Insert(new PharmacistEntity { 약사코드 = "0001", 암호화약사주민번호 = "8001011234567", 약사명 = "김약사", UP_Date = DateTime.Now, DEL_Date = DateTime.Now, 로그인권한 = 1, 마약류아이디 = "N0001" });
            foreach (DataRow row in pharmacists.List().Rows)
            {
                PharmacistEntity pharmacist = pharmacists.GetEntity(row);
                // 로그인권한명 is read from the DataRow that List returned; the other fields come from
                // the entity that GetEntity builds from that row.
                Console.WriteLine("Pharmacist: " + pharmacist.약사코드 + " " + pharmacist.약사명 + " " + row["로그인권한명"] + " " + pharmacist.암호화약사주민번호);
            }
        }
    }
}
