/*
 * Settings by string key: read as any type T, written as strings.
 */
using System.Threading.Tasks;

namespace UpdateManager.Services.Repositories
{
    public interface ISettingsRepository
    {
        Task<T> Get<T>(string key);

        Task Update(string key, string value);
    }
}
