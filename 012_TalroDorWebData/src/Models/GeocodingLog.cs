/*
 * Records a geocoding run: a new Guid key, an IsGeocoding flag that starts false, and
 * LastRunDateTime stamped with the current UTC time at construction.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace TalroDor.Web.Data.Models
{
    public class GeocodingLog
    {
        public GeocodingLog()
        {
            Id = Guid.NewGuid();
            LastRunDateTime = System.DateTime.UtcNow;
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }
        
        public bool IsGeocoding { get; set; }
        public DateTime LastRunDateTime { get; set; }
    }
}
