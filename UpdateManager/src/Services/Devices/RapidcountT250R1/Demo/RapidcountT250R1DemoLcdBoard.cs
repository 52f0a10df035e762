/*
 * Demo counterpart of the T250R1 LCD board. It copies Priority and Descriptors from a freshly
 * built real board, and its update runs through a new DemoComponent.
 */
using System.Threading.Tasks;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountT250R1.Demo
{
    public class RapidcountT250R1DemoLcdBoard : RapidcountT250R1DemoComponents
    {
        public RapidcountT250R1DemoLcdBoard()
        {
            var lcdBoard = new RapidcountT250R1LcdBoard();
            Priority = lcdBoard.Priority;
            Descriptors = lcdBoard.Descriptors;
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
