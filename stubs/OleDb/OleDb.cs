// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0), which Mono does not have: the
// System.Data.OleDb members the program calls, handing on to Mono.Data.Sqlite over the system
// SQLite. The program's SQL is sent as written; Jet SQL that SQLite lacks is translated here.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection
    {
        internal SqliteConnection Inner;

        public OleDbConnection() { }

        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public string ConnectionString { get; set; }

        public void Open()
        {
            // Here an already open connection is left as it is. The real OleDbConnection throws
            // InvalidOperationException when opened twice.
            if (Inner != null) return;
            // Only Data Source counts; Provider and Mode are Jet's. Backslashes are mapped.
            string file = null;
            foreach (string part in ConnectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    file = part.Substring(eq + 1).Trim().Replace('\\', '/');
            }
            if (file == null || !IO.File.Exists(file))
                throw new OleDbException("Could not find file '" + file + "'.");
            Inner = new SqliteConnection("Data Source=" + file + ";Version=3;Default Timeout=30");
            Inner.Open();
        }

        public void Close()
        {
            if (Inner == null) return;
            Inner.Dispose();
            Inner = null;
        }
    }

    public sealed class OleDbException : DbException
    {
        public OleDbException(string message) : base(message) { }
    }

    public sealed class OleDbParameter
    {
        public string ParameterName;
        public object Value;
    }

    public sealed class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter p = new OleDbParameter { ParameterName = parameterName, Value = value };
            Add(p);
            return p;
        }
    }

    public sealed class OleDbCommand
    {
        public OleDbCommand() { Parameters = new OleDbParameterCollection(); }

        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        public OleDbParameterCollection Parameters { get; private set; }

        internal SqliteCommand Prepare()
        {
            if (Connection == null || Connection.Inner == null)
                throw new InvalidOperationException("The connection is not open.");
            SqliteCommand cmd = Connection.Inner.CreateCommand();
            cmd.CommandText = JetSql.Translate(CommandText);
            // OLE DB binds by position: each placeholder takes the next parameter.
            foreach (OleDbParameter p in Parameters)
                cmd.Parameters.Add(new SqliteParameter { Value = p.Value ?? DBNull.Value });
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Prepare()) return cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = Prepare()) return cmd.ExecuteScalar();
        }

        public OleDbDataReader ExecuteReader()
        {
            SqliteCommand cmd = Prepare();
            return new OleDbDataReader(cmd.ExecuteReader());
        }
    }

    public sealed class OleDbDataReader
    {
        readonly SqliteDataReader inner;

        internal OleDbDataReader(SqliteDataReader inner) { this.inner = inner; }

        public bool Read() { return inner.Read(); }

        public object this[string name] { get { return inner[name]; } }

        public void Close() { inner.Close(); }
    }

    public sealed class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; set; }

        /// <summary>As Jet's: a closed connection is opened for the fill and closed again.</summary>
        public int Fill(DataTable table)
        {
            OleDbConnection connection = SelectCommand.Connection;
            bool wasClosed = connection.Inner == null;
            if (wasClosed) connection.Open();
            try
            {
                using (SqliteCommand cmd = SelectCommand.Prepare())
                using (SqliteDataAdapter adapter = new SqliteDataAdapter(cmd))
                    return adapter.Fill(table);
            }
            finally
            {
                if (wasClosed) connection.Close();
            }
        }
    }

    /// <summary>Rewrites the Jet SQL the program sends into SQLite's dialect.</summary>
    internal static class JetSql
    {
        public static string Translate(string sql)
        {
            // String literals stay as they are; only the text between them is rewritten.
            string[] parts = sql.Split('\'');
            for (int i = 0; i < parts.Length; i += 2)
                parts[i] = TranslateCode(parts[i]);
            string result = string.Join("'", parts);
            return AliasSubqueries(MoveTop(result));
        }

        static string TranslateCode(string s)
        {
            s = Regex.Replace(s, @"#([^#]+)#", m => "'" + JetDate(m.Groups[1].Value) + "'");
            s = Regex.Replace(s, @"\bDELETE\s+\*\s+FROM\b", "DELETE FROM", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\bYes\b", "1", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\bNo\b", "0", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\bNow\s*\(\s*\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\bDateSerial\s*\(([^()]*)\)\s*\+\s*TimeSerial\s*\(([^()]*)\)",
                m => "printf('%04d-%02d-%02d %02d:%02d:%02d'," + m.Groups[1].Value + "," + m.Groups[2].Value + ")",
                RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\b(Year|Month|Day)\s*\(([^()]*)\)", m => "CAST(strftime('%"
                + (m.Groups[1].Value.ToLower() == "year" ? "Y" : m.Groups[1].Value.ToLower() == "month" ? "m" : "d")
                + "'," + m.Groups[2].Value + ") AS INTEGER)", RegexOptions.IgnoreCase);
            // CAST truncates toward zero while Jet's Int rounds down, so negative values differ:
            // Int(-2.5) is -3, but the CAST gives -2.
            s = Regex.Replace(s, @"\bInt\s*\(([^()]*)\)", "CAST($1 AS INTEGER)", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"@\w+", "?");
            // SQLite takes no qualified column in UPDATE: drop the target table's qualifier.
            Match update = Regex.Match(s, @"^\s*UPDATE\s+\[?(\w+)\]?", RegexOptions.IgnoreCase);
            if (update.Success)
                s = Regex.Replace(s, @"\b" + update.Groups[1].Value + @"\.(?=[\w\[])", "", RegexOptions.IgnoreCase);
            return s;
        }

        /// <summary>A Jet date literal such as 5-MAR-2006 or 13-Dec-2026 10:00:00, as SQLite text.</summary>
        static string JetDate(string text)
        {
            return DateTime.ParseExact(text.Trim(), new[] { "d-MMM-yyyy", "d-MMM-yyyy HH:mm:ss" },
                CultureInfo.InvariantCulture, DateTimeStyles.None).ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>SELECT TOP n ... becomes SELECT ... LIMIT n.</summary>
        static string MoveTop(string s)
        {
            Match m = Regex.Match(s, @"^\s*SELECT\s+TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
            if (!m.Success) return s;
            // LIMIT n returns exactly n rows. Jet's TOP n with ORDER BY also returns any rows tied
            // with the last one.
            return "SELECT " + s.Substring(m.Length).TrimEnd().TrimEnd(';') + " LIMIT " + m.Groups[1].Value;
        }

        /// <summary>
        /// Jet reads a FROM-subquery without alias by its inner table's name; SQLite needs the
        /// alias written.
        /// </summary>
        static string AliasSubqueries(string s)
        {
            List<KeyValuePair<int, string>> aliases = new List<KeyValuePair<int, string>>();
            foreach (Match m in Regex.Matches(s, @"\bFROM\s*\(", RegexOptions.IgnoreCase))
            {
                int depth = 0, end = -1;
                for (int i = m.Index + m.Length - 1; i < s.Length && end < 0; i++)
                {
                    if (s[i] == '(') depth++;
                    else if (s[i] == ')' && --depth == 0) end = i;
                }
                string after = s.Substring(end + 1);
                if (Regex.IsMatch(after, @"^\s*\[?\w") && !Regex.IsMatch(after, @"^\s*(WHERE|GROUP|ORDER|LIMIT|HAVING)\b", RegexOptions.IgnoreCase))
                    continue;
                Match table = Regex.Match(s.Substring(m.Index + m.Length, end - m.Index - m.Length), @"\bFROM\s+\[?(\w+)\]?", RegexOptions.IgnoreCase);
                if (table.Success)
                    aliases.Add(new KeyValuePair<int, string>(end + 1, " AS " + table.Groups[1].Value));
            }
            aliases.Sort((a, b) => b.Key.CompareTo(a.Key));
            foreach (KeyValuePair<int, string> a in aliases)
                s = s.Insert(a.Key, a.Value);
            return s;
        }
    }
}
