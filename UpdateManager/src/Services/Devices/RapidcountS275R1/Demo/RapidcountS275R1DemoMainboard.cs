/*
 * Demo S275R1 mainboard that repeats the priority, steps and pictures of the S225R1 demo
 * mainboard; only the name written into the context differs.
 */
namespace UpdateManager.Services.Devices.RapidcountS275R1.Demo
{
    using System.Threading.Tasks;

    public class RapidcountS275R1DemoMainboard : RapidcountS275R1DemoComponents
    {
        public RapidcountS275R1DemoMainboard()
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
            // With a null context no tag is written, and the base receives null unchanged.
            if (context != null) 
                context.ComponentNameReference = "RapidcountS275R1DemoMainboard";
            return base.UpdateAsync(context);
        }
    }
}
