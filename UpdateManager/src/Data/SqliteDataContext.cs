using System.Data.Common;
using System.Data.SQLite;

namespace UpdateManager.Data
{
    /// <summary>
    /// One connection to the SQLite file, opened by the callers when they first need it.
    /// </summary>
    public class SqliteDataContext : IDatabaseContext
    {
        public SQLiteConnection Connection { get; }

        public SqliteDataContext(string path)
        {
            Connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = path }.ToString());
        }

        public DbCommand CreateCommand()
        {
            return Connection.CreateCommand();
        }
    }
}
