/*
 * Provides the X500 R2 removable mainboard, and marks it with a Removable connection constraint.
 * The constructor sets priority 1 and three descriptors with the USB image and the same
 * description keys as the R1 mainboard. UpdateAsync writes its component name into the context and
 * leaves the actual update to its base classes.
 */
using System.Threading.Tasks;
using CommonServiceLocator;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Services.Logger;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountX500R2.Removable
{
	[DataAdapterConstraint(
        Connection = ConnectionType.Removable)]
	public class RapidcountX500R2RemovableMainboard : RapidcountX500R2RemovableComponents
	{
		public RapidcountX500R2RemovableMainboard() :
			base()
		{
			this.Priority = 1;

            this.Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Properties.Resources.Removeable_Update_USB,
                Description = "RapidcountX500RemovableMainboardDescription1"
            };
            this.Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Properties.Resources.Removeable_Update_USB,
                Description = "RapidcountX500RemovableMainboardDescription2"
            };
            this.Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Properties.Resources.Removeable_Update_USB,
                Description = "RapidcountX500RemovableMainboardDescription3"
            };
        }

		public override Task<UpdateResult> UpdateAsync(UpdateContext context)
		{
			context.ComponentNameReference = "RapidcountX500R2RemovableMainboard";
			// The method is not async, so the base task is returned as is. Its result and any
			// exception reach the caller unchanged.
			return base.UpdateAsync(context);
		}
	}
}
