/*
 * Demo T200R1 IR receiver board that copies priority and the three steps from a freshly built real
 * IR board, then answers each update with a new DemoComponent run. The run's Result goes into
 * UpdateResult and the status itself is returned; no component name is written into the context.
 */
using System.Threading.Tasks;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountT200R1.Demo
{
    public class RapidcountT200R1DemoIrReceiverBoard : RapidcountT200R1DemoComponents
    {
        public RapidcountT200R1DemoIrReceiverBoard()
        {
            var component = new RapidcountT200R1IrReceiverBoard();

            Priority = component.Priority;
            Descriptors = component.Descriptors;
        }

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            var status = await new DemoComponent().UpdateAsync(context);
            UpdateResult = status.Result;
            return status;
        }
    }
}
