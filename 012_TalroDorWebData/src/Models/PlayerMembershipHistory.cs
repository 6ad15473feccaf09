/*
 * Records one membership period for a player, from StartDate to EndDate, tied to an order item
 * through a required OrderItemId. Each row gets a new Guid Id on construction.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class PlayerMembershipHistory
    {
        public PlayerMembershipHistory()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("Player")]
        public int PlayerId { get; set; }

        public virtual Player Player { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        [ForeignKey("OrderItem")]
        public Guid OrderItemId { get; set; }

        public virtual OrderItem OrderItem { get; set; }
    }
}
