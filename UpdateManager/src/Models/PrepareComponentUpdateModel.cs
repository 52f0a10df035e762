using System.Linq;
using System.Threading.Tasks;
using UpdateManager.Services.Devices;
using UpdateManager.Services.Repositories;

namespace UpdateManager.Models
{
    /// <summary>
    /// The steps that prepare the device's next board for its update, and whether the user still
    /// wants to be shown them.
    /// </summary>
    public class PrepareComponentUpdateModel
    {
        private readonly ISettingsRepository _settingsRepository;

        public PrepareComponentUpdateModel(ISettingsRepository settingsRepository)
        {
            _settingsRepository = settingsRepository;
        }

        /// <summary>
        /// The first board that still needs its update; null when all are done.
        /// </summary>
        public IDeviceComponent NextBoard(IDevice<IDeviceComponent> device)
        {
            return device.Boards.FirstOrDefault(x => x.CanUpdate);
        }

        public ComponentProcessDescriptor[] Steps(IDeviceComponent board)
        {
            return board.Descriptors.Where(x => x != null).ToArray();
        }

        public Task<bool> ShowInstruction() => _settingsRepository.Get<bool>("UserDidNotSkipInstruction");

        public Task SkipInstruction() => _settingsRepository.Update("UserDidNotSkipInstruction", false.ToString());
    }
}
