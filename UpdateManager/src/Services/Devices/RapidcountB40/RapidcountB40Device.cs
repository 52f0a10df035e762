namespace UpdateManager.Services.Devices.RapidcountB40
{
    using System.Collections.Generic;
    using System.Drawing;
    using Properties;

    /// <summary>
    /// Real B40 device; it shares its picture with the other B model.
    /// </summary>
    public class RapidcountB40Device : DeviceBase<RapidcountB40Components>
    {
        public RapidcountB40Device(IEnumerable<RapidcountB40Components> boards)
            : base(boards)
        {
        }

        public override Image Image => Resources.B2040;
    }
}
