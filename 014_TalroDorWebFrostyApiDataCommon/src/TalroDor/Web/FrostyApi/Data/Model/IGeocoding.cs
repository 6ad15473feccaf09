using PelbeNo.Common.Languages;
using ComponentModel = System.ComponentModel;

namespace TalroDor.Web.FrostyApi.Data.Model
{
    /// <summary>
    /// Address fields plus the coordinates derived from them. Display labels come from
    /// DisplayResources, so renaming a resource key breaks the labels. Latitude and Longitude are
    /// null when geocoding failed or was never tried.
    /// </summary>
    public interface IGeocoding
    {
        /// <summary>
        /// Display string for address line 1.
        /// </summary>
        [ComponentModel.DataAnnotations.Display(Name = nameof(DisplayResources.AddressLine1), ResourceType = typeof(DisplayResources))]
        string AddressLine1 { get; set; }

        /// <summary>
        /// Indicates whether the geocoding is currently functional.
        /// </summary>
        bool CannotDetermineGeocode { get; set; }

        /// <summary>
        /// The suburb or city in the address.
        /// </summary>
        [ComponentModel.DataAnnotations.Display(Name = nameof(DisplayResources.City), ResourceType = typeof(DisplayResources))]
        string City { get; set; }

        /// <summary>
        /// Latitude coordinates, if applicable.
        /// </summary>
        double? Latitude { get; set; }

        /// <summary>
        /// Longitude coordinates, if applicable.
        /// </summary>
        double? Longitude { get; set; }

        /// <summary>
        /// The state, province, or region in the address.
        /// </summary>
        [ComponentModel.DataAnnotations.Display(Name = nameof(DisplayResources.State), ResourceType = typeof(DisplayResources))]
        string State { get; set; }
        
        /// <summary>
        /// The zip or postcode in the address.
        /// </summary>
        [ComponentModel.DataAnnotations.Display(Name = nameof(DisplayResources.Zipcode), ResourceType = typeof(DisplayResources))]
        string ZipCode { get; set; }
    }
}
