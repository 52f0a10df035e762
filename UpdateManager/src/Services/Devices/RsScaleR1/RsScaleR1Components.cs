/*
 * Abstract base that limits RsScaleR1Device to RS scale R1 boards; it adds nothing to
 * DeviceComponentBase.
 */
using UpdateManager.Data;
using UpdateManager.Services.Logger;

namespace UpdateManager.Services.Devices.RsScaleR1
{
	/// <summary>
	/// Description of RsScaleR1.
	/// </summary>
	public abstract class RsScaleR1Components : DeviceComponentBase
	{
		protected RsScaleR1Components() : 
			base()
		{
		}
	}
}
