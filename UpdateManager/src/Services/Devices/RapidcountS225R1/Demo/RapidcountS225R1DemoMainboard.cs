/*
 * Demo S225R1 mainboard with the same priority and two illustrated steps as the real one, written
 * out here rather than copied from a real board. The update itself is left to the S2xx demo base.
 */
using System.Threading.Tasks;

namespace UpdateManager.Services.Devices.RapidcountS225R1.Demo
{
    public class RapidcountS225R1DemoMainboard : RapidcountS225R1DemoComponents
    {
        public RapidcountS225R1DemoMainboard()
        {
            Priority = 0;

            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Properties.Resources.RapidcountS2xxR1Mainboard_1,
                Description = "RapidcountS2xxMainboardDescription1"
            };

            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Properties.Resources.RapidcountS2xxR1Mainboard_2,
                Description = "RapidcountS2xxMainboardDescription2"
            };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // The name tag is skipped when the context is null, and the null context still goes on
            // to the base call.
            if (context != null)
                context.ComponentNameReference = "RapidcountS225R1DemoMainboard";
            return base.UpdateAsync(context);
        }
    }
}
