/*
 * Empty abstract base for the X300P removable demo boards, derived directly from
 * DeviceComponentBase.
 */
namespace UpdateManager.Services.Devices.Removable.Demo.RapidcountX300P
{
    public abstract class RapidcountX300PRemovableDemoComponents : DeviceComponentBase
    {
    }
} 
