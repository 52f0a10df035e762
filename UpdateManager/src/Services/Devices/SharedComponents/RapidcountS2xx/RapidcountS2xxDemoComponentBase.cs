/*
 * Simulates an S2xx update without a device: five seconds connecting, five seconds on the power-on
 * prompt, progress to 90, a two-second pause, then 100. It always returns Succeed.
 */
using System;
using System.Threading.Tasks;

namespace UpdateManager.Services.Devices.SharedComponents.RapidcountS2xx
{
    public abstract class RapidcountS2xxDemoComponentBase : DeviceComponentBase
    {
        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            context.Progress.Report(new UpdateState { IsConnecting = true });
            await Task.Delay(5000);
            context.Progress.Report(new UpdateState { IsConnecting = false, IsPowerOnDevice = true });
            await Task.Delay(5000);
            await IncrementProgressBarAsync(0, 90, context);
            await Task.Delay(2000);
            await IncrementProgressBarAsync(90, 100, context);
            return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Succeed };
        }
        /// <summary>
        /// Reports each percent inclusive, 10 ms apart, so 0 to 90 makes 91 reports taking at least
        /// 0.9 s.
        /// </summary>
        private async Task IncrementProgressBarAsync(int currentPercent, int aimPercent, UpdateContext context)
        {
            for (int i = currentPercent; i <= aimPercent; i++)
            {
                context.Progress.Report(new UpdateState
                {
                    Progress = i,
                    IsPowerOnDevice = false,
                    IsConnecting = false
                });
                await Task.Delay(10);
            }
        }
    }
}
