/*
 * Demo version of the OblatraSmart mainboard. It copies Priority and Descriptors from a new
 * OblatraSmartMainboard, so both report the same process steps. Its update runs through a new
 * DemoComponent, and the Result of that call is stored in UpdateResult before the status is
 * returned.
 */
using System;
using System.Threading.Tasks;
using UpdateManager.Services.Devices.SharedComponents;
using UpdateManager.Services.Logger;

namespace UpdateManager.Services.Devices.OblatraSmart.Demo
{
    public class OblatraSmartDemoMainboard : OblatraSmartDemoComponents
    {
        public OblatraSmartDemoMainboard()
        {
            var mainboard = new OblatraSmartMainboard();
            Priority = mainboard.Priority;
            Descriptors = mainboard.Descriptors;
        }

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            UpdateResult status = await new DemoComponent().UpdateAsync(context);
            UpdateResult = status.Result;
            return status;
        }
    }
}
