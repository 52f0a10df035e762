/*
 * Demo mainboard that copies Priority and Descriptors from a real Oblatra460UpdateMainboard, so it
 * is ordered and described like the real one, then runs the shared DemoComponent's simulated
 * update and stores its result in UpdateResult.
 */
using System.Threading.Tasks;
using UpdateManager.Data;

namespace UpdateManager.Services.Devices.Oblatra460Update.Demo
{
    public class Oblatra460UpdateDemoMainboard : Oblatra460UpdateDemoComponents
    {
        public Oblatra460UpdateDemoMainboard()
        {
            DeviceComponentBase board = new Oblatra460UpdateMainboard();

            Priority = board.Priority;
            Descriptors = board.Descriptors;
        }

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            var status = await new SharedComponents.DemoComponent().UpdateAsync(context);

            UpdateResult = status.Result;

            return status;
        }
    }
}
