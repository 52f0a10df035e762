/*
 * Demo counterpart of the T225R1 LCD board. It copies Priority and Descriptors from a freshly
 * built real board, and its update runs through a new DemoComponent.
 */
using System.Threading.Tasks;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountT225R1.Demo
{
    public class RapidcountT225R1DemoLcdBoard : RapidcountT225R1DemoComponents
    {
        public RapidcountT225R1DemoLcdBoard()
        {
            var lcdBoard = new RapidcountT225R1LcdBoard();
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
