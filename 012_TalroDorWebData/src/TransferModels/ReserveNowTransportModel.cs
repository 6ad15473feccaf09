/*
 * Holds the values for a reserve-now entry point: the create and return URLs, an optional facility
 * id, and a flag that disables guest use, all set through the constructor.
 */
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class ReserveNowTransportModel
    {
        public ReserveNowTransportModel(string createUrl, bool disableGuest, Guid? facilityId, string returnUrl)
        {
            CreateUrl = createUrl;
            DisableGuest = disableGuest;
            FacilityId = facilityId;
            ReturnUrl = returnUrl;
        }

        public string CreateUrl { get; set; }

        public bool DisableGuest { get; set; }

        public Guid? FacilityId { get; set; }

        public string ReturnUrl { get; set; }
    }
}
