/*
 * A latitude and longitude pair whose ToString joins them via FormatWith as latitude,longitude,
 * with a comma and no space.
 */
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.Data.TransferModels
{
    public class Geocode
    {
        public Geocode(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public override string ToString()
        {
            return "{0},{1}".FormatWith(Latitude, Longitude);
        }
    }
}
