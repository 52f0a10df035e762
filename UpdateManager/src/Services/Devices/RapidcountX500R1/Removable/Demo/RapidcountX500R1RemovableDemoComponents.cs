/*
 * Abstract base for the X500 R1 removable demo boards; it adds nothing to DeviceComponentBase.
 */
using UpdateManager.Data;
using UpdateManager.Services.Logger;

namespace UpdateManager.Services.Devices.RapidcountX500R1.Removable.Demo
{
	public abstract class RapidcountX500R1RemovableDemoComponents : DeviceComponentBase
    {
        protected RapidcountX500R1RemovableDemoComponents() :
			base()
		{
		}
	}
}
