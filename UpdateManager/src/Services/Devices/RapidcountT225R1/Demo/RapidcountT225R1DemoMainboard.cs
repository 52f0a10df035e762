/*
 * Demo counterpart of the T225R1 mainboard. It copies Priority and Descriptors from a freshly
 * built real board, and its update runs through a new DemoComponent.
 */
using System.Threading.Tasks;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountT225R1.Demo
{
    public class RapidcountT225R1DemoMainboard : RapidcountT225R1DemoComponents
    {
        public RapidcountT225R1DemoMainboard()
        {
            var mainboard = new RapidcountT225R1Mainboard();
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
