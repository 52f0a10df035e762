/*
 * Copies the real mainboard component's priority and descriptors, but runs each update through a
 * DemoComponent instead of the board itself.
 */
using System.Threading.Tasks;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountCompact.Demo
{
    public class RapidcountCompactDemoMainboard : RapidcountCompactDemoComponents
    {
        public RapidcountCompactDemoMainboard()
        {
            // The real component is created only so its Priority and Descriptors can be copied.
            var component = new RapidcountCompactMainboard();

            Priority = component.Priority;
            Descriptors = component.Descriptors;
        }

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            var status = await new DemoComponent().UpdateAsync(context);
            // UpdateResult keeps the outcome of the latest run, taken from the returned status.
            UpdateResult = status.Result;
            return status;
        }
    }
}
