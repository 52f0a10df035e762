/*
 * Provides the ST150 mainboard, and marks it with a Removable connection constraint. The
 * constructor sets priority 1 and three descriptors with the USB image and description keys 1 to
 * 3. UpdateAsync names the component in the context and hands the update to its base classes.
 */
using System.Threading.Tasks;
using CommonServiceLocator;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Services.Logger;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RenroraSt150
{
	[DataAdapterConstraint(
        Connection = ConnectionType.Removable)]
	public class RenroraSt150Mainboard : RenroraSt150Components
	{
		public RenroraSt150Mainboard() :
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

		public override Task<UpdateResult> UpdateAsync(UpdateContext context)
		{
			context.ComponentNameReference = "RenroraSt150Mainboard";
			// The base task is returned directly, with no await in this method.
			return base.UpdateAsync(context);
		}
	}
}
