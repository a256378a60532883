// Stand-in for SQL Server, which these machines lack: an ADO.NET provider factory that hands every
// command on to SQLite (Microsoft.Data.Sqlite), rewriting only the T-SQL forms that dalveNo's SQL uses.
// Not part of the library; the example and the tests register it under a provider name.
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public class SqlServerStandInFactory : DbProviderFactory
    {
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();

        public override DbConnection CreateConnection()
        {
            return new SqliteConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new SqlServerStandInCommand();
        }

        public override DbParameter CreateParameter()
        {
            return new SqliteParameter();
        }
    }

    public class SqlServerStandInCommand : SqliteCommand
    {
        public override string CommandText
        {
            get { return base.CommandText; }
            set { base.CommandText = ToSqlite(value); }
        }

        private static string ToSqlite(string pSQL)
        {
            string strSQL = pSQL.Replace("[dbo].", "");
            strSQL = Regex.Replace(strSQL, @"SELECT\s+TOP\s+100\s+PERCENT\b", "SELECT", RegexOptions.IgnoreCase);
            strSQL = Regex.Replace(strSQL, @"DELETE\s+(\w+)\s+FROM\s+(\S+)\s+\1\b", "DELETE FROM $2 AS $1", RegexOptions.IgnoreCase);
            return Regex.Replace(strSQL, @"UPDATE\s+(\w+)\s+SET\b(.*?)\bFROM\s+(\S+)\s+\1\s+WHERE\b", "UPDATE $3 AS $1 SET$2 WHERE",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
