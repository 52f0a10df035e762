/*
 * Demo S85R2 mainboard that builds a real mainboard to copy its priority and descriptors, so the
 * demo shows the real steps and pictures. Its update bypasses the real board: a new DemoComponent
 * runs the context, and that run's Result is stored in UpdateResult before the status is returned.
 */
using System.Threading.Tasks;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountS85R2.Demo
{
    public class RapidcountS85R2DemoMainboard : RapidcountS85R2DemoComponents
    {
        public RapidcountS85R2DemoMainboard()
        {
            var component = new RapidcountS85R2Mainboard();

            Priority = component.Priority;
            Descriptors = component.Descriptors;
        }

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            var status = await new DemoComponent().UpdateAsync(context);
            UpdateResult = status.Result;
            return status;
        }
    }
}
