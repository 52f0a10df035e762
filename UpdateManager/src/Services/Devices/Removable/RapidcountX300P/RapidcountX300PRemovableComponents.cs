/*
 * Empty abstract base that ties the X300P removable boards to DiskDumpComponentBase, whose update
 * the mainboard calls.
 */
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.Removable.RapidcountX300P
{
    public abstract class RapidcountX300PRemovableComponents : DiskDumpComponentBase
    {
        
    }
}
