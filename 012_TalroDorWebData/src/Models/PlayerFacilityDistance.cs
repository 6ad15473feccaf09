/*
 * Stores one Distance value per player and facility pair; the composite key of PlayerId then
 * FacilityId allows only one row for each pair.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class PlayerFacilityDistance
    {
        [Key]
        [Column(Order = 0)]
        [ForeignKey("Player")]
        public int PlayerId { get; set; }
        public virtual Player Player { get; set; }
        [Key]
        [Column(Order = 1)]
        [ForeignKey("Facility")]
        public System.Guid FacilityId { get; set; }
        public virtual Facility Facility { get; set; }
        public double Distance { get; set; }
    }
}
