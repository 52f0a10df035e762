/*
 * Demo counterpart of the T250R2 mainboard. It copies Priority and Descriptors from a freshly
 * built real board, and its update runs through a new DemoComponent.
 */
using System.Threading.Tasks;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountT250R2.Demo
{
    public class RapidcountT250R2DemoMainboard : RapidcountT250R2DemoComponents
    {
        public RapidcountT250R2DemoMainboard()
        {
            var mainboard = new RapidcountT250R2Mainboard();
            Priority = mainboard.Priority;
            Descriptors = mainboard.Descriptors;
        }

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            var status = await new DemoComponent().UpdateAsync(context);
            // Records the demo outcome on this component before returning the status.
            UpdateResult = status.Result;
            return status;
        }
    }
}
