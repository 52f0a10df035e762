using System;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Text;

using Ionic.Zip;

using UpdateManager.Data;
using UpdateManager.ExtensionMethods;


namespace UpdateManager.Migrations
{
    /// <summary>
    /// Base for database migrations. Subclasses implement Migrate and record progress through
    /// GetDbVersion and SetDbVersion.
    /// </summary>
    public abstract class MigrationBase
    {
        protected IDatabaseContext CurrentContext;

        /// <summary>
        /// Forces the migration adapter to migrate the database.
        /// </summary>
        public abstract void Migrate();

        /// <summary>
        /// Gets the database structure version.
        /// </summary>
        /// <param name="connection">The sqlite connection.</param>
        /// <returns>Returns the database structure version.</returns>
        protected int GetDbVersion(SQLiteConnection connection)
        {
            // The connection is opened only if it is closed, and it is left open afterwards, so
            // the caller keeps ownership of it.
            if (connection.State == ConnectionState.Closed)
                connection.Open();
            
            using (SQLiteCommand command = new SQLiteCommand("select Value from Settings where Key = 'SettingsDbVersion'", connection))
            {
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    int version;
                    // The version is stored as text in the Settings table. A missing row or a
                    // value that is not an integer falls through to 0.
                    if (reader.Read() && int.TryParse(reader.GetValue(0).As<string>(), out version))
                    {
                        return version;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Sets the database structure version after a case is handled.
        /// </summary>
        /// <param name="version">The database version</param>
        /// <param name="connection">The sqlite connection.</param>
        protected void SetDbVersion(int version, SQLiteConnection connection)
        {
            if (connection.State == ConnectionState.Closed)
                connection.Open();

            // This only updates an existing row. If the SettingsDbVersion key is absent, nothing
            // is written and no error is raised.
            using (SQLiteCommand command = new SQLiteCommand($"update Settings set Value = '{version}' where Key = 'SettingsDbVersion'", connection))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Converts the firmware version to decimal.
        /// </summary>
        /// <param name="firmwareVersion">The firmware version.</param>
        public static decimal ConvertFirmwareVersionToDecimal(string firmwareVersion)
        {
            var splittedVersionValue = firmwareVersion.Split('.');
            // Everything after the first dot is joined, so "1.2.3" becomes "1.23" and parses to
            // 1.23, while "1.05" stays 1.05.
            if (splittedVersionValue.Length > 2)
            {
                var stringBuilder = new StringBuilder($"{splittedVersionValue[0]}.");
                for (var i = 1; i < splittedVersionValue.Length; i++)
                {
                    stringBuilder.Append(splittedVersionValue[i]);
                }
                firmwareVersion = stringBuilder.ToString();
            }

            decimal convertedValue;
            if (decimal.TryParse(firmwareVersion, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out convertedValue))
                return convertedValue;
            // -1 marks a version that cannot be parsed. AllowDecimalPoint permits no sign or
            // surrounding whitespace, so " 1.2" also gives -1.
            return -1;
        }
    }
}
