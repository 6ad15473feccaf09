/*
 * Holds a facility's payment gateway settings for one GatewayType, with separate credential groups
 * for Authorize.Net, Heartland, Square and OpenPay.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IFacilityPaymentGateway
    {
        Guid Id { get; set; }

        Guid FacilityId { get; set; }

        GatewayType GatewayType { get; set; }

        string AuthorizeDotNetApiKey { get; set; }
        string AuthorizeDotNetTransactionKey { get; set; }

        string HeartlandUsername { get; set; }
        string HeartlandPassword { get; set; }
        /// <summary>
        /// The Heartland numeric ids are nullable, so they can stay unset.
        /// </summary>
        int? HeartlandLicenseId { get; set; }
        int? HeartlandSiteId { get; set; }
        int? HeartlandDeviceId { get; set; }

        string SquareAccessToken { get; set; }
        /// <summary>
        /// Nullable, so a Square token can be stored without a known expiry.
        /// </summary>
        DateTime? SquareAccessTokenExpiration { get; set; }
        string SquareLocationId { get; set; }

        string OpenPayMerchantId { get; set; }
        string OpenPayPrivateKey { get; set; }
        string OpenPayPublicKey { get; set; }
    }
}
