/*
 * A player's assignment to a slot with a decimal discount amount and a membership flag.
 */
namespace TalroDor.Web.Data.TransferModels
{
    public class AssignedReservationTransportModel
    {
        public int PlayerId { get; set; }
        public decimal DiscountAmount { get; set; }
        public bool IsMember { get; set; }
        public int SlotId { get; set; }
    }
}
