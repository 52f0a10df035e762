/*
 * Pairs an available update's event details with an update manager instance.
 */
namespace UpdateManager
{
    public class ArrivedUpdate
    {
        public Services.Update.UpdateAvailableEventArgs Details { get; set; }
        public Services.Update.UpdateManager UpdateManager { get; set; }
    }
}
