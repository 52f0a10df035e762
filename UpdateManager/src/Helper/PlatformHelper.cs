using System;
using System.Collections.Generic;
using System.Linq;

namespace UpdateManager.Helper
{
    /// <summary>
    /// Class PlatformHelper.
    /// </summary>
    public static class PlatformHelper
    {
        /// <summary>
        /// The os version
        /// </summary>
        static readonly IDictionary<OperatingSystem, Version> OsVersion = new Dictionary<OperatingSystem, Version>()
        {
            { OperatingSystem.Windows7, new Version(6, 1) },
            {OperatingSystem.Windows8, new Version(6, 2)},
            {OperatingSystem.Windows81, new Version(6, 3)},
            {OperatingSystem.Windows10, new Version(10, 0)}
        };


        /// <summary>
        /// Determines whether [is platform or higher] [the specified os].
        /// NOTE: Only for windows plattforms
        /// </summary>
        /// <param name="os">The os.</param>
        /// <returns><c>true</c> if [is platform or higher] [the specified os]; otherwise, <c>false</c>.</returns>
        public static bool IsPlatformOrHigher(OperatingSystem os)
        {
            // Find the version by the given os.
            var version = OsVersion.FirstOrDefault(search => search.Key == os).Value;
            // Check if the environment OS version are equal or higher than the found. If so then return true, otherwise false.
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= version;
        }
    }
}
