/*
 * Provides the simulated RS scale R1 mainboard, with priority 0 and a single descriptor.
 * UpdateAsync runs a DemoComponent.
 */
using System.Threading.Tasks;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RsScaleR1
{
    public class RsScaleR1DemoMainboard : RsScaleR1DemoComponents
    {
		public RsScaleR1DemoMainboard() : 
			base()
		{
            this.Priority = 0;
            this.Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Properties.Resources.RsScaleR1Mainboard_3,
                Description = "RsScaleR1MainboardDescription3"
			};
        }

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
		{
            var status = await new DemoComponent().UpdateAsync(context);
            // Unlike the other demo mainboards, this one stores and returns the demo run's own
            // status, and it sets no component name first.
            this.UpdateResult = status.Result;

            return status;
		}
    }
}
