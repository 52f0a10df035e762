/*
 * Oblatra460UpdateComponents is an abstract DeviceComponentBase with only an empty protected
 * constructor, so subclasses get all of their behavior from DeviceComponentBase.
 */
namespace UpdateManager.Services.Devices.Oblatra460Update
{
    using UpdateManager.Data.Adapter;
    using UpdateManager.Properties;
    using UpdateManager.Services.Devices.SharedComponents;

    public abstract class Oblatra460UpdateComponents : DeviceComponentBase
    {
        protected Oblatra460UpdateComponents()
        {
        }
    }
}
