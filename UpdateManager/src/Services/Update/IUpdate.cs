using System.Collections.Generic;
using System.Threading.Tasks;

namespace UpdateManager.Services.Update
{
    /// <summary>
    /// The update service's answers: program versions, their descriptions and installer, and the
    /// firmware packages released per branch.
    /// </summary>
    public interface IUpdate
    {
        Task<string> GetVersion(UpdateBranch branch);

        Task<string> GetVersionDescription(UpdateBranch branch, string version, string language);

        Task<string> GetFileUri(UpdateBranch branch);

        Task<IList<string>> GetFirmwareReleaseDates(UpdateBranch branch);

        Task<string> GetFirmwareReleaseDescription(UpdateBranch branch, string firmwarePackageVersion, string language);

        Task<string> GetFirmwareReleaseFileUri(UpdateBranch branch, string firmwarePackageVersion);
    }
}
