/*
 * A player ranking tied to one facility. It adds FacilityId as a key column at Column Order 2, so
 * it joins the composite key after any order-1 key column.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class FacilityPlayerRanking : PlayerRanking
    {
        [Key]
        [Column(Order = 2)]
        [ForeignKey("Facility")]
        public Guid FacilityId { get; set; }
        public Facility Facility { get; set; }
    }
}
