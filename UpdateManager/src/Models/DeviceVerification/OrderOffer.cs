/*
 * Plain holder for an offer's discount and the URL that OpenWebshop opens.
 */
namespace UpdateManager.Models.DeviceVerification
{
    public class OrderOffer : IOrderOffer
    {
        public int Discount { get; set; }
        public string OfferUrl { get; set; }
    }
}
