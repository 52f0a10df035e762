using System.Collections.Generic;
using System.Data.SQLite;

namespace UpdateManager.Migrations
{
    /// <summary>
    /// A migration that brings a database older than its version up to it by adding settings keys
    /// and running its own step, then records the version.
    /// </summary>
    public abstract class SettingsMigration : MigrationBase
    {
        private readonly string _path;

        protected SettingsMigration(string path)
        {
            _path = path;
        }

        protected abstract int Version { get; }

        /// <summary>
        /// The settings this version adds, with their first value.
        /// </summary>
        protected virtual IDictionary<string, string> AddedSettings => new Dictionary<string, string>();

        protected virtual void Step(SQLiteConnection connection)
        {
        }

        public override void Migrate()
        {
            using (var connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = _path }.ToString()))
            {
                if (GetDbVersion(connection) >= Version)
                    return;

                using (var transaction = connection.BeginTransaction())
                {
                    foreach (var setting in AddedSettings)
                    {
                        using (var command = new SQLiteCommand("insert into Settings (Key, Value) select @key, @value where not exists (select 1 from Settings where Key = @key)", connection))
                        {
                            command.Parameters.AddWithValue("@key", setting.Key);
                            command.Parameters.AddWithValue("@value", setting.Value);
                            command.ExecuteNonQuery();
                        }
                    }

                    Step(connection);
                    SetDbVersion(Version, connection);
                    transaction.Commit();
                }
            }
        }
    }

    /// <summary>Version 2: the update branch and the firmware poll interval in milliseconds.</summary>
    public class Migration2 : SettingsMigration
    {
        public Migration2(string path) : base(path) { }

        protected override int Version => 2;

        protected override IDictionary<string, string> AddedSettings => new Dictionary<string, string>
        {
            { "UpdateBranch", "Release" },
            { "FirmwarePollInterval", "3600000" }
        };
    }

    /// <summary>Version 3: the date of the most recent firmware package downloaded, none yet.</summary>
    public class Migration3 : SettingsMigration
    {
        public Migration3(string path) : base(path) { }

        protected override int Version => 3;

        protected override IDictionary<string, string> AddedSettings => new Dictionary<string, string>
        {
            { "RecentFirmwareDownload", string.Empty }
        };
    }

    /// <summary>Version 4: whether the RS scale instruction is still shown.</summary>
    public class Migration4 : SettingsMigration
    {
        public Migration4(string path) : base(path) { }

        protected override int Version => 4;

        protected override IDictionary<string, string> AddedSettings => new Dictionary<string, string>
        {
            { "UserDidNotSkipInstruction", "True" }
        };
    }

    /// <summary>
    /// Version 5: licence records keep their firmware version as a decimal, so versions written
    /// as "1.2.3" are converted to 1.23.
    /// </summary>
    public class Migration5 : SettingsMigration
    {
        public Migration5(string path) : base(path) { }

        protected override int Version => 5;

        protected override void Step(SQLiteConnection connection)
        {
            var versions = new List<string>();
            using (var command = new SQLiteCommand("select distinct FirmwareVersion from Licenses where FirmwareVersion is not null", connection))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                    versions.Add(reader.GetValue(0).ToString());
            }

            foreach (var version in versions)
            {
                var converted = ConvertFirmwareVersionToDecimal(version);
                using (var command = new SQLiteCommand("update Licenses set FirmwareVersion = @converted where FirmwareVersion = @version", connection))
                {
                    command.Parameters.AddWithValue("@converted", converted < 0 ? 0m : converted);
                    command.Parameters.AddWithValue("@version", version);
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
