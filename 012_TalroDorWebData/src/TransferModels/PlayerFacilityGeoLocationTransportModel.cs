/*
 * Links a player and a facility by their ids and geocodes. Neither constructor sets Distance, so
 * it stays 0 until assigned.
 */
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class PlayerFacilityGeoLocationTransportModel
    {
        public Guid FacilityId { get; set; }
        public int PlayerId { get; set; }
        public Geocode PlayerGeocode { get; set; }
        public Geocode FacilityGeocode { get; set; }
        public double Distance { get; set; }

        public PlayerFacilityGeoLocationTransportModel(Guid facilityId, int playerId, Geocode playerGeocode, Geocode facilityGeocode)
        {
            FacilityId = facilityId;
            PlayerId = playerId;
            PlayerGeocode = playerGeocode;
            FacilityGeocode = facilityGeocode;
        }

        /// <summary>
        /// Takes facility coordinates before player coordinates but forwards the player geocode
        /// first, matching the main constructor's order.
        /// </summary>
        public PlayerFacilityGeoLocationTransportModel(Guid facilityId, int playerId, double facilityLatitude, double facilityLongitude, double playerLatitude, double playerLongitude)
            : this(facilityId, playerId, new Geocode(playerLatitude, playerLongitude), new Geocode(facilityLatitude, facilityLongitude))
        {

        }
    }
}
