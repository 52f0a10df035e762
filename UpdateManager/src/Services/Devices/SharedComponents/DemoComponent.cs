/*
 * Simulates an update without hardware: it reports connecting, waits three seconds, then reports
 * progress 1 to 100 in 25 ms steps (about 2.5 more seconds), and ends Successful, setting
 * UpdateResult too.
 */
using System.Threading.Tasks;

namespace UpdateManager.Services.Devices.SharedComponents
{
    internal class DemoComponent : DeviceComponentBase
    {
        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            context.Progress.Report(new UpdateState {IsConnecting = true});

            await Task.Delay(3000);

            for (var i = 1; i <= 100; i++)
            {
                context.Progress.Report(new UpdateState {Progress = i});

                await Task.Delay(25);
            }

            return new UpdateResult {Result = UpdateResult = UpdateResultStatus.Successful};
        }
    }
}
