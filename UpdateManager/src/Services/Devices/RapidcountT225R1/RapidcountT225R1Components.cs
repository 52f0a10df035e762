/*
 * Adds nothing to DoublePowerComponentBase; it is the board type that RapidcountT225R1Device and
 * its demo are built around.
 */
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountT225R1
{
    public abstract class RapidcountT225R1Components : DoublePowerComponentBase
    { }
}
