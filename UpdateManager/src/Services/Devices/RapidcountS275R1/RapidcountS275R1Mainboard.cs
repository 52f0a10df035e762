/*
 * Real S275R1 mainboard that matches the S225R1 mainboard in priority, steps and pictures. It
 * differs only in the component name it writes before handing the context to the S2xx base.
 */
namespace UpdateManager.Services.Devices.RapidcountS275R1
{
    using System.Threading.Tasks;
    using Data.Adapter;
    
    public class RapidcountS275R1Mainboard : RapidcountS275R1Components
    {
        public RapidcountS275R1Mainboard()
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
            // This follows the same guard as the other S2xx boards: a null context skips the tag
            // and reaches the base as it is.
            if (context != null)
                context.ComponentNameReference = "RapidcountS275R1Mainboard";
            return base.UpdateAsync(context);
        }
    }
}
