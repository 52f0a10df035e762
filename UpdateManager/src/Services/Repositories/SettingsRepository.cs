/*
 * Reads and updates key/value rows in the Settings table, opening the context's connection if it
 * is closed before each command. Get converts the stored value to the requested type.
 */
using System;
using System.Data.Common;
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.ExtensionMethods;
using UpdateManager.Helper;

namespace UpdateManager.Services.Repositories
{
   public class SettingsRepository : ISettingsRepository
   {
      private readonly IDatabaseContext _context;

      public SettingsRepository(IDatabaseContext context)
      {
         _context = context;
      }

      /// <summary>
      /// A null value is sent as an empty string, so Update cannot set a setting to SQL NULL.
      /// </summary>
      private static void AddParameter(DbCommand command, string name, object value)
      {
         var parameter = command.CreateParameter();
         parameter.ParameterName = name;
         parameter.Value = value ?? string.Empty;
         command.Parameters.Add(parameter);
      }

      public async Task<T> Get<T>(string key)
      {
         using (var command = _context.CreateCommand())
         {
            if (command.Connection.State == System.Data.ConnectionState.Closed)
               await command.Connection.OpenAsync();
            command.CommandText = @"select Value from Settings where Key = @key";
            AddParameter(command, "@key", key);
            using (var reader = await command.ExecuteReaderAsync())
            {
               // The first row is read without checking the result, so the key is expected to
               // exist.
               await reader.ReadAsync();
               // Enum types are parsed from the stored string by EnumHelper, and all other types
               // go through the As<T> conversion.
               return typeof(T).IsEnum ? EnumHelper.GetEnumFromString<T>(reader.GetString(0)) : reader.GetValue(0).As<T>();
            }
         }
      }

      public async Task Update(string key, string value)
      {
         using (var command = _context.CreateCommand())
         {
            if (command.Connection.State == System.Data.ConnectionState.Closed)
               await command.Connection.OpenAsync();
            // Only existing keys are changed; an unknown key affects no rows and does not insert
            // one.
            command.CommandText = @"update Settings set Value = @value where Key = @key";
            AddParameter(command, "@value", value);
            AddParameter(command, "@key", key);
            await command.ExecuteNonQueryAsync();
         }
      }
   }
}
