using System.Threading.Tasks;


namespace TalroDor.Web.Common.Helpers {
    /// <summary>
    /// Interface for meta conversion api
    /// </summary>
    public interface IMetaCapiService {
        /// <summary>
        /// Method for sending purchase event to meta conversion API.
        /// </summary>
        Task<bool> SendPurchaseEventAsync(bool isEnabled, string pixelId, string accessToken, string checkoutUrl, string customerEmail, string currency, IMetaPurchaseEvent purchaseData);
    }
}
