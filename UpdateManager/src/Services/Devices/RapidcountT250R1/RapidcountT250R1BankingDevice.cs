/*
 * The device is built from the same RapidcountT250R1Components boards as RapidcountT250R1Device
 * and differs from it only in type name; both show TFamily.
 */
using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT250R1
{
    public class RapidcountT250R1BankingDevice : DeviceBase<RapidcountT250R1Components>
    {
        public RapidcountT250R1BankingDevice(IEnumerable<RapidcountT250R1Components> boards) : base(boards) { }

        public override Image Image => Resources.TFamily;
    }
}
