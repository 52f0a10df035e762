/*
 * Asynchronous store of LicenseRecord entries that are created, updated, listed and looked up by
 * key, and that answers license questions globally and per Firmware.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UpdateManager.Data;

namespace UpdateManager.Services.Repositories
{
    public interface ILicenseRepository
    {
        Task<bool> IsGlobalLicensed { get; }

        Task<bool> LicenseExist { get; }

        Task Create(LicenseRecord record);

        Task Update(LicenseRecord record);

        Task<IEnumerable<LicenseRecord>> GetAll();

        Task<bool> Exist(string key);

        Task<bool> IsLicensed(Firmware firmware);
    }
}
