// Stand-in for the Jet engine (Microsoft Access) behind System.Data.OleDb, which Mono does not have.
// These are only the OleDb classes and members the site calls; each hands its work on to SQLite
// through Mono.Data.Sqlite, after turning the Jet SQL the site sends (select top N, Now(), DATEDIFF)
// into SQLite's. Compiled into the site's assembly, they take the place of System.Data's OleDb types.
using System.Text.RegularExpressions;
using System.Web;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal readonly SqliteConnection inner;
        internal readonly System.Collections.Generic.List<SqliteDataReader> readers = new System.Collections.Generic.List<SqliteDataReader>();

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(JetNow));
            SqliteFunction.RegisterFunction(typeof(JetDateDiff));
            SqliteFunction.RegisterFunction(typeof(JetDateOrder));
        }

        // "Provider=…;Data Source=|DataDirectory|shop.db": the provider is dropped, the file is a SQLite one.
        public OleDbConnection(string connectionString)
        {
            string file = Regex.Match(connectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value;
            file = file.Replace("|DataDirectory|", HttpRuntime.AppDomainAppPath + "App_Data/");
            inner = new SqliteConnection("Data Source=" + file + ";Version=3;");
        }

        public ConnectionState State { get { return inner.State; } }

        public void Open()
        {
            inner.Open();
            using (SqliteCommand c = new SqliteCommand("PRAGMA busy_timeout = 10000", inner))
            {
                c.ExecuteNonQuery();
            }
        }

        // As with Jet, closing the connection ends the readers still open on it (SQLite would keep their
        // connection's writes uncommitted, and so locked, for as long as a reader is left unfinished).
        public void Close()
        {
            foreach (SqliteDataReader r in readers)
            {
                r.Dispose();
            }
            readers.Clear();
            inner.Close();
        }
    }

    public class OleDbCommand
    {
        internal readonly SqliteCommand inner;
        private readonly OleDbConnection connection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            this.connection = connection;
            inner = new SqliteCommand(ToSqlite(cmdText), connection.inner);
        }

        // Jet's "select top N …" is SQLite's "select … limit N". Jet orders its Date/Time columns as dates:
        // the closing "order by column [asc|desc]" goes through JetDateOrder, as SQLite keeps the dates as text.
        internal static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"^(\s*select\s.*\sorder\s+by\s+)(\[?\w+\]?)(\s+(asc|desc))?\s*$", "$1JetDateOrder($2)$3", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (top.Success)
            {
                sql = "select " + top.Groups[2].Value + " limit " + top.Groups[1].Value;
            }
            return sql;
        }

        public OleDbDataReader ExecuteReader()
        {
            SqliteDataReader r = inner.ExecuteReader();
            connection.readers.Add(r);
            return new OleDbDataReader(r);
        }

        public int ExecuteNonQuery() { return inner.ExecuteNonQuery(); }

        public object ExecuteScalar() { return inner.ExecuteScalar(); }
    }

    public class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader inner;

        internal OleDbDataReader(SqliteDataReader reader) { inner = reader; }

        public bool Read() { return inner.Read(); }

        public object this[string name] { get { return inner[name]; } }

        public object this[int i] { get { return inner[i]; } }

        public void Close() { inner.Close(); }

        public void Dispose() { inner.Dispose(); }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand selectCommand) { command = selectCommand; }

        public int Fill(DataSet dataSet) { return new SqliteDataAdapter(command.inner).Fill(dataSet); }
    }

    // Jet's Now(): the time as the site prints its dates.
    [SqliteFunction(Name = "Now", Arguments = 0, FuncType = FunctionType.Scalar)]
    internal class JetNow : SqliteFunction
    {
        public override object Invoke(object[] args) { return DateTime.Now.ToString(); }
    }

    // The order of a value as Jet's: a date in the site's text ("2026-12-9 10:00:00") as a date, anything else as it is.
    [SqliteFunction(Name = "JetDateOrder", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class JetDateOrder : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            string s = args[0] as string;
            if (s == null || !Regex.IsMatch(s, @"^\d{4}-\d{1,2}-\d{1,2}( \d{1,2}:\d{1,2}:\d{1,2})?$"))
            {
                return args[0];
            }
            return DateTime.Parse(s, Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    // Jet's DATEDIFF('h', start, end): how many hour boundaries lie between the two dates (the code asks only for hours).
    [SqliteFunction(Name = "DATEDIFF", Arguments = 3, FuncType = FunctionType.Scalar)]
    internal class JetDateDiff : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[1] is DBNull || args[2] is DBNull)
            {
                return DBNull.Value;
            }
            return (long)(Trim(Convert.ToDateTime(args[2])) - Trim(Convert.ToDateTime(args[1]))).TotalHours;
        }

        private static DateTime Trim(DateTime d) { return new DateTime(d.Ticks - d.Ticks % TimeSpan.TicksPerHour); }
    }
}
