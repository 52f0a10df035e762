using System.Threading.Tasks;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountT275R1.Demo
{
    public class RapidcountT275R1DemoIrReceiverBoard : RapidcountT275R1DemoComponents
    {
        #region Constructors

        public RapidcountT275R1DemoIrReceiverBoard()
        {
            var rapidcountT275R1IrReceiverBoard = new RapidcountT275R1IrReceiverBoard();
            Priority = rapidcountT275R1IrReceiverBoard.Priority;
            Descriptors = rapidcountT275R1IrReceiverBoard.Descriptors;
        }
        #endregion


        #region Methods

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            var status = await new DemoComponent().UpdateAsync(context);
            // Stored before returning, so the board's UpdateResult matches the status handed back
            // to the caller.
            UpdateResult = status.Result;
            return(status);
        }

        #endregion
    }
}
