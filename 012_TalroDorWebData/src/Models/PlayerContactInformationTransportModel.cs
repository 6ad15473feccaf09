/*
 * Carries a player's contact and location details as plain properties with no behavior or
 * validation. Latitude and Longitude are nullable so a missing position can be sent, and
 * UsernameHasChanged is a separate flag carried alongside UserName.
 */
using System;

namespace TalroDor.Web.Data.Models
{
    public class PlayerContactInformationTransportModel
    {
        public string City { get; set; }
        public string CountryCode { get; set; }
        public string FirstName { get; set; }
        public Guid HomeFacilityId { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public bool ReceiveNewsletter { get; set; }
        public string State { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public bool UsernameHasChanged { get; set; }
        public string ZipCode { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
    }
}
