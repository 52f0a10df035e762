using System.Threading.Tasks;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountB40.Demo
{
    public class RapidcountB40DemoMainboard : RapidcountB40DemoComponents
    {
        /// <summary>
        /// Takes the real board's priority and steps, so the demo matches its pictures.
        /// </summary>
        public RapidcountB40DemoMainboard()
        {
            var component = new RapidcountB40Mainboard();

            Priority = component.Priority;
            Descriptors = component.Descriptors;
        }

        /// <summary>
        /// Runs a new DemoComponent on each call, then stores its outcome here and returns it.
        /// </summary>
        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            var status = await new DemoComponent().UpdateAsync(context);
            UpdateResult = status.Result;
            return status;
        }
    }
}
