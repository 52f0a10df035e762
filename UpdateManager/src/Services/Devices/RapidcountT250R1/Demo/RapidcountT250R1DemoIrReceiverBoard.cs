/*
 * Demo counterpart of the T250R1 IR receiver board. It takes Priority and Descriptors from a newly
 * built real board, and UpdateAsync delegates to a new DemoComponent instead of the real update.
 */
using System.Threading.Tasks;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountT250R1.Demo
{
    public class RapidcountT250R1DemoIrReceiverBoard : RapidcountT250R1DemoComponents
    {
        public RapidcountT250R1DemoIrReceiverBoard()
        {
            var irReceiverBoard = new RapidcountT250R1IrReceiverBoard();
            Priority = irReceiverBoard.Priority;
            Descriptors = irReceiverBoard.Descriptors;
        }

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            var status = await new DemoComponent().UpdateAsync(context);
            // Keeps the outcome on this component as well as returning the whole status.
            UpdateResult = status.Result;
            return status;
        }
    }
}
