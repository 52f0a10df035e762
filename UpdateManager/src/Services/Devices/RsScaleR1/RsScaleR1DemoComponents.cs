namespace UpdateManager.Services.Devices.RsScaleR1
{
	/// <summary>
	/// Description of RsScaleR1.
	/// </summary>
	public abstract class RsScaleR1DemoComponents : DeviceComponentBase
    {
        /// <summary>
        /// Base for the scale demo boards. It adds nothing to DeviceComponentBase.
        /// </summary>
        protected RsScaleR1DemoComponents() : 
			base()
		{
		}
	}
}
