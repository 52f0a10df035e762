/*
 * Immutable holder for a serial number range given by start and end strings plus serials excluded
 * from it.
 */
using System.Collections.Generic;

namespace UpdateManager.Services.Devices
{
    public class DeviceSerialRange
    {
        public string Start { get; }
        public string End { get; }
        public IEnumerable<string> Excludes { get; }

        public DeviceSerialRange(string start, string end, IEnumerable<string> excludes)
        {
            Start = start;
            End = end;
            Excludes = excludes;
        }
    }
}
