/*
 * Real B20 mainboard: gives priority 0 and three instruction steps that share one picture, then
 * leaves the update to the shared B-component base once it has named the firmware component it
 * needs.
 */
namespace UpdateManager.Services.Devices.RapidcountB20
{
    using System.Threading.Tasks;
    using Properties;

    /// <summary>
    /// The B20 mainboard, the device's only board; the native library finds the device itself.
    /// </summary>
    public class RapidcountB20Mainboard : RapidcountB20Components
    {
        public RapidcountB20Mainboard()
        {
            Priority = 0;

            // The B40 mainboard uses the same picture and the same description texts.
            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.B2040,
                Description = "B2040MainboardDescription1"
            };

            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.B2040,
                Description = "B2040MainboardDescription2"
            };

            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Resources.B2040,
                Description = "B2040MainboardDescription3"
            };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // This is set before the base call so that the context carries this board's component
            // name into the base update.
            context.ComponentNameReference = "RapidcountB20Mainboard";
            return base.UpdateAsync(context);
        }
    }
}
