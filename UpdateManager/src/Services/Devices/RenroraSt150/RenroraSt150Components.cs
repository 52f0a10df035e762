using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Services.Logger;

namespace UpdateManager.Services.Devices.RenroraSt150
{
	/// <summary>
	/// Marker base, so DeviceBase&lt;RenroraSt150Components&gt; receives only ST150 boards. All
	/// behaviour comes from RenroraComponentBase.
	/// </summary>
	public abstract class RenroraSt150Components : UpdateManager.Services.Devices.SharedComponents.RenroraComponentBase
	{
		protected RenroraSt150Components() :
			base()
		{
		}
	}
}
