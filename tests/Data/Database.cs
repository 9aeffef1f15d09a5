using System;
using System.Data;
using System.IO;
using YS.Core;

namespace Tests.Data
{
    /// <summary>A fresh database on the stand-in, made from the schema that ships with 002.</summary>
    static class Database
    {
        static Database()
        {
            Stubs.SqliteStandInFactory.UseConfiguredFactories();
        }

        public static DBManager New(DBManagerType pType)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            DBManager db = new DBManager(pType, "Data Source=" + file);
            db.Execute(CommandType.Text, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "TalnoLio.sql")), null);
            return db;
        }
    }
}
