// Stand-in for SQL Server: EF6's own SqlProviderServices writes the T-SQL for each command,
// which is rewritten where SQLite differs and run on an SQLite file through Mono.Data.Sqlite.
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.SqlServer;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace WatchStoreMvcProject.Stubs
{
    public class SqlServerStandIn : DbProviderServices
    {
        public static readonly SqlServerStandIn Instance = new SqlServerStandIn();

        /// <summary>
        /// Gives the token 2008 for any connection without opening it, whereas EF6's
        /// SqlProviderServices reads the version from the server it connects to.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlProviderServices.Instance.GetProviderManifest(manifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            DbCommand sql = SqlProviderServices.Instance.CreateCommandDefinition(providerManifest, commandTree).CreateCommand();
            SqliteCommand command = new SqliteCommand(ToSqlite(sql.CommandText));
            // Only each parameter's name and value are carried over.
            foreach (DbParameter p in sql.Parameters)
            {
                command.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value));
            }
            return CreateCommandDefinition(command);
        }

        private static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"^SELECT TOP \((\w+)\)(.*)$", "SELECT$2 LIMIT $1", RegexOptions.Singleline);
            sql = Regex.Replace(sql, @"^INSERT \[", "INSERT INTO [");
            sql = Regex.Replace(sql, @"^DELETE \[", "DELETE FROM [");
            if (sql.StartsWith("INSERT"))
            {
                sql = sql.Replace("\nSELECT", ";\nSELECT").Replace("@@ROWCOUNT", "changes()").Replace("scope_identity()", "last_insert_rowid()");
            }
            return sql.Replace("N'", "'");
        }
    }
}
