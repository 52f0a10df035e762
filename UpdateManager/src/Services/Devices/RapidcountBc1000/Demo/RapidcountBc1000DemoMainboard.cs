/*
 * Simulated BC1000 mainboard that copies the real board's priority and steps but runs a demo
 * update instead of YMODEM.
 */
using System.Threading.Tasks;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountBc1000.Demo
{
    public class RapidcountBc1000DemoMainboard : RapidcountBc1000DemoComponents
    {
        /// <summary>
        /// Takes the real board's priority and steps, so the demo matches its pictures.
        /// </summary>
        public RapidcountBc1000DemoMainboard()
        {
            var component = new RapidcountBc1000Mainboard();

            Priority = component.Priority;
            // Takes the real board's descriptor array itself, not a copy.
            Descriptors = component.Descriptors;
        }

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            var status = await new DemoComponent().UpdateAsync(context);
            // Stores the demo outcome as this board's status.
            UpdateResult = status.Result;
            return status;
        }
    }
}
