using System.Threading.Tasks;



namespace TalroDor.Web.Common.Helpers {
    /// <summary>
    /// Interface for google measurement svc.
    /// </summary>
    public interface IGoogleMeasurementService {
        /// <summary>
        /// Method for send purchase event to google measurement svc.
        /// </summary>
        Task<bool> SendPurchaseEventAsync(bool isEnabled, string measurementTagId, string apiSecret, string checkoutUrl, string customerEmail, int? customerId, string currency, IGooglePurchaseEvent data);
        
        /// <summary>
        /// Method for parsing google client Id.
        /// </summary>
        string ParseGoogleClientId(string cookieValue);
        
        /// <summary>
        /// Method for parsing google session Id.
        /// </summary>                       
        string ParseGoogleSessionId(string cookieValue);
    }
}
