using System;
using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
using System.Threading.Tasks;
using UpdateManager.Services.Logger;
using UpdateManager.UpdateWebservice;
using Newtonsoft.Json;

namespace UpdateManager.Services.Update
{
    public class UpdateServiceWrapper : IUpdate, IDisposable
    {
        private readonly UpdateManagerClientServicePortTypeClient _service;
        private readonly ILogger _logger;

        public UpdateServiceWrapper(ILogger logger)
        {
            // use Tls 1.2 to establish a secure connection
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            _service = new UpdateManagerClientServicePortTypeClient();
            _logger = logger;
        }

        /// <summary>
        /// Returns the latest version of the given update branch
        /// </summary>
        /// <param name="branch">The update branch to get the version for</param>
        /// <returns>The latest version, or an empty string on failure</returns>
        public async Task<string> GetVersion(UpdateBranch branch)
        {
            try
            {
                var result = await _service.getVersionAsync(branch.ToString().ToLower());
                return result.@return;
            }
            catch (Exception e)
            {
                _logger.WriteLine(LogLevel.Error, $"Failed to get current '{branch}' version.", e);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the description of the given version
        /// </summary>
        /// <param name="branch">The update branch to get the description for</param>
        /// <param name="version">The version to get the description for</param>
        /// <param name="language">The language of the description</param>
        /// <returns>The version description, or an empty string on failure</returns>
        public async Task<string> GetVersionDescription(UpdateBranch branch, string version, string language)
        {
            try
            {
                if (version?.Split('.').Length < 3)
                    throw new ArgumentException(nameof(version));

                if (string.IsNullOrEmpty(language))
                    throw new ArgumentException(nameof(language));

                var result = await _service.getVersionDescriptionAsync(branch.ToString().ToLower(), version, language);
                return result.@return;
            }
            catch (Exception e)
            {
                _logger.WriteLine(LogLevel.Error, $"Failed to get version description for package: '{branch}', version: '{version}', language: '{language}'.", e);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the current file uri
        /// </summary>
        public async Task<string> GetFileUri(UpdateBranch branch)
        {
            try
            {
                var result = await _service.getFileUriAsync(branch.ToString().ToLower());
                return result.@return;
            }
            catch (Exception e)
            {
                _logger.WriteLine(LogLevel.Error, $"Failed to get file uri for package '{branch}'.", e);
            }

            return string.Empty;
        }

        public async Task<IList<string>> GetFirmwareReleaseDates(UpdateBranch branch)
        {
            try
            {
                var result = await _service.getFirmwareReleaseDatesAsync(branch.ToString().ToLower());
                if (!string.IsNullOrEmpty(result.@return))
                {
                    return JsonConvert.DeserializeObject<IList<string>>(result.@return);
                }
            }
            catch (Exception e)
            {
                _logger.WriteLine(LogLevel.Error, $"Failed to get current '{branch}' version.", e);
            }

            return new List<string>();
        }



        public async Task<string> GetFirmwareReleaseDescription(UpdateBranch branch, string firmwarePackageVersion, string language)
        {
            try
            {
                var result = await _service.getFirmwareReleaseDescriptionAsync(branch.ToString().ToLower(), firmwarePackageVersion, language);
                if (!string.IsNullOrEmpty(result.@return))
                {
                    return result.@return;
                }
            }
            catch (Exception e)
            {
                _logger.WriteLine(LogLevel.Error, $"Failed to get current '{branch}' version.", e);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the file uri of the given firmware package
        /// </summary>
        public async Task<string> GetFirmwareReleaseFileUri(UpdateBranch branch, string firmwarePackageVersion)
        {
            try
            {
                var result = await _service.getFirmwareReleaseFileUriAsync(branch.ToString().ToLower(), firmwarePackageVersion);
                if (!string.IsNullOrEmpty(result.@return))
                    return result.@return;
            }
            catch (Exception e)
            {
                _logger.WriteLine(LogLevel.Error, $"Failed to get file uri for package '{branch}'.", e);
            }

            return string.Empty;
        }

        #region IDisposable Support

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A faulted channel cannot be closed, only aborted.
                if (_service.State == CommunicationState.Faulted)
                    _service.Abort();
                else
                    _service.Close();
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
