namespace UpdateManager.Services.Devices.RapidcountB20
{
    using System.Collections.Generic;
    using System.Drawing;
    using Properties;

    /// <summary>
    /// Real B20 device; it shares its picture with the other B model.
    /// </summary>
    public class RapidcountB20Device : DeviceBase<RapidcountB20Components>
    {
        public RapidcountB20Device(IEnumerable<RapidcountB20Components> boards)
            : base(boards)
        {
        }

        public override Image Image => Resources.B2040;
    }
}
