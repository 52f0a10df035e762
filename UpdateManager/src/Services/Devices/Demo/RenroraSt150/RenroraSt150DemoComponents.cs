using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Services.Logger;

namespace UpdateManager.Services.Devices.Demo.RenroraSt150
{
	/// <summary>
	/// Marker base, so the ST150 demo device receives only its demo boards. All behaviour comes
	/// from RenroraComponentBase.
	/// </summary>
	public abstract class RenroraSt150DemoComponents : UpdateManager.Services.Devices.SharedComponents.RenroraComponentBase
	{
		protected RenroraSt150DemoComponents() :
			base()
		{
		}
	}
}
