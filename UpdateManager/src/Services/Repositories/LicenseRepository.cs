/*
 * Reads and writes license rows in a Licenses table and answers licensing questions through the
 * database context. A global license applies when the Settings row GlobalLicenseKey holds a key
 * that exists in Licenses, and it short-circuits LicenseExist and IsLicensed. Each member creates
 * its own command, opens the connection if it is closed, and runs one SQL statement. Writes store
 * dates and versions as text, and GetAll parses them back.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.ExtensionMethods;

namespace UpdateManager.Services.Repositories
{
   public class LicenseRepository : ILicenseRepository
   {
      private readonly IDatabaseContext _context;

            /// <summary>
            /// Each read of this property starts a new Task.Run and queries again, so callers
            /// should await one read rather than cache the Task for later checks.
            /// </summary>
            public Task<bool> IsGlobalLicensed
      {
                  get { return Task.Run(async () =>
            {
               using (var command = _context.CreateCommand())
               {
                  if (command.Connection.State == System.Data.ConnectionState.Closed)
                     await command.Connection.OpenAsync();
                  // The join yields a nonzero count only when the global key setting matches an
                  // existing license key.
                  command.CommandText = @"select count(*) from Settings s inner join Licenses l on l.Key = s.Value where s.Key = 'GlobalLicenseKey'";
                  using (var reader = await command.ExecuteReaderAsync())
                  {
                        await reader.ReadAsync();
                        return reader.GetInt32(0) != 0;
                  }
               }
            }); }
      }

            /// <summary>
            /// True if a global license exists or at least one license has no UsedDate, meaning it
            /// is still unused.
            /// </summary>
            public Task<bool> LicenseExist
      {
                  get { return Task.Run(async () =>
            {
               // This awaits the global check before the unused-license query, so a global license
               // returns true without running the second query.
               if (await IsGlobalLicensed)
               {
                  return true;
               }

               using (var command = _context.CreateCommand())
               {
                  if (command.Connection.State == System.Data.ConnectionState.Closed)
                     await command.Connection.OpenAsync();
                  command.CommandText = @"select count(*) from Licenses where UsedDate is null";
                  using (var reader = await command.ExecuteReaderAsync())
                  {
                     await reader.ReadAsync();
                     return reader.GetInt32(0) != 0;
                  }
               }
            }); }
      }

      public LicenseRepository(IDatabaseContext context)
      {
         _context = context;
      }

      /// <summary>
      /// Null values become an empty string rather than SQL NULL, so a null key or firmware name is
      /// stored and compared as ''.
      /// </summary>
      private static void AddParameter(DbCommand command, string name, object value)
      {
         var parameter = command.CreateParameter();
         parameter.ParameterName = name;
         parameter.Value = value ?? string.Empty;
         command.Parameters.Add(parameter);
      }

      public async Task Create(LicenseRecord record)
      {
         using (var command = _context.CreateCommand())
         {
            if (command.Connection.State == System.Data.ConnectionState.Closed)
               await command.Connection.OpenAsync();
            command.CommandText = @"insert into Licenses (Key, UsedDate, FirmwareName, FirmwareVersion) values (@key, @usedDate, @firmwareName, @firmwareVersion)";
            AddParameter(command, "@key", record.Key);
            // DateTime.MinValue marks an unused license and is written as DBNull, so the "UsedDate
            // is null" queries count it as available.
            AddParameter(command, "@usedDate", record.UsedDate == DateTime.MinValue ? (object)DBNull.Value : record.UsedDate.ToString());
            AddParameter(command, "@firmwareName", record.FirmwareName ?? string.Empty);
            // The invariant culture keeps a dot as the decimal separator, so 1.5 is written as
            // "1.5" under any current culture.
            AddParameter(command, "@firmwareVersion", record.FirmwareVersion.ToString(CultureInfo.InvariantCulture));
            await command.ExecuteNonQueryAsync();
         }
      }

      public async Task Update(LicenseRecord record)
      {
         using (var command = _context.CreateCommand())
         {
            if (command.Connection.State == System.Data.ConnectionState.Closed)
               await command.Connection.OpenAsync();
            command.CommandText = @"update Licenses set UsedDate = @usedDate, FirmwareName = @firmwareName, FirmwareVersion = @firmwareVersion where Key = @key";
            // Unlike Create, this always writes UsedDate as text, including DateTime.MinValue.
            AddParameter(command, "@usedDate", record.UsedDate.ToString());
            AddParameter(command, "@firmwareName", record.FirmwareName);
            AddParameter(command, "@firmwareVersion", record.FirmwareVersion.ToString(CultureInfo.InvariantCulture));
            // The key only selects the row, so keys themselves are never changed here.
            AddParameter(command, "@key", record.Key);
            await command.ExecuteNonQueryAsync();
         }
      }

      public async Task<IEnumerable<LicenseRecord>> GetAll()
      {
         var records = new List<LicenseRecord>();

         using (var command = _context.CreateCommand())
         {
            if (command.Connection.State == System.Data.ConnectionState.Closed)
               await command.Connection.OpenAsync();
            // The reader below reads columns by position, so it relies on the order Key, UsedDate,
            // FirmwareName, FirmwareVersion.
            command.CommandText = @"select * from Licenses";
            using (var reader = await command.ExecuteReaderAsync())
            {
               while (await reader.ReadAsync())
               {
                  DateTime usedDate;
                  // A null or unparsable UsedDate becomes DateTime.MinValue, which is the same
                  // marker Create maps back to NULL.
                  if (!DateTime.TryParse(reader.GetValue(1).As<string>(), out usedDate))
                     usedDate = DateTime.MinValue;

                  records.Add(new LicenseRecord
                  {
                     Key = reader.GetString(0),
                     UsedDate = usedDate,
                     FirmwareName = reader.GetValue(2).As<string>(),
                     FirmwareVersion = reader.GetDecimal(3),
                  });
               }
            }
         }

         return records.AsEnumerable();
      }

      public async Task<bool> Exist(string key)
      {
         using (var command = _context.CreateCommand())
         {
            if (command.Connection.State == System.Data.ConnectionState.Closed)
               await command.Connection.OpenAsync();
            command.CommandText = @"select count(*) from Licenses where Key = @key";
            AddParameter(command, "@key", key);
            using (var reader = await command.ExecuteReaderAsync())
            {
               await reader.ReadAsync();
               return reader.GetInt32(0) != 0;
            }
         }
      }

      /// <summary>
      /// Licensed if there is a global license, any unused license, or a license used for the same
      /// firmware name at a lower version.
      /// </summary>
      public async Task<bool> IsLicensed(Firmware firmware)
      {

               if (await IsGlobalLicensed)
               {
                  return true;
               }

         using (var command = _context.CreateCommand())
         {
            if (command.Connection.State == System.Data.ConnectionState.Closed)
               await command.Connection.OpenAsync();
            // Both versions are cast to decimal so they compare numerically; for example, a
            // license used at 1.2 matches firmware 1.10 because 1.2 is not below 1.10, so it is
            // not counted, while one at 1.05 is counted.
            command.CommandText = @"select count(*) from Licenses where UsedDate is null or (FirmwareName = @firmwareName and cast(FirmwareVersion as decimal) < cast(@firmwareVersion as decimal))";
            AddParameter(command, "@firmwareName", firmware?.Device);
            // With a null firmware, both parameters fall back to empty strings, so only unused
            // licenses can make the count nonzero.
            AddParameter(command, "@firmwareVersion", firmware?.Version.ToString(CultureInfo.InvariantCulture));
            using (var reader = await command.ExecuteReaderAsync())
            {
               await reader.ReadAsync();
               return reader.GetInt32(0) != 0;
            }
         }
      }
   }
}
