namespace UpdateManager.Models.DeviceVerification
{
    /// <summary>
    /// An offer for a device that cannot be updated: a discount and the web shop link.
    /// </summary>
    public interface IOrderOffer
    {
        int Discount { get; set; }

        string OfferUrl { get; set; }
    }
}
