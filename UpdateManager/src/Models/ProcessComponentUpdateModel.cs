using System;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Services.Devices;
using UpdateManager.Services.Repositories;

namespace UpdateManager.Models
{
    /// <summary>
    /// Updates the chosen device's next board that still needs it with the chosen firmware, over
    /// the adapters its constraints ask for. Once every board of a device that needs a licence is
    /// updated, the licence the firmware used is marked used.
    /// </summary>
    public class ProcessComponentUpdateModel
    {
        private readonly ILicenseRepository _licenseRepository;

        public ProcessComponentUpdateModel(ILicenseRepository licenseRepository)
        {
            _licenseRepository = licenseRepository;
        }

        public IDevice<IDeviceComponent> Device => ServiceLocator.Current.GetInstance<IDevice<IDeviceComponent>>();

        /// <summary>
        /// The outcome of the last board's update.
        /// </summary>
        public UpdateResultStatus CurrentStatus { get; private set; }

        public async Task<UpdateResult> Update(IProgress<UpdateState> progress)
        {
            var device = Device;
            var firmware = ServiceLocator.Current.GetInstance<Firmware>();
            var board = device.Boards.FirstOrDefault(x => x.CanUpdate);
            if (board == null)
                return new UpdateResult { Result = CurrentStatus = UpdateResultStatus.Success };

            if (!await new FirmwareDetailModel(_licenseRepository).IsUpdateAllowed(device, firmware))
                return new UpdateResult { Result = CurrentStatus = UpdateResultStatus.Failed };

            var adapters = DataAdapterFactory.CreateAdapter(board.GetType(), device.DataAdapterMetadata);
            var result = await board.UpdateAsync(new UpdateContext(firmware, progress, adapters));
            board.UpdateResult = CurrentStatus = result.Result;

            if (result.Result == UpdateResultStatus.Success && FirmwareDetailModel.NeedsLicense(device) && device.Boards.All(x => !x.CanUpdate))
                await MarkLicenseUsed(firmware);

            return result;
        }

        /// <summary>
        /// Marks the licence that IsLicensed found for the firmware: one used for the same device
        /// at a lower version, else an unused one. A global licence is never used up.
        /// </summary>
        private async Task MarkLicenseUsed(Firmware firmware)
        {
            if (await _licenseRepository.IsGlobalLicensed)
                return;

            var records = (await _licenseRepository.GetAll()).ToList();
            var record = records.FirstOrDefault(x => x.FirmwareName == firmware.Device && x.FirmwareVersion < firmware.Version && x.UsedDate != DateTime.MinValue)
                         ?? records.FirstOrDefault(x => x.UsedDate == DateTime.MinValue);
            if (record == null)
                return;

            record.UsedDate = DateTime.Now;
            record.FirmwareName = firmware.Device;
            record.FirmwareVersion = firmware.Version;
            await _licenseRepository.Update(record);
        }
    }
}
