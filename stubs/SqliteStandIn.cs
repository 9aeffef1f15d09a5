// STAND-IN: SQL Server and Access do not run here. This ADO.NET provider factory runs the data
// providers' SQL on SQLite (Mono.Data.Sqlite) instead. It is registered in App.config under the
// invariant names "System.Data.SqlClient" and "System.Data.OleDb".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Configuration;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Stubs
{
    /// <summary>Factory: the connection is SQLite's own, the command is the stand-in below.</summary>
    public sealed class SqliteStandInFactory : DbProviderFactory
    {
        public static readonly SqliteStandInFactory Instance = new SqliteStandInFactory();

        static SqliteStandInFactory()
        {
            SqliteFunction.RegisterFunction(typeof(ConcatFunction));
        }

        /// <summary>
        /// Mono puts its own SqlClient and OleDb factories ahead of the application's config and
        /// passes over the config's &lt;remove&gt;; this puts the config's registrations into effect.
        /// </summary>
        public static void UseConfiguredFactories()
        {
            DataSet config = (DataSet)ConfigurationManager.GetSection("system.data");
            DataTable table = (DataTable)typeof(DbProviderFactories).GetMethod("GetProviderTable", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            table.Columns["AssemblyQualifiedName"].ReadOnly = false;
            foreach (DataRow row in config.Tables["DbProviderFactories"].Rows)
                foreach (DataRow target in table.Select("InvariantName = '" + row["InvariantName"] + "'"))
                    target["AssemblyQualifiedName"] = row["AssemblyQualifiedName"];
        }

        public override DbConnection CreateConnection() { return new SqliteConnection(); }
        public override DbCommand CreateCommand() { return new SqliteStandInCommand(); }
    }

    /// <summary>SQL Server's CONCAT, which Debian's SQLite lacks.</summary>
    [SqliteFunction(Name = "CONCAT", Arguments = -1, FuncType = FunctionType.Scalar)]
    public class ConcatFunction : SqliteFunction
    {
        public override object Invoke(object[] args) { return string.Concat(args.Select(a => a is DBNull ? "" : Convert.ToString(a))); }
    }

    /// <summary>
    /// Takes the providers' own SqlParameter/OleDbParameter objects. Text is run with the
    /// parameters bound by position, in the order each distinct placeholder first appears (Jet's
    /// rule). A script is split at GO lines; CREATE PROCEDURE is kept in the table __procedure and
    /// run, with its parameters bound by name, for CommandType.StoredProcedure.
    /// </summary>
    public class SqliteStandInCommand : DbCommand
    {
        private readonly ParameterList _parameters = new ParameterList();

        public override string CommandText { get; set; }
        /// <summary>
        /// The timeout is stored but never passed on to the SQLite command, so no command here
        /// times out, unlike SqlCommand, which applies its timeout (30 seconds by default).
        /// </summary>
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }
        protected override DbTransaction DbTransaction { get; set; }
        /// <summary>
        /// SqlCommand.Cancel tries to stop a running command and Prepare asks the server to prepare
        /// it; here both do nothing.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        /// <summary>
        /// New parameters are SqliteParameter objects, whereas SqlCommand.CreateParameter gives a
        /// SqlParameter.
        /// </summary>
        protected override DbParameter CreateDbParameter() { return new SqliteParameter(); }

        public override int ExecuteNonQuery()
        {
            int count = 0;
            // GO is a batch separator used by SQL Server tools and is not T-SQL, so SqlCommand
            // rejects script text that contains GO lines; here the text is split at those lines
            // and each batch runs on its own.
            foreach (string batch in Regex.Split(CommandText, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                Match procedure = Regex.Match(batch, @"^\s*CREATE\s+PROCEDURE\s+\[?(\w+)\]?.*?\bAS\b(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                if (procedure.Success)
                {
                    Inner("CREATE TABLE IF NOT EXISTS __procedure (name TEXT PRIMARY KEY, body TEXT)").ExecuteNonQuery();
                    SqliteCommand keep = Inner("INSERT OR REPLACE INTO __procedure VALUES (@name, @body)");
                    keep.Parameters.AddWithValue("@name", procedure.Groups[1].Value);
                    keep.Parameters.AddWithValue("@body", procedure.Groups[2].Value);
                    keep.ExecuteNonQuery();
                }
                else if (batch.Trim().Length > 0)
                {
                    count += Prepared(batch).ExecuteNonQuery();
                }
            }
            return count;
        }

        public override object ExecuteScalar() { return Prepared(CommandText).ExecuteScalar(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Prepared(CommandText).ExecuteReader(behavior); }

        private SqliteCommand Inner(string sql)
        {
            return new SqliteCommand(sql, (SqliteConnection)DbConnection);
        }

        private SqliteCommand Prepared(string sql)
        {
            if (CommandType == CommandType.StoredProcedure)
            {
                SqliteCommand find = Inner("SELECT body FROM __procedure WHERE name = @name");
                find.Parameters.AddWithValue("@name", sql.Trim());
                object body = find.ExecuteScalar();
                if (body == null) throw new InvalidOperationException("Could not find stored procedure '" + sql + "'.");
                SqliteCommand call = Inner(Dialect((string)body));
                foreach (DbParameter p in _parameters) call.Parameters.AddWithValue(p.ParameterName.Trim(), Value(p));
                return call;
            }

            List<string> names = new List<string>();
            string text = Regex.Replace(Dialect(sql), @"@(\w+)", m =>
            {
                if (!names.Contains(m.Value)) names.Add(m.Value);
                return "@p" + names.IndexOf(m.Value);
            });
            SqliteCommand command = Inner(text);
            for (int i = 0; i < names.Count && i < _parameters.Count; i++) command.Parameters.AddWithValue("@p" + i, Value(_parameters[i]));
            return command;
        }

        private static object Value(DbParameter p)
        {
            return p.Value == null || p.Value is DBNull ? null : p.Value;
        }

        /// <summary>LEFT(x, n) and RIGHT(x, n) become SUBSTR: SQLite cannot parse LEFT(.</summary>
        private static string Dialect(string sql)
        {
            Match m = Regex.Match(sql, @"\b(LEFT|RIGHT)\s*\(", RegexOptions.IgnoreCase);
            if (!m.Success) return sql;

            int open = m.Index + m.Length, depth = 1, comma = -1, i = open;
            for (; depth > 0; i++)
            {
                if (sql[i] == '(') depth++;
                else if (sql[i] == ')') depth--;
                else if (sql[i] == ',' && depth == 1) comma = i;
            }
            string value = sql.Substring(open, comma - open);
            string length = sql.Substring(comma + 1, i - 2 - comma).Trim();
            string call = m.Groups[1].Value.ToUpperInvariant() == "LEFT"
                ? "SUBSTR(" + value + ", 1, " + length + ")"
                : "SUBSTR(" + value + ", -(" + length + "))";
            return Dialect(sql.Substring(0, m.Index) + call + sql.Substring(i));
        }

        /// <summary>Holds any provider's parameters, as the command that SQL Server or Jet would run.</summary>
        private class ParameterList : DbParameterCollection
        {
            private readonly List<DbParameter> _list = new List<DbParameter>();

            public override int Count { get { return _list.Count; } }
            public override object SyncRoot { get { return _list; } }
            public override int Add(object value) { _list.Add((DbParameter)value); return _list.Count - 1; }
            public override void AddRange(Array values) { foreach (object v in values) Add(v); }
            public override void Clear() { _list.Clear(); }
            public override bool Contains(object value) { return _list.Contains((DbParameter)value); }
            public override bool Contains(string value) { return IndexOf(value) >= 0; }
            public override void CopyTo(Array array, int index) { ((ICollection)_list).CopyTo(array, index); }
            public override IEnumerator GetEnumerator() { return _list.GetEnumerator(); }
            public override int IndexOf(object value) { return _list.IndexOf((DbParameter)value); }
            public override int IndexOf(string name) { return _list.FindIndex(p => p.ParameterName.Trim() == name.Trim()); }
            public override void Insert(int index, object value) { _list.Insert(index, (DbParameter)value); }
            public override void Remove(object value) { _list.Remove((DbParameter)value); }
            public override void RemoveAt(int index) { _list.RemoveAt(index); }
            public override void RemoveAt(string name) { _list.RemoveAt(IndexOf(name)); }
            protected override DbParameter GetParameter(int index) { return _list[index]; }
            protected override DbParameter GetParameter(string name) { return _list[IndexOf(name)]; }
            protected override void SetParameter(int index, DbParameter value) { _list[index] = value; }
            protected override void SetParameter(string name, DbParameter value) { _list[IndexOf(name)] = value; }
        }
    }
}
