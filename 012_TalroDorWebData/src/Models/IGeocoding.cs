/*
 * Describes an address with optional coordinates: four text fields with localized Display names,
 * nullable Latitude and Longitude, and a CannotDetermineGeocode flag.
 */
using PelbeNo.Common.Languages;

using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// Abstraction interface for geocoding information.
    /// </summary>
    public interface IGeocoding
    {
        [Display(Name = "AddressLine1", ResourceType = typeof(DisplayResources))]
        string AddressLine1 { get; set; }

        /// <summary>
        /// This flag is separate from the nullable coordinates, and the interface does not tie the
        /// two together.
        /// </summary>
        bool CannotDetermineGeocode { get; set; }

        [Display(Name = "City", ResourceType = typeof(DisplayResources))]
        string City { get; set; }
        
        double? Latitude { get; set; }
        
        double? Longitude { get; set; }

        [Display(Name = "State", ResourceType = typeof(DisplayResources))]
        string State { get; set; }

        [Display(Name = "Zipcode", ResourceType = typeof(DisplayResources))]
        string ZipCode { get; set; }
    }
}
