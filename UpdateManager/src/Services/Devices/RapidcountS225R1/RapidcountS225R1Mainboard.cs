/*
 * Real S225R1 mainboard with priority 0 and two illustrated steps. It declares no adapter
 * constraint or frames of its own, and its update goes to the S2xx base after the context is
 * tagged.
 */
using System.Threading.Tasks;
using UpdateManager.Data.Adapter;

namespace UpdateManager.Services.Devices.RapidcountS225R1
{
    public class RapidcountS225R1Mainboard : RapidcountS225R1Components
    {
        public RapidcountS225R1Mainboard()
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
            // A null context skips the tag but is still passed to the base, so any handling of
            // null happens there.
            if (context != null)
                context.ComponentNameReference = "RapidcountS225R1Mainboard";
            return base.UpdateAsync(context);
        }
    }
}
