namespace UpdateManager.Services.Devices.RapidcountBc1000
{
    using System.Collections.Generic;
    using System.Drawing;
    using Properties;

    /// <summary>
    /// Real BC1000 device with its own picture resource.
    /// </summary>
    public class RapidcountBc1000Device : DeviceBase<RapidcountBc1000Components>
    {
        public RapidcountBc1000Device(IEnumerable<RapidcountBc1000Components> boards)
            : base(boards)
        {
        }

        public override Image Image => Resources.Bc1000;
    }
}
