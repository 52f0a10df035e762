/*
 * Makes a throwaway SQLite file for each test by copying the seed database from the resources,
 * applies migrations 2 to 5 in order unless told not to, and then opens a context on it. Dispose
 * closes the connection and deletes the file.
 */
using System;
using System.IO;
using UpdateManager.Data;
using UpdateManager.Migrations;

namespace UpdateManager.Tests
{
    /// <summary>A temp copy of the shipped seed database, migrated as App does.</summary>
    internal sealed class TempDatabase : IDisposable
    {
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName() + ".db");

        public SqliteDataContext Context { get; }

        public TempDatabase(bool migrate = true)
        {
            File.WriteAllBytes(Path, Properties.Resources.data);
            if (migrate)
                foreach (var migration in Migrations(Path))
                    migration.Migrate();
            Context = new SqliteDataContext(Path);
        }

        /// <summary>
        /// Static so the same ordered list can be built for any path.
        /// </summary>
        public static MigrationBase[] Migrations(string path)
        {
            return new MigrationBase[] { new Migration2(path), new Migration3(path), new Migration4(path), new Migration5(path) };
        }

        public void Dispose()
        {
            Context.Connection.Dispose();
            // Clears pooled connections so none keeps the file open when it is deleted.
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            File.Delete(Path);
        }
    }
}
