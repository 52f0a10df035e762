using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountX500R1.Removable
{
	/// <summary>
	/// Base for the X500 R1 removable boards. All behaviour comes from GarvedexComponentBase.
	/// </summary>
	public abstract class RapidcountX500R1RemovableComponents : SharedComponents.GarvedexComponentBase
    {
        protected RapidcountX500R1RemovableComponents() :
			base()
		{
		}
	}
}
