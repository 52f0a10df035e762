/*
 * Empty abstract base that ties the X300PVb removable boards to DiskDumpComponentBase.
 */
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.Removable.RapidcountX300PVb
{
    public abstract class RapidcountX300PVbRemovableComponents : DiskDumpComponentBase
    {
    }
}
