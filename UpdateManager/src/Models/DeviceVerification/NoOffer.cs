/*
 * Marks a result as having no offer: Discount 0, OfferUrl null.
 */
namespace UpdateManager.Models.DeviceVerification
{
    public class NoOffer : IOrderOffer
    {
        public int Discount { get; set; }

        public string OfferUrl { get; set; }
    }
}
