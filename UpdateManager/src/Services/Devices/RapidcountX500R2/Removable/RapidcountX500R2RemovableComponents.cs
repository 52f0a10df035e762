using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountX500R2.Removable
{
	/// <summary>
	/// Base for the X500 R2 removable boards. All behaviour comes from GarvedexComponentBase.
	/// </summary>
	public abstract class RapidcountX500R2RemovableComponents : SharedComponents.GarvedexComponentBase
    {
        protected RapidcountX500R2RemovableComponents() :
			base()
		{
		}
	}
}
