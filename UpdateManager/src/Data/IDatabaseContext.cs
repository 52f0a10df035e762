using System.Data.Common;

namespace UpdateManager.Data
{
    /// <summary>
    /// Hands out commands on the program's database connection.
    /// </summary>
    public interface IDatabaseContext
    {
        DbCommand CreateCommand();
    }
}
