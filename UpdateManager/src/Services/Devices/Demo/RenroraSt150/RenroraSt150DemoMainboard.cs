/*
 * Provides the simulated mainboard of the ST150 demo, and marks it with a Removable connection
 * constraint. The constructor sets priority 1 and three descriptors with the USB image and the
 * same description keys as the real ST150 mainboard. UpdateAsync names the component, awaits a
 * DemoComponent run and reports success.
 */
using System.Threading.Tasks;
using CommonServiceLocator;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Services.Logger;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.Demo.RenroraSt150
{
	[DataAdapterConstraint(
        Connection = ConnectionType.Removable)]
	public class RenroraSt150DemoMainboard : RenroraSt150DemoComponents
	{
		public RenroraSt150DemoMainboard() :
			base()
		{
			this.Priority = 1;
			
			this.Descriptors[0] = new ComponentProcessDescriptor
			{
				Image = Properties.Resources.Removeable_Update_USB,
				Description = "RenroraSt150MainboardDescription1"
			};
			this.Descriptors[1] = new ComponentProcessDescriptor
			{
				Image = Properties.Resources.Removeable_Update_USB,
				Description = "RenroraSt150MainboardDescription2"
			};
			this.Descriptors[2] = new ComponentProcessDescriptor
			{				
				Image = Properties.Resources.Removeable_Update_USB,
				Description = "RenroraSt150MainboardDescription3"
			};
		}

		public override async System.Threading.Tasks.Task<UpdateResult> UpdateAsync(UpdateContext context)
		{
			context.ComponentNameReference = "RenroraSt150DemoMainboard";
			await new DemoComponent().UpdateAsync(context);
			// The demo run's result is not used. Success is stored and returned unless the run
			// throws.
			return new UpdateResult { Result = this.UpdateResult = UpdateResultStatus.Success };
		}
	}
}
