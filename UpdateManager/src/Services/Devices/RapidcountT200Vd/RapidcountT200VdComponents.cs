/*
 * Adds nothing to DoublePowerComponentBase; it is the board type that RapidcountT200VdDevice is
 * built from.
 */
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountT200Vd
{
    public abstract class RapidcountT200VdComponents : DoublePowerComponentBase
    { }
}
