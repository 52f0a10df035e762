using System.Threading.Tasks;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountT275R1.Demo
{
    public class RapidcountT275R1DemoMainboard : RapidcountT275R1DemoComponents
    {
        #region Constructors

        public RapidcountT275R1DemoMainboard()
        {
            var rapidcountT275R1Mainboard = new RapidcountT275R1Mainboard();
            Priority = rapidcountT275R1Mainboard.Priority;
            Descriptors = rapidcountT275R1Mainboard.Descriptors;
        }
        #endregion


        #region Methods

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            var status = await new DemoComponent().UpdateAsync(context);
            // Mirrors the returned status on the board, so both report the same outcome.
            UpdateResult = status.Result;
            return(status);
        }

        #endregion
    }
}
